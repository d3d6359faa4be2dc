// Stand-in for Steepvalley.Windows.Forms.ThemedControls (XP-style theme colours), written from the
// callers in 002_SELDANORAdminControls (GradientPanel, GradientProgressBar).
using System.Drawing;

namespace Steepvalley.Windows.Forms.ThemedControls
{
    public enum ThemeStyle
    {
        NormalColor,
        HomeStead,
        Metallic,
        Classic
    }

    public interface IThemed
    {
        ThemeStyle Theme { get; set; }
        TaskBoxFormat ThemeFormat { get; set; }
    }

    // Body colour and left-to-right header gradient; plain properties for ExpandableObjectConverter.
    public class TaskBoxFormat
    {
        public Color BodyColor { get; set; }
        public Color LeftHeaderColor { get; set; }
        public Color RightHeaderColor { get; set; }
    }

    public static class Theming
    {
        // A new instance each call, so callers may change it.
        public static TaskBoxFormat GetTaskBoxThemeGeneric(ThemeStyle style)
        {
            switch (style)
            {
                case ThemeStyle.HomeStead:
                    return Format(Color.FromArgb(246, 246, 236), Color.FromArgb(255, 252, 236), Color.FromArgb(186, 201, 133));
                case ThemeStyle.Metallic:
                    return Format(Color.FromArgb(240, 241, 245), Color.FromArgb(255, 255, 255), Color.FromArgb(196, 200, 212));
                case ThemeStyle.Classic:
                    return Format(SystemColors.Window, SystemColors.ActiveCaption, SystemColors.GradientActiveCaption);
                default:
                    return Format(Color.FromArgb(214, 223, 247), Color.FromArgb(255, 255, 255), Color.FromArgb(142, 179, 231));
            }
        }

        private static TaskBoxFormat Format(Color body, Color left, Color right)
        {
            TaskBoxFormat format = new TaskBoxFormat();
            format.BodyColor = body;
            format.LeftHeaderColor = left;
            format.RightHeaderColor = right;
            return format;
        }
    }
}
