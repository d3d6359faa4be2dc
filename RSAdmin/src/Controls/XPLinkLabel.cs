using System;
using System.Drawing;
using System.Windows.Forms;

namespace RS.Admin.Controls
{
    /// <summary>
    /// Label used as a link: while the mouse is over it and it is enabled, it shows a hand cursor,
    /// an underlined font and ColorHover instead of ColorNormal.
    /// </summary>
    public class XPLinkLabel : Label
    {
        private Color colorNormal = SystemColors.ControlText;
        private Color colorHover = SystemColors.HotTrack;
        private bool hover;
        private Font plainFont;

        /// <summary>
        /// Text color while the mouse is not over the label.
        /// </summary>
        public Color ColorNormal
        {
            get { return this.colorNormal; }
            set
            {
                this.colorNormal = value;
                if (!this.hover)
                {
                    this.ForeColor = value;
                }
            }
        }

        /// <summary>
        /// Text color while the mouse is over the label.
        /// </summary>
        public Color ColorHover
        {
            get { return this.colorHover; }
            set
            {
                this.colorHover = value;
                if (this.hover)
                {
                    this.ForeColor = value;
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.SetHover(this.Enabled);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.SetHover(false);
        }

        private void SetHover(bool value)
        {
            if (value == this.hover)
            {
                return;
            }
            this.hover = value;
            if (value)
            {
                this.plainFont = this.Font;
                this.Font = new Font(this.plainFont, this.plainFont.Style | FontStyle.Underline);
            }
            else
            {
                Font underlined = this.Font;
                // A font equal to the parent's was inherited, so it is reset to keep following it.
                if (this.Parent != null && this.plainFont.Equals(this.Parent.Font))
                {
                    this.ResetFont();
                }
                else
                {
                    this.Font = this.plainFont;
                }
                underlined.Dispose();
            }
            this.Cursor = value ? Cursors.Hand : Cursors.Default;
            this.ForeColor = value ? this.colorHover : this.colorNormal;
        }
    }
}
