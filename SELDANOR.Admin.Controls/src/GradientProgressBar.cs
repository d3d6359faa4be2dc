/*
 * Draws a progress bar whose filled part starts at the left edge and has a width proportional to
 * Value over Maximum. BackgroundMode picks the fill: a two-color gradient, the theme body color,
 * or the theme header gradient. Most property setters store their value and then call CreateBrush.
 * CreateBrush disposes the old brush, recomputes the fill rectangle through CalculateRect, builds
 * a new brush sized to that rectangle and invalidates. At paint time the rectangle is computed
 * again. Then the fill or the empty background is drawn, then the percentage or Text, then the
 * border.
 */
namespace SELDANOR.Admin.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Steepvalley.Windows.Forms.ThemedControls;
    using System.Drawing.Design;
    using System.ComponentModel.Design;

    /// <summary>
    /// This Progress bar works like any other progress bar, but a re utilize gradient colors.
    /// </summary>
    public class GradientProgressBar : Control, IThemed
    {
        /// <summary>
        /// Rebuilt by CreateBrush whenever the fill rectangle or the colors change; painting uses
        /// it only when progressRect has a value.
        /// </summary>
        private Brush brush = new SolidBrush(SystemColors.Control);
        private SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
        /// <summary>
        /// Its Width is what BorderWidth reads and writes; text placement subtracts it, and the
        /// border is not drawn when it is below 1.
        /// </summary>
        private Pen _border = new Pen(SystemColors.ActiveBorder);
        /// <summary>
        /// Fills the whole client area only when the bar is empty; its color follows BackColor when
        /// that is set through this class's property.
        /// </summary>
        private SolidBrush brushBack = new SolidBrush(SystemColors.Window);

        /// <summary>
        /// Used only in CombinedColors mode; ThemeGradient uses gradientMode instead.
        /// </summary>
        private float gradientAngle;
        private Color gradientColor1 = SystemColors.GradientInactiveCaption;
        private Color gradientColor2 = SystemColors.GradientActiveCaption;
        private ThemeStyle mTheme;
        private TaskBoxFormat mThemeFormat;

        private FillMode backgroundMode;
        private LinearGradientMode gradientMode;
        /// <summary>
        /// Null when the computed fill width is zero or less, which PaintProgress treats as an
        /// empty bar.
        /// </summary>
        private RectangleF? progressRect;
        private bool showPercentText;
        private int value;
        private int maximum;
        private int step;

        /// <summary>
        /// Initializes a new instance of <see cref="GradientProgressBar"/> class.
        /// </summary>
        public GradientProgressBar()
        {
            // mTheme still holds its default value here, so the initial format comes from the
            // default ThemeStyle.
            this.mThemeFormat = Theming.GetTaskBoxThemeGeneric(mTheme);
            // With UserPaint and AllPaintingInWmPaint all drawing goes through OnPaint, and
            // ResizeRedraw repaints on every size change.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Writes base.BackColor directly, bypassing the BackColor property below, so brushBack
            // keeps SystemColors.Window.
            base.BackColor = Color.Transparent;
            this.Width = 200;
            this.Height = 25;
            this.step = 1;
            this.maximum = 100;
            this.value = 50;
            this.showPercentText = true;
            this.MinimumSize = new Size(1, 1);
            // Only the rectangle is computed here; the brush is first built in OnCreateControl.
            // With these defaults: 200 / 100 * 50 gives a fill 100 wide.
            CalculateRect();
        }

        /// <summary>
        /// Gets or sets whether show percent value in the right corner of the control or text from <see cref="Control.Text"/> property
        /// </summary>
        [Category("AdvancedAppearance")]
        public bool ShowPercentText
        {
            get { return this.showPercentText; }
            set
            {
                this.showPercentText = value;
                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets current value
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // Capped above at Maximum only; a negative value is stored, and CalculateRect
                // turns it into an empty bar.
                if (this.value > this.Maximum)
                {
                    this.value = this.Maximum;
                }

                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets maximum value
        /// </summary>
        public int Maximum
        {
            get { return maximum; }
            set
            {
                this.maximum = value;
                // A negative Maximum is stored as 0, which CalculateRect treats as an empty bar.
                if (maximum < 0)
                {
                    maximum = 0;
                }

                // Goes through the Value property, so lowering Maximum below the current Value
                // pulls Value down and runs its brush rebuild and repaint before this setter's
                // own.
                if (this.Value > maximum)
                {
                    Value = maximum;
                }

                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets step value
        /// </summary>
        public int Step
        {
            get { return this.step; }
            set
            {
                this.step = value;
                // Capped at Maximum, so PerformStep never adds more than the full range.
                if (this.step > this.Maximum)
                {
                    this.step = this.Maximum;
                }

                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Increments value with <paramref name="value"/>
        /// </summary>
        /// <param name="value"></param>
        public void Increment(int value)
        {
            // Passes through the Value setter, so the result is capped at Maximum; a negative
            // argument lowers Value.
            Value += value;
        }

        /// <summary>
        /// Gets or sets background mode
        /// </summary>
        [Browsable(true), DefaultValue(FillMode.CombinedColors), Category("AdvancedAppearance")]
        public FillMode BackgroundMode
        {
            get { return backgroundMode; }
            set
            {
                this.backgroundMode = value;
                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets gradient mode
        /// </summary>
        [Category("AdvancedAppearance")]
        [DefaultValue(LinearGradientMode.Horizontal), Browsable(true)]
        public LinearGradientMode GradientMode
        {
            get { return gradientMode; }
            set
            {
                this.gradientMode = value;
                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets left color if <see cref="BackgroundMode"/> = <see cref="FillMode.CombinedColors"/>
        /// </summary>
        [Category("AdvancedAppearance")]
        public Color GradientColor1
        {
            get { return gradientColor1; }
            set
            {
                this.gradientColor1 = value;
                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets right color if <see cref="BackgroundMode"/> = <see cref="FillMode.CombinedColors"/>
        /// </summary>
        [Category("AdvancedAppearance")]
        public Color GradientColor2
        {
            get { return gradientColor2; }
            set
            {
                this.gradientColor2 = value;
                CreateBrush();
                Invalidate();
            }
        }

        #region IThemed-Members

        /// <summary>
        /// Sets the theme-coloring.
        /// </summary>
        [DefaultValue(typeof(ThemeStyle), "NormalColor")]
        [Category("AdvancedAppearance")]
        [Browsable(true), Description("Sets the theming of the control")]
        public ThemeStyle Theme
        {
            get
            {
                return this.mTheme;
            }
            set
            {
                this.mTheme = value;
                this.mThemeFormat = Theming.GetTaskBoxThemeGeneric(mTheme);
                CreateBrush();
                Invalidate();
            }
        }
        /// <summary>
        /// Replaced as a whole whenever Theme is set, so edits made here last only until the next
        /// Theme change.
        /// </summary>
        [Category("AdvancedAppearance"), Description("The Theming Info of this control"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TaskBoxFormat ThemeFormat
        {
            get
            {
                return this.mThemeFormat;
            }
            set
            {
                this.mThemeFormat = value;
                CreateBrush();
                Invalidate();
            }
        }

        #endregion

        [Category("AdvancedAppearance"), Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        DefaultValue(0)]
        public float GradientAngle
        {
            get { return this.gradientAngle; }
            set
            {
                // No Invalidate call is needed here because CreateBrush ends with
                // Invalidate(true).
                this.gradientAngle = value;
                CreateBrush();
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets text color. Equals <see cref="TextColor"/>
        /// </summary>
        [Browsable(false)]
        public new Color ForeColor { get { return TextColor; } set { } }

        /// <summary>
        /// Gets or sets background color
        /// </summary>
        [Browsable(false)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            // Keeping brushBack in step means an empty bar is filled with the new color.
            set { base.BackColor = value; this.brushBack.Color = value; }
        }

        /// <summary>
        /// Gets or sets text color
        /// </summary>
        [Browsable(true)]
        [Category("AdvancedAppearance")]
        public Color TextColor { get { return this.brushText.Color; } set { this.brushText.Color = value; CreateBrush(); Invalidate(); } }

        /// <summary>
        /// Not supported
        /// </summary>
        [Browsable(false)]
        public ProgressBarStyle Style { get { return ProgressBarStyle.Continuous; } set { } }

        /// <summary>
        /// Not supported
        /// </summary>
        [Browsable(false)]
        public int MarqueeAnimationSpeed { get { return 0; } set { } }

        /// <summary>
        /// Gets or sets width of the border.
        /// </summary>
        [Category("AdvancedAppearance"), Browsable(true)]
        public float BorderWidth
        {
            get
            {
                return this._border.Width;
            }
            set
            {
                this._border.Width = value;
                CreateBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Computes the filled rectangle and reports whether anything is filled. Example: Width
        /// 200, Maximum 100, Value 50 gives coef 2 and width 100, so the rect is (0, 0, 100,
        /// Height) and the result is true. With Maximum 0, coef stays 0, the width is 0, and the
        /// result is false.
        /// </summary>
        private bool CalculateRect()
        {
            float coef = 0f;
            if (Maximum > 0)
                coef = (float)Width / (float)Maximum;
            float width = Value * coef;
            // A negative Value gives a negative width, which is clamped here so the bar shows as
            // empty.
            width = width > 0f ? width : 0f;
            progressRect = null;
            if (width > 0f) progressRect = new RectangleF(0f, 0f, width, (float)Height);
            return progressRect.HasValue;
        }

        /// <summary>
        /// Recreates brush
        /// </summary>
        protected override void OnCreateControl()
        {
            CreateBrush();
            base.OnCreateControl();
        }

        /// <summary>
        /// Gradient brushes are laid out over progressRect, so the color range spans only the
        /// filled part. That is why the brush is rebuilt whenever the size or Value changes.
        /// </summary>
        private void CreateBrush()
        {
            // The old brush is released first. When CalculateRect returns false no new brush is
            // made, and painting then uses brushBack instead.
            if (brush != null)
                brush.Dispose();
            if (CalculateRect())
            {
                RectangleF rect = progressRect.Value;
                switch (this.backgroundMode)
                {
                    case FillMode.CombinedColors:
                        // The gradient runs at gradientAngle degrees from GradientColor1 to
                        // GradientColor2 across the filled rectangle.
                        this.brush = new LinearGradientBrush(rect, this.GradientColor1, this.GradientColor2, gradientAngle, true);
                        break;
                    case FillMode.ThemeBody:
                        this.brush = new SolidBrush(this.mThemeFormat.BodyColor);
                        break;
                    case FillMode.ThemeGradient:
                        brush = new LinearGradientBrush(rect, this.mThemeFormat.LeftHeaderColor, this.mThemeFormat.RightHeaderColor, gradientMode);
                        break;
                }

            }
            // Passing true also invalidates child controls.
            this.Invalidate(true);
        }

        /// <inheritdoc/>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With a transparent BackColor the base paints the parent's background, which shows
            // through the unfilled part.
            base.OnPaintBackground(e);
        }

        private void PaintProgress(PaintEventArgs e)
        {
            // Recomputed here so the fill matches the current Width and Value even if no setter
            // ran since the last resize.
            CalculateRect();
            if (progressRect == null)
            {
                // An empty bar fills the whole client area with brushBack. Otherwise only the
                // filled part is painted, and the rest keeps what OnPaintBackground drew.
                e.Graphics.FillRectangle(this.brushBack, ClientRectangle);
            }
            else
                e.Graphics.FillRectangle(brush, progressRect.Value);
            SmoothingMode oldMode = e.Graphics.SmoothingMode;
            // Antialiasing applies to the text only; the old mode is restored before the border is
            // drawn.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (this.showPercentText)
            {
                decimal valDec = Value;
                decimal maxDec = Maximum;
                string txt = "100 %";
                // Math.Round on decimal rounds half to even: Value 33, Maximum 200 gives 16.5,
                // which shows as "16%". A full bar, or one with Maximum 0, always shows "100 %"
                // with its space.
                if (Value < Maximum && Maximum > 0)
                    txt = Math.Round((valDec / maxDec) * 100).ToString() + '%';
                // Short results are right-aligned in four characters, for example "5%" becomes "
                // 5%".
                txt = txt.PadLeft(4, ' ');
                SizeF szTxt = e.Graphics.MeasureString(txt, this.Font);
                // The text is right-aligned just inside the border: x = Width - border width -
                // text width - 1. It is centered vertically with integer division, for example
                // Height 25 and font height 13 give y = 6.
                e.Graphics.DrawString(txt, this.Font, this.brushText, new PointF(Width - this._border.Width - szTxt.Width - 1f, (Height - this.Font.Height) / 2));
            }
            else
                e.Graphics.DrawString(Text, Font, this.brushText, new PointF(6, (Height - Font.Height) / 2));
            e.Graphics.SmoothingMode = oldMode;
            // The rectangle ends at Width - 1 and Height - 1 so the right and bottom edges fall
            // inside the client area.
            if (this._border.Width >= 1f)
                e.Graphics.DrawRectangle(this._border, 0, 0, Width - 1, Height - 1);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The four GDI objects are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                brush.Dispose();
                brushText.Dispose();
                brushBack.Dispose();
                _border.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base raises Paint for subscribers first, so the bar is drawn over anything they
            // paint.
            base.OnPaint(e);
            PaintProgress(e);
        }

        /// <inheritdoc/>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A new width changes the fill rectangle, and the gradient brush must match it.
            CreateBrush();
        }

        /// <inheritdoc/>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            CreateBrush();
        }

        /// <inheritdoc/>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            CreateBrush();
        }

        /// <inheritdoc/>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The fill rectangle does not depend on location, so this only rebuilds the same brush
            // and repaints.
            CreateBrush();
        }

        /// <summary>
        /// Increments value with <see cref="Step"/>
        /// </summary>
        public void PerformStep()
        {
            // Goes through Increment and the Value setter, so the Maximum cap applies here too.
            this.Increment(Step);
        }

    }
}
