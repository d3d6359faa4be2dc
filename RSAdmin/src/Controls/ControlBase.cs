/*
 * Provides a user control whose only child is a panel that fills its whole area; the constructor
 * builds it through InitializeComponent, and derived controls reach that panel through PanelBase.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace RS.Admin.Controls
{
    public partial class ControlBase : UserControl
    {
        public ControlBase()
        {
            InitializeComponent();
        }

        private void gradientProgressBar1_Click(object sender, System.EventArgs e)
        {

        }
    }
    /// <summary>
    /// Base for controls
    /// </summary>
    partial class ControlBase
    {
        IContainer components;

        /// <summary>
        /// Base panel that can be used if an action is required for all controls
        /// </summary>
        protected internal Panel PanelBase;

        /// <summary>
        /// Releases the components container only on explicit disposal, then lets the base class
        /// dispose the child controls, PanelBase among them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) { if (components != null) { components.Dispose(); } }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            PanelBase = new Panel();
            SuspendLayout();
            // 
            // panelBase
            // 
            PanelBase.Dock = DockStyle.Fill;
            PanelBase.Location = new System.Drawing.Point(0, 0);
            PanelBase.Name = "PanelBase";
            PanelBase.Size = new System.Drawing.Size(469, 387);
            PanelBase.TabIndex = 0;
            // 
            // ControlBase
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(PanelBase);
            Name = "ControlBase";
            Size = new System.Drawing.Size(469, 387);
            ResumeLayout(false);

        }
    }
}
