/*
 * Paints a panel background with one cached brush chosen by FillMode. The brush is either a
 * ForeColor-to-BackColor gradient at GradientAngle, a solid theme body color, or a theme header
 * gradient along GradientMode. Appearance setters, resizes, control creation and BackColor changes
 * all route through CreateBrush, which replaces the shared brush field and invalidates.
 * OnPaintBackground then fills the client rectangle with whatever brush is current. The Theme
 * setter also refreshes the TaskBoxFormat from Theming, so ThemeFormat holds the colors the two
 * theme modes read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Steepvalley.Windows.Forms.ThemedControls;
using System.ComponentModel;

namespace SELDANOR.Admin.Controls
{
    /// <summary>
    /// Selects which colors CreateBrush uses; CombinedColors is the only mode that reads
    /// GradientAngle, and ThemeGradient the only one that reads GradientMode.
    /// </summary>
    public enum FillMode 
    { 
 
        CombinedColors,
        ThemeBody,
        ThemeGradient
    }

    public class GradientPanel : Panel, IThemed
    {   
        /// <summary>
        /// Starts as a solid control-colored brush so painting has something to fill with before
        /// CreateBrush first runs on a non-empty client area; after that it is disposed and
        /// replaced on each rebuild.
        /// </summary>
        private Brush brush = new SolidBrush (SystemColors.Control);

        private float gradientAngle;

        private ThemeStyle mTheme;
        /// <summary>
        /// Derived from mTheme in the constructor and the Theme setter, but it can also be replaced
        /// directly through ThemeFormat, after which it no longer has to match mTheme.
        /// </summary>
        private TaskBoxFormat mThemeFormat;
        private FillMode backgroundMode;
        private LinearGradientMode gradientMode;

        [Browsable(true)]
        [Category("ThemeAppearance")]
        [DefaultValue(FillMode.CombinedColors)]
        public FillMode BackgroundMode
        {
            get { return backgroundMode; }
            set 
            {
                this.backgroundMode = value;
                this.CreateBrush();
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("ThemeAppearance")]
        [DefaultValue(LinearGradientMode.Horizontal)]
        public LinearGradientMode GradientMode
        {
            get { return gradientMode; }
            set 
            {
                this.gradientMode = value;
                this.CreateBrush();
                this.Invalidate();
            }
        }     

        ///<summary>
        /// Sets the Theming used for the control.
        ///</summary>
        [Browsable(true)]
        [Category("ThemeAppearance")]
        [DefaultValue(typeof(ThemeStyle), "NormalColor")]
        [Description("Sets the theming of the control")]
        public ThemeStyle Theme
        {
            get
            {
                return this.mTheme;
            }
            set
            {
                this.mTheme = value;
                // Looking up the format here keeps ThemeBody and ThemeGradient in step with the
                // chosen theme before the brush is rebuilt.
                this.mThemeFormat = Theming.GetTaskBoxThemeGeneric(value);
                this.CreateBrush();
                this.Invalidate();
            }
        }

        ///<summary>
        /// Sets the Theming used for the control.
        ///</summary>
        [Category("ThemeAppearance")]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The Theming Info of this control")]
        public TaskBoxFormat ThemeFormat
        {
            get
            {
                return this.mThemeFormat;
            }
            set
            {
                this.mThemeFormat = value;
                this.CreateBrush();
                this.Invalidate();
            }
        }
           
        
      
        /// <summary>
        /// Gets or set the GradientAngle to draw.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public float GradientAngle
        {
            get { return gradientAngle; }
            set 
            { 
                gradientAngle = value;
                // No separate Invalidate is needed here because CreateBrush invalidates whenever
                // it rebuilds; with an empty client area the angle is just stored until the next
                // resize picks it up.
                this.CreateBrush();
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set 
            {
                base.ForeColor = value;
                // ForeColor is the start color of the CombinedColors gradient, so a change must
                // rebuild the brush to show up.
                this.CreateBrush();
            }
        }
      
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                this.CreateBrush();
            }
        }
       
      
        /// <summary>
        /// Disposes the current brush and builds one for the current mode. Gradient brushes are
        /// bound to ClientRectangle, so they must be rebuilt after every resize. An empty client
        /// area (e.g. a minimized form) keeps the current brush until the next resize.
        /// </summary>
        private void CreateBrush()
        {
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }
            if (brush != null)
            {
                brush.Dispose();
            }
            
            switch (this.backgroundMode)
            {
                case FillMode.CombinedColors :
                  // With the default BackColor of Transparent set in the constructor, this fades
                  // from ForeColor to fully transparent, letting whatever is behind the panel show
                  // through toward the far edge.
                  brush = new LinearGradientBrush(this.ClientRectangle, this.ForeColor, this.BackColor, this.gradientAngle, true);
                   break;
                case FillMode.ThemeBody:
                   brush = new SolidBrush(this.mThemeFormat.BodyColor);
                   break;
                case FillMode.ThemeGradient:
                   brush = new LinearGradientBrush(this.ClientRectangle, mThemeFormat.LeftHeaderColor, mThemeFormat.RightHeaderColor, gradientMode);
                   break;
            }
            // Passing true repaints child controls as well, not just the panel surface.
            this.Invalidate(true);
        }

        public GradientPanel()
        {
            this.mThemeFormat = Theming.GetTaskBoxThemeGeneric(this.mTheme);
            // ResizeRedraw repaints the whole panel on resize, which a gradient spanning the
            // client area needs; UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer route
            // background painting through OnPaintBackground into a buffer.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Must be set before the Transparent back color below, since WinForms rejects a
            // transparent BackColor on a control without this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ContainerControl, true);
            // Assigning base.BackColor bypasses this class's BackColor setter, but
            // OnBackColorChanged still fires and calls CreateBrush.
            base.BackColor = Color.Transparent;
        }

        protected override void OnCreateControl()
        {
            // Builds the brush before the base creation handling runs, so the first paint uses the
            // current mode and colors rather than the initial solid brush.
            this.CreateBrush();
            base.OnCreateControl();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Base painting runs first so anything behind a transparent background is drawn, and a
            // transparent or partly transparent brush lets it show through.
            base.OnPaintBackground(pevent);
            pevent.Graphics.FillRectangle(brush, this.ClientRectangle);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The gradient rectangle is fixed when the brush is made, so every size change needs a
            // rebuild; this is also where a skipped build for an empty client area catches up.
            this.CreateBrush(); 
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            this.CreateBrush();
        }
    }
}
