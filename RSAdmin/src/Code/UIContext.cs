using System;
using System.Windows.Forms;

namespace RS.Admin.Code
{
    /// <summary>
    /// The logic's way to the user interface. Every call goes to the main window on its UI thread
    /// when there is one, and does nothing without one, so RSLogic also runs with no window.
    /// </summary>
    public static class UIContext
    {
        public static MainForm mainUI;
        /// <summary>
        /// Set when a saved config or tree came from another program version.
        /// </summary>
        public static bool newVersionUpgrade;
        /// <summary>
        /// Set by DialogShutdown; Program.Main shuts the PC down after the main window closed.
        /// </summary>
        public static bool shutdownPC;
        public static bool ClosingApplication;

        private static void OnMainUI(MethodInvoker action)
        {
            MainForm form = mainUI;
            if (form == null || form.IsDisposed)
                return;
            if (form.InvokeRequired)
                form.Invoke(action);
            else
                action();
        }

        public static void UpdateStatusText(string text)
        {
            OnMainUI(() => mainUI.UpdateStatusText(text));
        }

        public static void ClearStatusText()
        {
            OnMainUI(() => mainUI.UpdateStatusText(string.Empty));
        }

        public static void DisableUI()
        {
            OnMainUI(() => mainUI.DisableUI());
        }

        public static void EnableUI()
        {
            OnMainUI(() => mainUI.EnableUI());
        }

        public static void RebindCurrentEntityControl()
        {
            OnMainUI(() => mainUI.RebindCurrentEntityControl());
        }

        public static void RefreshAllFiles()
        {
            OnMainUI(() => mainUI.RefreshAllFiles());
        }

        public static void UpdateUploadsStatus(string status, bool running)
        {
            OnMainUI(() => mainUI.UpdateUploadsStatus(status, running));
        }

        public static void ShowErrorMessage(string caption, string text, Exception ex)
        {
            OnMainUI(() => MessageBox.Show(mainUI, string.Format("{0}{1}{2}", text, Environment.NewLine, ex.Message), caption, MessageBoxButtons.OK, MessageBoxIcon.Error));
        }

        public static void ShowInfoMessage(string caption, string text)
        {
            OnMainUI(() => MessageBox.Show(mainUI, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information));
        }

        public static void ShowWarningMessage(string caption, string text)
        {
            OnMainUI(() => MessageBox.Show(mainUI, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning));
        }

        /// <summary>
        /// Without a main window nobody can answer, which counts as No.
        /// </summary>
        public static bool ShowQuestion(string caption, string text)
        {
            bool yes = false;
            OnMainUI(() => yes = MessageBox.Show(mainUI, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
            return yes;
        }
    }
}
