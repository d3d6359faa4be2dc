/*
 * Loads the login options from Config, logs in through RSLogic, and then fills the tree, the
 * unused-files search and the upload tab. It swaps the right-hand panel between file details,
 * account figures and multi-selection actions as the tree selection changes. It forwards tree
 * operations from child controls to controlTree and shows status text. A nesting counter disables
 * the header and tabs during long work. On closing it asks before stopping running uploads, then
 * stores the login options and saves Config.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using RS.Admin.Code;
using RS.Admin.Controls;

namespace RS.Admin
{
    /// <summary>
    /// The main window: the login header, the tree with the details of its selection, the unused
    /// files tab, the upload tab and the status strip.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Depth of nested DisableUI calls. The header and tabs are enabled again only when it
        /// falls back to zero.
        /// </summary>
        private int disableCount;
        /// <summary>
        /// Set after the first successful login, so the upload control is initialized only once
        /// however often the user logs in again.
        /// </summary>
        private bool uploadsInitialized;

        public MainForm()
        {
            InitializeComponent();
            // Without a config file of this version Instance stays null; its setter makes a default.
            if (Config.Instance == null)
                Config.Instance = new Config();
            // Other code, such as DialogShutdown.ShowForm, reaches this window through
            // UIContext.mainUI.
            UIContext.mainUI = this;
            controlTree.AfterSelectNode += ControlTree_AfterSelectNode;
            controlFileInfo.SetupMainForm(this);
            // The check boxes are filled before the account type is selected. Setting
            // SelectedIndex fires cmbAccountType_SelectedIndexChanged, which stores the check
            // boxes back into Config. In the other order, their unchecked defaults would overwrite
            // the saved options.
            chAutologon.Checked = Config.Instance.Autologon;
            chAutoRefresh.Checked = Config.Instance.AutoRefresh;
            // Also shows the user name of that account.
            cmbAccountType.SelectedIndex = Config.Instance.IsPremium ? 0 : 1;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (UIContext.newVersionUpgrade)
                DialogVersionChanges.ShowModal();
            // Automatic login needs a saved cookie for the current account. Without one, the user
            // logs in by hand.
            if (Config.Instance.Autologon && !Util.IsNullOrEmpty(Config.Instance.GetCurrentAccount().Cookie))
                Login(true);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // If uploads are running and the user declines, closing is cancelled and nothing is
            // stored or saved.
            if (FileUploadManager.Instance.Running && !UIContext.ShowQuestion(Text, "Uploads are running. Do you want to stop them and close the program?"))
            {
                e.Cancel = true;
                return;
            }
            UIContext.ClosingApplication = true;
            FileUploadManager.Instance.Stop();
            // The header's options are stored before SaveToFile, so the file holds what the window
            // shows at closing.
            StoreLoginOptions();
            Config.Instance.SaveToFile();
            base.OnFormClosing(e);
        }

        #region Login

        private void StoreLoginOptions()
        {
            // Index 0 is Premium and 1 is Collector's, matching the combo's items. Any other
            // index, including -1, counts as Collector.
            Config.Instance.AccountType = cmbAccountType.SelectedIndex == 0 ? AccountType.Premium : AccountType.Collector;
            Config.Instance.Autologon = chAutologon.Checked;
            Config.Instance.AutoRefresh = chAutoRefresh.Checked;
        }

        private void cmbAccountType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new type is stored first, so GetCurrentAccount returns the account just chosen.
            // The password box is cleared because it belonged to the previous account.
            StoreLoginOptions();
            edUser.Text = Config.Instance.GetCurrentAccount().Username;
            edPassword.Text = string.Empty;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Login(false);
        }

        /// <summary>
        /// Logs in with the password, or with the account's saved cookie, then loads the tree
        /// (online, or the saved offline tree unless "refresh online" is checked) and the tabs.
        /// </summary>
        private void Login(bool useSavedCookie)
        {
            StoreLoginOptions();
            Config config = Config.Instance;
            UserAccount account = config.GetCurrentAccount();
            LoginInfo loginInfo = new LoginInfo(edUser.Text, edPassword.Text, useSavedCookie, account.Cookie, config.AccountType);
            DisableUI();
            try
            {
                // On failure the label and a warning show the message. The return still runs the
                // finally block, which re-enables the window.
                if (!RSLogic.Login(loginInfo))
                {
                    lbLoggedAs.Text = string.Format(Consts.LOGIN_FAILED, edUser.Text);
                    UIContext.ShowWarningMessage(Text, lbLoggedAs.Text);
                    return;
                }
                lbLoggedAs.Text = string.Format(Consts.LOGGED_AS, edUser.Text);
                account.Username = edUser.Text;
                // The cookie from this login replaces the saved one and is written to the file at
                // once, so a later automatic login can use it.
                account.Cookie = RSLogic.Ctx.UserLoggedInfo.SavedCookie;
                config.SaveToFile();

                controlTree.RefreshTree(!config.AutoRefresh);
                controlSearch.Initialize();
                controlSearch.RefilterList();
                if (!uploadsInitialized)
                {
                    controlFilesUpload.Initialize();
                    uploadsInitialized = true;
                }
                controlFilesUpload.RefreshControl();
            }
            catch (Exception ex)
            {
                UIContext.ShowErrorMessage(Text, string.Format(Consts.LOGIN_FAILED, edUser.Text), ex);
            }
            finally
            {
                // Runs after success, failure and exceptions alike, clearing the status and
                // undoing the DisableUI above.
                UpdateStatusText(string.Empty);
                EnableUI();
            }
        }

        #endregion

        #region Selection details

        /// <summary>
        /// One file shows its details, the root the account figures, anything else the
        /// multi-selection actions. The control is shown before it is set up, since the controls
        /// read the visibility of their parts.
        /// </summary>
        private void ControlTree_AfterSelectNode(object sender, SelectNodeEventArgs e)
        {
            List<IEntityInfo> entities = e.SelectedEntities;
            // single is null unless exactly one entity is selected, so the file and account views
            // need a single selection.
            IEntityInfo single = entities.Count == 1 ? entities[0] : null;
            bool showFile = single is Code.FileInfo;
            bool showAccount = single is RootFolder;
            // Example: two selected files make showFile and showAccount false and showMultiSelect
            // true. An empty selection hides all three panels.
            bool showMultiSelect = entities.Count > 0 && !showFile && !showAccount;
            controlFileInfo.Visible = showFile;
            gbAccount.Visible = showAccount;
            controlMultiSelect.Visible = showMultiSelect;
            if (showFile)
                controlFileInfo.SetupInfo(single);
            else if (showAccount)
                ShowAccountInfo();
            else if (showMultiSelect)
                controlMultiSelect.SetupSelection(this, e.ParentNode, entities);
        }

        private void ShowAccountInfo()
        {
            StaticInfo info = RSLogic.Ctx.Profile;
            StringBuilder sb = new StringBuilder();
            // The expiry date and the recent download volume are shown only for premium accounts.
            if (Config.Instance.IsPremium)
                sb.AppendLine(string.Format("Valid until: {0}", info.ValidUntilString));
            sb.AppendLine(string.Format("Points: {0}", info.Points));
            if (Config.Instance.IsPremium)
                sb.AppendLine(string.Format("Downloaded in the last 5 days: {0}", info.DownloadedLast5DaysMBString));
            sb.AppendLine(string.Format("Used disk space: {0}", info.UsedDiskSpaceString));
            if (info.IsXXLStorage)
            {
                sb.AppendLine(string.Format("Files not downloaded for more than {0} days will be deleted, {1}.",
                    info.UnusedDeletedAfterDays, string.Format(Resources.TEXT_XXL_STORAGE_REASON, info.XXLStorageLimit)));
            }
            lbAccountInfo.Text = sb.ToString();
        }

        internal void RebindCurrentEntityControl()
        {
            // The parent of the first selected node is passed as the selection's parent; with
            // nothing selected it is null.
            TreeNode first = controlTree.Tree.SelectedNodes.Count > 0 ? controlTree.Tree.SelectedNodes[0] : null;
            ControlTree_AfterSelectNode(this, new SelectNodeEventArgs(controlTree.GetSelectedEntities(), first == null ? null : first.Parent));
        }

        #endregion

        #region Tree access for the controls

        /// <summary>
        /// These members only forward to controlTree. They give the child controls that receive
        /// this form, such as controlFileInfo and controlMultiSelect, access to the tree.
        /// </summary>
        public IEntityInfo GetEntityInfo(TreeNode node)
        {
            return controlTree.GetEntityInfo(node);
        }

        public TreeNode FindAndSelectEntityInfo(TreeNodeCollection nodes, IEntityInfo entity, bool select, bool expandParents)
        {
            return controlTree.FindAndSelectSingleEntityInfo(nodes, entity, select, expandParents);
        }

        public TreeNode FindAndSelectEntityInfo(IEntityInfo entity, bool select, bool expandParents)
        {
            return controlTree.FindAndSelectSingleEntityInfo(entity, select, expandParents);
        }

        public TreeNode RootNode
        {
            get { return controlTree.RootNode; }
        }

        public void PopulateTree()
        {
            controlTree.PopulateTree();
        }

        public void PopulateFolder(TreeNode folderNode, FolderInfo folder, bool expand)
        {
            controlTree.PopulateFolder(folderNode, folder, expand);
        }

        public TreeNode GetFocusedNode()
        {
            return controlTree.GetFocusedNode();
        }

        public void SelectRootNode(bool expand)
        {
            controlTree.SelectRootNode(expand);
        }

        public void SelectNode(TreeNode node)
        {
            controlTree.SetSingleSelectedNode(node);
        }

        public void RefreshNode(TreeNode node)
        {
            controlTree.RefreshNode(node);
        }

        public void SelectTabPage(int index)
        {
            tabMain.SelectedIndex = index;
            // The details may have been set up while their tab was hidden, which hides their parts.
            RebindCurrentEntityControl();
        }

        internal void RefreshAllFiles()
        {
            controlTree.RefreshAllFiles();
        }

        #endregion

        #region Status and UI state

        internal void UpdateStatusText(string text)
        {
            lbStatus.Text = text;
            // Refresh repaints the strip at once, so the text appears even while a long call holds
            // the message loop.
            statusStrip.Refresh();
        }

        internal void UpdateUploadsStatus(string status, bool running)
        {
            lbUploadsStatus.Text = status;
            lbUploadsStatus.ForeColor = running ? System.Drawing.Color.Green : System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Calls nest: the window is enabled again by the EnableUI matching the first DisableUI.
        /// </summary>
        internal void DisableUI()
        {
            // The post-increment means only the call that takes the count from 0 to 1 disables the
            // controls. Example: Disable, Disable, Enable leaves the count at 1 and the window
            // still disabled.
            if (disableCount++ == 0)
            {
                panelHeader.Enabled = false;
                tabMain.Enabled = false;
                Cursor = Cursors.WaitCursor;
            }
        }

        internal void EnableUI()
        {
            // Checking for zero first keeps an unmatched EnableUI from driving the count negative,
            // which would make the next DisableUI skip disabling.
            if (disableCount > 0 && --disableCount == 0)
            {
                panelHeader.Enabled = true;
                tabMain.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
