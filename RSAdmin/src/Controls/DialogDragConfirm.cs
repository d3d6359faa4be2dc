/*
 * Form that hosts the drag confirmation control and presets its copy/move choice. It uses either
 * the configured default or a value passed in by the caller.
 */
using System.Windows.Forms;
using RS.Admin.Code;

namespace RS.Admin.Controls
{
    public partial class DialogDragConfirm : Form
    {
        public DialogDragConfirm()
        {
            InitializeComponent();
            this.control.UpdateCopyAction(Config.Instance.DragDefaultCopy);
        }

        /// <summary>
        /// Builds, shows modally and disposes the dialog, returning true only when the dialog
        /// closes with OK.
        /// </summary>
        public static bool ShowDialog(bool copyAction)
        {
            using (DialogDragConfirm dlg = new DialogDragConfirm(copyAction))
            {
                return dlg.ShowDialog() == DialogResult.OK;
            }
        }

        public DialogDragConfirm(bool copyAction)
        {
            InitializeComponent();
            this.control.UpdateCopyAction(copyAction);
        }
    }
}
