/*
 * A user control with a copy/move radio pair and a don't-ask check box. The hosting dialog calls
 * UpdateCopyAction to preselect a choice. OK writes both choices to Config and saves the file
 * before closing the parent with OK, while Cancel closes it and leaves Config unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RS.Admin.Code;

namespace RS.Admin.Controls
{
    /// <summary>
    /// Asks whether dragged file links are copied or moved, and whether to ask again; hosted by
    /// DialogDragConfirm. OK saves the choice to Config.
    /// </summary>
    public class ControlDragConfirm : UserControl
    {
        private GroupBox gbAction;
        private RadioButton rbCopy;
        private RadioButton rbMove;
        private CheckBox chDontAsk;
        private Button btnOK;
        private Button btnCancel;

        public ControlDragConfirm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Selects the copy (true) or move (false) choice.
        /// </summary>
        public void UpdateCopyAction(bool copyAction)
        {
            this.rbCopy.Checked = copyAction;
            // Setting rbCopy to false alone would leave neither button checked, so the other
            // button is set explicitly.
            this.rbMove.Checked = !copyAction;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The choice reaches Config only through OK; Cancel discards it.
            Config.Instance.DragDefaultCopy = this.rbCopy.Checked;
            Config.Instance.DragConfirmDontAsk = this.chDontAsk.Checked;
            Config.Instance.SaveToFile();
            // Setting the result closes the modal parent dialog.
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.ParentForm.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.gbAction = new GroupBox();
            this.rbCopy = new RadioButton();
            this.rbMove = new RadioButton();
            this.chDontAsk = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.gbAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAction
            // 
            this.gbAction.Controls.Add(this.rbCopy);
            this.gbAction.Controls.Add(this.rbMove);
            this.gbAction.Location = new Point(12, 8);
            this.gbAction.Name = "gbAction";
            this.gbAction.Size = new Size(327, 72);
            this.gbAction.TabIndex = 0;
            this.gbAction.Text = "Dragged file link(s)";
            // 
            // rbCopy
            // 
            this.rbCopy.AutoSize = true;
            this.rbCopy.Checked = true;
            this.rbCopy.Location = new Point(16, 20);
            this.rbCopy.Name = "rbCopy";
            this.rbCopy.TabIndex = 0;
            this.rbCopy.Text = "Copy file link(s)";
            // 
            // rbMove
            // 
            this.rbMove.AutoSize = true;
            this.rbMove.Location = new Point(16, 44);
            this.rbMove.Name = "rbMove";
            this.rbMove.TabIndex = 1;
            this.rbMove.Text = "Move file link(s)";
            // 
            // chDontAsk
            // 
            this.chDontAsk.AutoSize = true;
            this.chDontAsk.Location = new Point(14, 128);
            this.chDontAsk.Name = "chDontAsk";
            this.chDontAsk.TabIndex = 1;
            this.chDontAsk.Text = "Don't ask me again";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(183, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(264, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ControlDragConfirm
            // 
            this.Controls.Add(this.gbAction);
            this.Controls.Add(this.chDontAsk);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ControlDragConfirm";
            this.Size = new Size(351, 159);
            this.gbAction.ResumeLayout(false);
            this.gbAction.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
