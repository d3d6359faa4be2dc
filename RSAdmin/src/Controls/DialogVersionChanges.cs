/*
 * Shows a fixed-size, centred dialog filled by a version-changes control; ShowModal creates, shows
 * and disposes it in one call.
 */
using System.ComponentModel;

namespace RS.Admin.Controls
{
    public partial class DialogVersionChanges : System.Windows.Forms.Form
    {
        public DialogVersionChanges()
        {
            InitializeComponent();
        }
        public static void ShowModal()
        {
            // The using block matters because a form closed after ShowDialog is hidden, not
            // disposed.
            using (DialogVersionChanges dialogVersionChanges = new DialogVersionChanges())
            {
                dialogVersionChanges.ShowDialog();
            }

        }
    }
    partial class DialogVersionChanges
    {
        IContainer components;

        ControlVersionChanges controlVersionChanges1;


        protected override void Dispose(bool disposing)
        {
            if (disposing) { if (components != null) { components.Dispose(); } }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Close is added first, keeping it above the fill-docked control; as the CancelButton it
        /// also answers Escape.
        /// </summary>
        void InitializeComponent()
        {
            controlVersionChanges1 = new ControlVersionChanges();
            btnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // controlVersionChanges1
            // 
            controlVersionChanges1.Dock = System.Windows.Forms.DockStyle.Fill;
            controlVersionChanges1.Location = new System.Drawing.Point(0, 0);
            controlVersionChanges1.Name = "controlVersionChanges1";
            controlVersionChanges1.Size = new System.Drawing.Size(665, 356);
            controlVersionChanges1.TabIndex = 0;
            // 
            // btnClose
            // 
            btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point(614, 0);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(49, 19);
            btnClose.TabIndex = 1;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // DialogVersionChanges
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(665, 356);
            Controls.Add(btnClose);
            Controls.Add(controlVersionChanges1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogVersionChanges";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Rapidshare admin - what's new";
            ResumeLayout(false);
        }
        System.Windows.Forms.Button btnClose;
    }
}
