using System.Windows.Forms;
using SELDANOR.Admin.Controls;

namespace RS.Admin.Controls
{
    /// <summary>
    /// Shows what changed in this version, from the RTF embedded in this assembly; hosted by
    /// DialogVersionChanges.
    /// </summary>
    public class ControlVersionChanges : UserControl
    {
        private VersionChangesLabel lblChanges;

        public ControlVersionChanges()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblChanges = new VersionChangesLabel();
            this.SuspendLayout();
            // 
            // lblChanges
            // 
            this.lblChanges.Dock = DockStyle.Fill;
            this.lblChanges.Name = "lblChanges";
            this.lblChanges.RtfResourceName = "RS.Admin.Controls.VersionChanges.rtf";
            this.lblChanges.TabIndex = 0;
            // 
            // ControlVersionChanges
            // 
            this.Controls.Add(this.lblChanges);
            this.Name = "ControlVersionChanges";
            this.Padding = new Padding(8);
            this.Size = new System.Drawing.Size(665, 356);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// RichTextLabel loads the RTF from the assembly of its runtime type; this subclass makes
        /// that the RSAdmin assembly, which embeds VersionChanges.rtf.
        /// </summary>
        private class VersionChangesLabel : RichTextLabel
        {
        }
    }
}
