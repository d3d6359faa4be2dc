// Stand-in for Steepvalley.Windows.Forms.ThemedControls (XP-style theme colours), written from the
// callers in SELDANOR.Admin.Controls (GradientPanel, GradientProgressBar).
using System.Drawing;

namespace Steepvalley.Windows.Forms.ThemedControls
{
    /// <summary>
    /// Theme names; the callers only use the default.
    /// </summary>
    public enum ThemeStyle
    {
        NormalColor
    }

    /// <summary>
    /// A control coloured by a theme.
    /// </summary>
    public interface IThemed
    {
        ThemeStyle Theme { get; set; }
        TaskBoxFormat ThemeFormat { get; set; }
    }

    /// <summary>
    /// Body colour and left-to-right header gradient; plain properties for ExpandableObjectConverter.
    /// </summary>
    public class TaskBoxFormat
    {
        public Color BodyColor { get; set; }
        public Color LeftHeaderColor { get; set; }
        public Color RightHeaderColor { get; set; }
    }

    /// <summary>
    /// Hands out theme colours.
    /// </summary>
    public static class Theming
    {
        /// <summary>
        /// The NormalColor (blue) colours, a new instance each call so callers may change it.
        /// </summary>
        public static TaskBoxFormat GetTaskBoxThemeGeneric(ThemeStyle style)
        {
            TaskBoxFormat format = new TaskBoxFormat();
            format.BodyColor = Color.FromArgb(214, 223, 247);
            format.LeftHeaderColor = Color.FromArgb(255, 255, 255);
            format.RightHeaderColor = Color.FromArgb(142, 179, 231);
            return format;
        }
    }
}
