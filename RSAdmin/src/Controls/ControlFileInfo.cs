/*
 * A WinForms panel that shows one file's details and the folders it is linked into, and lets the
 * user edit its description, add or remove folder links and delete it. SetupMainForm must run
 * before SetupInfo, because SetupInfo ends in UpdateOwnerFolders, which reads the focused tree
 * node through mainForm. The spinner value, the Tag of linkFolderPath and the counter label
 * together track which owner folder is shown, and the remove and path-link handlers read that Tag.
 * The handlers that change data call RSLogic between UIContext.DisableUI and EnableUI. Afterwards
 * they refresh or rebuild the main form's tree and reselect a node so the tree and this panel stay
 * in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RS.Admin.Code;

namespace RS.Admin.Controls
{
    /// <summary>
    /// Shows a single file entity. SetupInfo casts its argument to FileInfo, so it expects a file,
    /// and every handler below works on the file stored there.
    /// </summary>
    public class ControlFileInfo : RS.Admin.Controls.ControlBase, RS.Admin.Code.IEntityInfoControl
    {
        /// <summary>
        /// The file on display, set by SetupInfo and read by every handler and by Entity. It is
        /// null until SetupInfo has run.
        /// </summary>
        private RS.Admin.Code.FileInfo currentFile;
        /// <summary>
        /// The hosting form, used for tree lookups, selection and rebuilds. It must be set through
        /// SetupMainForm before SetupInfo is called.
        /// </summary>
        private RS.Admin.MainForm mainForm;

        #region UI Data methods

        public ControlFileInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the host form. This call has to come first because SetupInfo already uses
        /// mainForm to match the focused node's parent folder.
        /// </summary>
        public void SetupMainForm(MainForm mainForm)
        {
            this.mainForm = mainForm;
        }

        /// <summary>
        /// Fills the panel in a fixed order: edition-dependent visibility, then the cast into
        /// currentFile, then the spinner reset, the text fields and finally the owner-folder
        /// navigator.
        /// </summary>
        public void SetupInfo(RS.Admin.Code.IEntityInfo info)
        {
            // These details and the folder links exist only in the premium edition, so they are
            // hidden in the other edition.
            btnUpdateDesc.Visible = Config.Instance.IsPremium;
            lbDescription.Visible = Config.Instance.IsPremium;
            edDescription.Visible = Config.Instance.IsPremium;
            lbAdded0.Visible = Config.Instance.IsPremium;
            lbAdded.Visible = Config.Instance.IsPremium;
            lbStatus0.Visible = Config.Instance.IsPremium;
            lbStatus.Visible = Config.Instance.IsPremium;
            gbFolders.Visible = Config.Instance.IsPremium;

            currentFile = info as FileInfo;
            // Both bounds go to zero before any other field is filled, so Value is clamped to 0.
            // currentFile is already assigned above because a value change here can raise
            // udOwnerFolder_ValueChanged, which reads it.
            udOwnerFolder.Minimum = 0;
            udOwnerFolder.Maximum = 0;

            edName.Text = info.Name;
            edUrl.Text = currentFile.Url;
            lbAdded.Text = Util.DateTimeToString(currentFile.UploadTime);
            // Size is printed with a KB suffix and is not scaled here, so a Size of 2048 shows as
            // "2048 KB".
            lbSize.Text = string.Format("{0} KB", currentFile.Size);
            lbDownloadCount.Text = currentFile.DownloadCount.ToString();
            lbLastDL.Text = Util.DateTimeToString(currentFile.LastDownloadTime);
            lbStatus.Text = currentFile.Status;
            // A null StatusColor falls back to the group box's text color. Otherwise the string is
            // read as a known color name.
            lbStatus.ForeColor = currentFile.StatusColor == null ? gbInfo.ForeColor : Color.FromName(currentFile.StatusColor);
            edDescription.Text = info.Description;
            lbUpdateStatus.Visible = false;

            UpdateOwnerFolders(currentFile);
        }

        /// <summary>
        /// Returns the file given to SetupInfo, as a FileInfo typed as IEntityInfo.
        /// </summary>
        public IEntityInfo Entity
        {
            get { return currentFile; }
        }

        /// <summary>
        /// Rebuilds the owner-folder navigator from fileInfo.OwnerFolders. It is called from
        /// SetupInfo and again from the finally block of the remove handler, so it must tolerate a
        /// list that shrank to zero.
        /// </summary>
        private void UpdateOwnerFolders(FileInfo fileInfo)
        {
            bool foldersCountZero = fileInfo.OwnerFolders.Count == 0;
            // The spinner is zero-based over the owner folders. With 3 folders the Maximum is 2.
            // With none it stays at 0 and the Tag sentinel below marks the empty case.
            udOwnerFolder.Maximum = foldersCountZero ? 0 : fileInfo.OwnerFolders.Count - 1;
            // If Value is already 0, no ValueChanged event is raised, so the path, Tag and counter
            // are set directly on the next lines rather than left to the handler.
            udOwnerFolder.Value = 0;
            linkFolderPath.Text = foldersCountZero ? "file is not linked to any folder." : currentFile.GetOwnerFolderPath(0);
            // Tag holds the selected owner-folder index, or -1 when the file has no owner folder.
            // Both click handlers check for -1 before indexing into the owner folders.
            linkFolderPath.Tag = foldersCountZero ? -1 : 0;
            // The counter is one-based for display. Index 0 of 3 folders shows "1/3".
            lbFoldersNav.Text = string.Format("{0}/{1}", 1, fileInfo.OwnerFolders.Count);
            lbFoldersNav.Visible = !foldersCountZero;
            // The caption, spinner and remove link show only when there is at least one owner
            // folder. The add link is not touched here and stays visible either way.
            lbFolderPathCaption.Visible = !foldersCountZero;
            udOwnerFolder.Visible = lbFolderPathCaption.Visible;
            btnRemoveFolderLink.Visible = lbFolderPathCaption.Visible;
            // If the tree's focused node sits under a folder, the spinner jumps to that folder's
            // entry so the panel matches how the user reached the file.
            TreeNode node = mainForm.GetFocusedNode();
            if (node != null)
            {
                TreeNode parent = node.Parent;
                if (parent != null)
                {
                    IEntityInfo parentEntity = mainForm.GetEntityInfo(parent);
                    SelectOwnerFolder(parentEntity);
                }
            }
        }

        /// <summary>
        /// Moves the spinner to the owner-folder entry that matches the given tree parent.
        /// NumericUpDown rejects a Value outside Minimum..Maximum, so the index found must lie
        /// between 0 and OwnerFolders.Count - 1.
        /// </summary>
        private void SelectOwnerFolder(IEntityInfo parentEntity)
        {
            // A sub-folder is matched by its full path and a profile folder by its Id. Any other
            // parent, such as the root, leaves the first entry selected.
            SubFolderInfo subFolderInfo = parentEntity as SubFolderInfo;
            FolderInfo profileFolderInfo = parentEntity as FolderInfo;
            int folderIdx = 0;
            if (subFolderInfo != null)
            {
                folderIdx = currentFile.FindOwnerFolderIndex(subFolderInfo.FullPath);
            }
            else if (profileFolderInfo != null)
            {
                folderIdx = currentFile.FindOwnerFolderIndex(profileFolderInfo.Id);
            }
            else
            {
                return;
            }
            // Setting Value raises ValueChanged when it differs from the current value, and that
            // handler refreshes the path label, the Tag and the counter.
            udOwnerFolder.Value = folderIdx;
        }

        /// <summary>
        /// Maps the spinner value to the shown folder: path text, Tag index and a one-based
        /// counter. With 3 folders and Value 2, the label shows the third path and the counter
        /// reads "3/3".
        /// </summary>
        private void udOwnerFolder_ValueChanged(object sender, EventArgs e)
        {
            // With no owner folders, GetOwnerFolderPath has no entry to return, so the placeholder
            // text and the -1 Tag set in UpdateOwnerFolders are kept.
            if (currentFile.OwnerFolders.Count == 0)
            {
                return;
            }
            // Value is a decimal kept within 0..Maximum, so the cast gives an index between 0 and
            // Count - 1.
            int folderIndex = (int)udOwnerFolder.Value;
            linkFolderPath.Text = currentFile.GetOwnerFolderPath(folderIndex);
            linkFolderPath.Tag = folderIndex;
            lbFoldersNav.Text = string.Format("{0}/{1}", folderIndex + 1, currentFile.OwnerFolders.Count);
        }

        /// <summary>
        /// Navigates the main tree to the shown owner folder and then to this file inside it.
        /// </summary>
        private void linkFolderPath_Click(object sender, EventArgs e)
        {
            // The sender is the label whose Click event InitializeComponent wires to this handler,
            // and its Tag was set by UpdateOwnerFolders or the ValueChanged handler.
            XPLinkLabel link = sender as XPLinkLabel;
            int ownerFolderIndex = (int)link.Tag;
            // A Tag of -1 means the file has no owner folder, so the click selects the root node
            // instead of indexing into the list.
            if (ownerFolderIndex == -1)
            {
                mainForm.SelectRootNode(false);
                return;
            }
            IEntityInfo parentEntity = currentFile.GetOwnerFolderEntityInfo(ownerFolderIndex);
            // The folder is selected first, and the file is then looked up only among that
            // folder's child nodes. This picks this link of the file rather than another place
            // where it appears.
            TreeNode folderNode = mainForm.FindAndSelectEntityInfo(parentEntity, false, false);
            if (folderNode != null)
            {
                mainForm.FindAndSelectEntityInfo(folderNode.Nodes, currentFile, true, true);
            }
        }

        /// <summary>
        /// Handles the "Add link to folder..." label. Cancelling the dialog or picking no folders
        /// changes nothing except clearing the status text.
        /// </summary>
        private void AddLinkToFolder(object sender, EventArgs e)
        {
            // Every DisableUI is matched by the EnableUI in the finally block, so a failed dialog
            // or link call does not leave the tool locked.
            UIContext.DisableUI();
            try
            {
                using (DialogSelectTreeNodes selectFolders = new DialogSelectTreeNodes())
                {
                    // The dialog is disposed by the using block whether or not the user confirms.
                    if (selectFolders.ShowDialog() == DialogResult.OK)
                    {
                        List<IEntityInfo> folders = selectFolders.GetSelectedEntities();
                        if (folders.Count > 0)
                        {
                            RSLogic.CreateFileLink(currentFile, folders);
                            // Rebuilding the tree replaces its nodes, so the selection is reset to
                            // the root afterwards.
                            mainForm.PopulateTree();
                            mainForm.SelectRootNode(true);
                        }
                    }
                }
            }
            finally
            {
                UIContext.ClearStatusText();
                UIContext.EnableUI();
            }
        }

        /// <summary>
        /// Removes the file's link to the owner folder currently shown, after a confirmation
        /// prompt.
        /// </summary>
        private void btnRemoveFolderLink_Click(object sender, EventArgs e)
        {
            // The index comes from the Tag of the path label, which always holds the entry
            // currently shown.
            int ownerFolderIndex = (int)linkFolderPath.Tag;
            if (ownerFolderIndex == -1)
            {
                mainForm.SelectRootNode(false);
                return;
            }
            try
            {
                IEntityInfo parentEntity = currentFile.GetOwnerFolderEntityInfo(ownerFolderIndex);
                if (parentEntity != null)
                {
                    // Button2 makes No the default answer, so pressing Enter keeps the link.
                    if (MessageBox.Show(string.Format("Really want to removed link to folder '{0}' ?", parentEntity.Name), "Remove link to folder",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }

                    UIContext.DisableUI();
                    // RemoveChildEntities takes a list, and here it holds just this one file to
                    // unlink from the chosen parent.
                    List<IEntityInfo> files = new List<IEntityInfo>();
                    files.Add(currentFile);
                    RSLogic.RemoveChildEntities(parentEntity, files);
                    mainForm.PopulateTree();
                    // After the tree is rebuilt the file is selected again, so this panel stays on
                    // the same file.
                    mainForm.FindAndSelectEntityInfo(currentFile, true, true);
                }
            }
            finally
            {
                // The folder list is rebuilt in the finally block. It runs even when the user
                // answers No or the removal throws, so the panel reflects the current links.
                UpdateOwnerFolders(currentFile);
                UIContext.ClearStatusText();
                UIContext.EnableUI();
            }
        }

        /// <summary>
        /// Updates the description of the file as it sits under the parent of the focused tree
        /// node. The parent entity is passed to RSLogic along with the file, so the focused node
        /// must be this file's node and must have a parent.
        /// </summary>
        private void btnUpdateDesc_Click(object sender, EventArgs e)
        {
            lbUpdateStatus.Visible = false;
            TreeNode selectedNode = mainForm.GetFocusedNode();
            TreeNode parentNode = selectedNode.Parent;
            IEntityInfo parentEntity = mainForm.GetEntityInfo(parentNode);
            // A file shown directly under the root has no folder to hold its description, so the
            // update is refused with a warning.
            if (parentEntity.EntityType == EntityInfoType.Root)
            {
                MessageBox.Show(string.Format(Resources.WARNING_CANTCHANGE_FILE_DESC, currentFile.Name));
                return;
            }
            UIContext.DisableUI();
            try
            {
                // The outcome is shown in lbUpdateStatus as the description caption followed by a
                // success or failure text, colored by Util.GetResultColor.
                bool success = RSLogic.UpdateFileDescription(parentEntity, currentFile, edDescription.Text);
                lbUpdateStatus.Text = string.Format("{0} {1}", Resources.TEXT_FILE_DESCRIPTION,
                    success ? Resources.UPDATED_SUCCESSFULLY : Resources.UPDATE_FAILED);
                lbUpdateStatus.Visible = true;
                lbUpdateStatus.ForeColor = Util.GetResultColor(success);
                if (success)
                {
                    // The in-memory description changes only after the update succeeds, so a
                    // failed update leaves the old value in the tree node.
                    currentFile.Description = edDescription.Text;
                    mainForm.RefreshNode(mainForm.GetFocusedNode());
                }
            }
            finally
            {
                UIContext.ClearStatusText();
                UIContext.EnableUI();
            }

        }

        /// <summary>
        /// Deletes the file after a confirmation that defaults to No. On success it moves the tree
        /// selection to the file's former parent, and on failure it shows a failure line in
        /// lbUpdateStatus.
        /// </summary>
        private void btnDeleteFile_Click(object sender, EventArgs e)
        {
            lbUpdateStatus.Visible = false;
            if (MessageBox.Show(string.Format(RS.Admin.Code.Resources.CONFIRM_DELETE_FILE_FROM_PROFILE, currentFile.Name),
                RS.Admin.Code.Resources.CAPTION_DELETE_FILE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.No)
            {
                return;
            }
            UIContext.DisableUI();
            try
            {
                // Nothing is refreshed until RSLogic reports success, so a failed delete leaves
                // the tree and this panel as they were.
                bool success = RSLogic.DeleteFile(currentFile);
                if (success)
                {
                    // The focused node is still this file because nothing has rebuilt the tree
                    // yet. Its parent is read here before the refresh below.
                    TreeNode parentNode = mainForm.GetFocusedNode().Parent;
                    IEntityInfo parentEntity = mainForm.GetEntityInfo(parentNode);
                    // A folder parent is refreshed in place. Any other parent needs the whole tree
                    // rebuilt, and its node is then found again in the new tree.
                    if (parentEntity is FolderInfo)
                    {
                        // PopulateFolder refills just that folder's node, and parentNode stays
                        // valid for the SelectNode call below.
                        mainForm.PopulateFolder(parentNode, parentEntity as FolderInfo, true);
                    }
                    else
                    {
                        mainForm.PopulateTree();
                        // After PopulateTree the old parentNode belongs to the discarded tree, so
                        // it is replaced by the node found for the same entity in the new tree.
                        parentNode = mainForm.FindAndSelectEntityInfo(parentEntity, false, true);
                    }
                    mainForm.SelectNode(parentNode);
                }
                else
                {
                    lbUpdateStatus.Visible = true;
                    lbUpdateStatus.Text = string.Format("{0} {1}", Resources.CAPTION_DELETE_FILE, Resources.TEXT_FAILED);
                    lbUpdateStatus.ForeColor = Util.GetResultColor(false);
                }
            }
            finally
            {
                UIContext.ClearStatusText();
                UIContext.EnableUI();
            }
        }

        #endregion

        #region UI Designer code

        /// <summary>
        /// Releases the designer container's components, if any, before the base control disposes
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbFolders;
        private XPLinkLabel linkAddLinkToFolder;
        private XPLinkLabel btnRemoveFolderLink;
        private System.Windows.Forms.Label lbFoldersNav;
        private RS.Admin.Controls.XPLinkLabel linkFolderPath;
        /// <summary>
        /// Zero-based index into the file's owner folders. The designer sets Maximum to 0 and
        /// SetupInfo and UpdateOwnerFolders adjust it for each file.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udOwnerFolder;
        private System.Windows.Forms.Label lbFolderPathCaption;
        private System.Windows.Forms.GroupBox gbInfo;
        private System.Windows.Forms.Button btnUpdateDesc;
        private System.Windows.Forms.TextBox edDescription;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label lbStatus0;
        private System.Windows.Forms.Label lbLastDL;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbDownloadCount;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbAdded;
        private System.Windows.Forms.Label lbAdded0;
        private System.Windows.Forms.TextBox edUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbUpdateStatus;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDeleteFile;

        /// <summary>
        /// Builds three group boxes docked Top inside the inherited PanelBase, and a small status
        /// label anchored to the bottom left. Docked-Top controls stack with the last one added on
        /// top, so gbInfo sits at 0, gbFolders at 243 and groupBox1 at 316. Their heights of 243,
        /// 73 and 51 end at 367 of the 395-pixel panel, leaving room for lbUpdateStatus at 376. Six
        /// event handlers are wired here: five Click handlers for the delete, update, add-link,
        /// remove-link and folder-path controls, and the spinner's ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDeleteFile = new System.Windows.Forms.Button();
            this.gbFolders = new System.Windows.Forms.GroupBox();
            this.linkAddLinkToFolder = new RS.Admin.Controls.XPLinkLabel();
            this.btnRemoveFolderLink = new RS.Admin.Controls.XPLinkLabel();
            this.lbFoldersNav = new System.Windows.Forms.Label();
            this.linkFolderPath = new RS.Admin.Controls.XPLinkLabel();
            this.udOwnerFolder = new System.Windows.Forms.NumericUpDown();
            this.lbFolderPathCaption = new System.Windows.Forms.Label();
            this.gbInfo = new System.Windows.Forms.GroupBox();
            this.btnUpdateDesc = new System.Windows.Forms.Button();
            this.edDescription = new System.Windows.Forms.TextBox();
            this.lbDescription = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbStatus0 = new System.Windows.Forms.Label();
            this.lbLastDL = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbDownloadCount = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbSize = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbAdded = new System.Windows.Forms.Label();
            this.lbAdded0 = new System.Windows.Forms.Label();
            this.edUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbUpdateStatus = new System.Windows.Forms.Label();
            this.PanelBase.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbFolders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udOwnerFolder)).BeginInit();
            this.gbInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelBase
            // 
            this.PanelBase.Controls.Add(this.lbUpdateStatus);
            this.PanelBase.Controls.Add(this.groupBox1);
            this.PanelBase.Controls.Add(this.gbFolders);
            this.PanelBase.Controls.Add(this.gbInfo);
            this.PanelBase.Size = new System.Drawing.Size(383, 395);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDeleteFile);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupBox1.Location = new System.Drawing.Point(0, 316);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(383, 51);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Delete action";
            // 
            // btnDeleteFile
            // 
            this.btnDeleteFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDeleteFile.Location = new System.Drawing.Point(95, 20);
            this.btnDeleteFile.Name = "btnDeleteFile";
            this.btnDeleteFile.Size = new System.Drawing.Size(130, 23);
            this.btnDeleteFile.TabIndex = 0;
            this.btnDeleteFile.Text = "Delete file";
            this.btnDeleteFile.UseVisualStyleBackColor = true;
            this.btnDeleteFile.Click += new System.EventHandler(this.btnDeleteFile_Click);
            // 
            // gbFolders
            // 
            this.gbFolders.Controls.Add(this.linkAddLinkToFolder);
            this.gbFolders.Controls.Add(this.btnRemoveFolderLink);
            this.gbFolders.Controls.Add(this.lbFoldersNav);
            this.gbFolders.Controls.Add(this.linkFolderPath);
            this.gbFolders.Controls.Add(this.udOwnerFolder);
            this.gbFolders.Controls.Add(this.lbFolderPathCaption);
            this.gbFolders.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFolders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbFolders.Location = new System.Drawing.Point(0, 243);
            this.gbFolders.Name = "gbFolders";
            this.gbFolders.Size = new System.Drawing.Size(383, 73);
            this.gbFolders.TabIndex = 12;
            this.gbFolders.TabStop = false;
            this.gbFolders.Text = "Linked in folders";
            // 
            // linkAddLinkToFolder
            // 
            this.linkAddLinkToFolder.ColorHover = System.Drawing.SystemColors.ActiveCaption;
            this.linkAddLinkToFolder.ColorNormal = System.Drawing.SystemColors.ControlText;
            this.linkAddLinkToFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkAddLinkToFolder.Location = new System.Drawing.Point(99, 54);
            this.linkAddLinkToFolder.Name = "linkExportSimple";
            this.linkAddLinkToFolder.Size = new System.Drawing.Size(112, 16);
            this.linkAddLinkToFolder.TabIndex = 7;
            this.linkAddLinkToFolder.Text = "Add link to folder...";
            this.linkAddLinkToFolder.Click += new System.EventHandler(this.AddLinkToFolder);
            // 
            // btnRemoveFolderLink
            // 
            this.btnRemoveFolderLink.ColorHover = System.Drawing.SystemColors.ActiveCaption;
            this.btnRemoveFolderLink.ColorNormal = System.Drawing.SystemColors.ControlText;
            this.btnRemoveFolderLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRemoveFolderLink.Location = new System.Drawing.Point(99, 38);
            this.btnRemoveFolderLink.Name = "linkExportSimple";
            this.btnRemoveFolderLink.Size = new System.Drawing.Size(135, 16);
            this.btnRemoveFolderLink.TabIndex = 6;
            this.btnRemoveFolderLink.Text = "Remove link from folder";
            this.btnRemoveFolderLink.Click += new System.EventHandler(this.btnRemoveFolderLink_Click);
            // 
            // lbFoldersNav
            // 
            this.lbFoldersNav.AutoSize = true;
            this.lbFoldersNav.Location = new System.Drawing.Point(43, 37);
            this.lbFoldersNav.Name = "lbFoldersNav";
            this.lbFoldersNav.Size = new System.Drawing.Size(23, 13);
            this.lbFoldersNav.TabIndex = 5;
            this.lbFoldersNav.Text = "1/1";
            // 
            // linkFolderPath
            // 
            this.linkFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkFolderPath.ColorHover = System.Drawing.SystemColors.ActiveCaption;
            this.linkFolderPath.ColorNormal = System.Drawing.SystemColors.ControlText;
            this.linkFolderPath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkFolderPath.Location = new System.Drawing.Point(99, 20);
            this.linkFolderPath.Name = "linkFolderPath";
            this.linkFolderPath.Size = new System.Drawing.Size(278, 13);
            this.linkFolderPath.TabIndex = 4;
            this.linkFolderPath.Text = "-";
            this.linkFolderPath.Click += new System.EventHandler(this.linkFolderPath_Click);
            // 
            // udOwnerFolder
            // 
            this.udOwnerFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.udOwnerFolder.Location = new System.Drawing.Point(75, 18);
            this.udOwnerFolder.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udOwnerFolder.Name = "udOwnerFolder";
            this.udOwnerFolder.Size = new System.Drawing.Size(19, 20);
            this.udOwnerFolder.TabIndex = 2;
            this.udOwnerFolder.ValueChanged += new System.EventHandler(this.udOwnerFolder_ValueChanged);
            // 
            // lbFolderPathCaption
            // 
            this.lbFolderPathCaption.AutoSize = true;
            this.lbFolderPathCaption.Location = new System.Drawing.Point(6, 20);
            this.lbFolderPathCaption.Name = "lbFolderPathCaption";
            this.lbFolderPathCaption.Size = new System.Drawing.Size(66, 13);
            this.lbFolderPathCaption.TabIndex = 0;
            this.lbFolderPathCaption.Text = "Folder path:";
            // 
            // gbInfo
            // 
            this.gbInfo.Controls.Add(this.btnUpdateDesc);
            this.gbInfo.Controls.Add(this.edDescription);
            this.gbInfo.Controls.Add(this.lbDescription);
            this.gbInfo.Controls.Add(this.lbStatus);
            this.gbInfo.Controls.Add(this.lbStatus0);
            this.gbInfo.Controls.Add(this.lbLastDL);
            this.gbInfo.Controls.Add(this.label6);
            this.gbInfo.Controls.Add(this.lbDownloadCount);
            this.gbInfo.Controls.Add(this.label7);
            this.gbInfo.Controls.Add(this.lbSize);
            this.gbInfo.Controls.Add(this.label5);
            this.gbInfo.Controls.Add(this.lbAdded);
            this.gbInfo.Controls.Add(this.lbAdded0);
            this.gbInfo.Controls.Add(this.edUrl);
            this.gbInfo.Controls.Add(this.label2);
            this.gbInfo.Controls.Add(this.edName);
            this.gbInfo.Controls.Add(this.label1);
            this.gbInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbInfo.Location = new System.Drawing.Point(0, 0);
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.Size = new System.Drawing.Size(383, 243);
            this.gbInfo.TabIndex = 0;
            this.gbInfo.TabStop = false;
            this.gbInfo.Text = "Information";
            // 
            // btnUpdateDesc
            // 
            this.btnUpdateDesc.Location = new System.Drawing.Point(95, 99);
            this.btnUpdateDesc.Name = "btnUpdateDesc";
            this.btnUpdateDesc.Size = new System.Drawing.Size(75, 23);
            this.btnUpdateDesc.TabIndex = 3;
            this.btnUpdateDesc.Text = "Update";
            this.btnUpdateDesc.UseVisualStyleBackColor = true;
            this.btnUpdateDesc.Click += new System.EventHandler(this.btnUpdateDesc_Click);
            // 
            // edDescription
            // 
            this.edDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edDescription.Location = new System.Drawing.Point(95, 72);
            this.edDescription.Name = "edDescription";
            this.edDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edDescription.Size = new System.Drawing.Size(280, 21);
            this.edDescription.TabIndex = 2;
            // 
            // lbDescription
            // 
            this.lbDescription.AutoSize = true;
            this.lbDescription.Location = new System.Drawing.Point(25, 75);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(64, 13);
            this.lbDescription.TabIndex = 24;
            this.lbDescription.Text = "Description:";
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbStatus.Location = new System.Drawing.Point(96, 222);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(41, 13);
            this.lbStatus.TabIndex = 23;
            this.lbStatus.Text = "Found";
            // 
            // lbStatus0
            // 
            this.lbStatus0.AutoSize = true;
            this.lbStatus0.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbStatus0.Location = new System.Drawing.Point(21, 222);
            this.lbStatus0.Name = "lbStatus0";
            this.lbStatus0.Size = new System.Drawing.Size(68, 13);
            this.lbStatus0.TabIndex = 22;
            this.lbStatus0.Text = "File status:";
            // 
            // lbLastDL
            // 
            this.lbLastDL.AutoSize = true;
            this.lbLastDL.Location = new System.Drawing.Point(96, 178);
            this.lbLastDL.Name = "lbLastDL";
            this.lbLastDL.Size = new System.Drawing.Size(110, 13);
            this.lbLastDL.TabIndex = 21;
            this.lbLastDL.Text = "02.10.2007 22:23:04";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 178);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Last download:";
            // 
            // lbDownloadCount
            // 
            this.lbDownloadCount.AutoSize = true;
            this.lbDownloadCount.Location = new System.Drawing.Point(96, 200);
            this.lbDownloadCount.Name = "lbDownloadCount";
            this.lbDownloadCount.Size = new System.Drawing.Size(25, 13);
            this.lbDownloadCount.TabIndex = 19;
            this.lbDownloadCount.Text = "120";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 200);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "Downloaded:";
            // 
            // lbSize
            // 
            this.lbSize.AutoSize = true;
            this.lbSize.Location = new System.Drawing.Point(96, 156);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(58, 13);
            this.lbSize.TabIndex = 17;
            this.lbSize.Text = "100000 KB";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(59, 156);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Size:";
            // 
            // lbAdded
            // 
            this.lbAdded.AutoSize = true;
            this.lbAdded.Location = new System.Drawing.Point(96, 134);
            this.lbAdded.Name = "lbAdded";
            this.lbAdded.Size = new System.Drawing.Size(110, 13);
            this.lbAdded.TabIndex = 15;
            this.lbAdded.Text = "02.10.2007 22:23:04";
            // 
            // lbAdded0
            // 
            this.lbAdded0.AutoSize = true;
            this.lbAdded0.Location = new System.Drawing.Point(47, 134);
            this.lbAdded0.Name = "lbAdded0";
            this.lbAdded0.Size = new System.Drawing.Size(42, 13);
            this.lbAdded0.TabIndex = 14;
            this.lbAdded0.Text = "Added:";
            // 
            // edUrl
            // 
            this.edUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edUrl.Location = new System.Drawing.Point(95, 45);
            this.edUrl.Name = "edUrl";
            this.edUrl.ReadOnly = true;
            this.edUrl.Size = new System.Drawing.Size(280, 21);
            this.edUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(65, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Url:";
            // 
            // edName
            // 
            this.edName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edName.Location = new System.Drawing.Point(95, 18);
            this.edName.Name = "edName";
            this.edName.ReadOnly = true;
            this.edName.Size = new System.Drawing.Size(280, 21);
            this.edName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Name:";
            // 
            // lbUpdateStatus
            // 
            this.lbUpdateStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbUpdateStatus.AutoSize = true;
            this.lbUpdateStatus.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbUpdateStatus.Location = new System.Drawing.Point(18, 376);
            this.lbUpdateStatus.Name = "lbUpdateStatus";
            this.lbUpdateStatus.Size = new System.Drawing.Size(144, 11);
            this.lbUpdateStatus.TabIndex = 25;
            this.lbUpdateStatus.Text = "folder details updated successfully";
            this.lbUpdateStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbUpdateStatus.Visible = false;
            // 
            // ControlFileInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ControlFileInfo";
            this.Size = new System.Drawing.Size(383, 395);
            this.PanelBase.ResumeLayout(false);
            this.PanelBase.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.gbFolders.ResumeLayout(false);
            this.gbFolders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udOwnerFolder)).EndInit();
            this.gbInfo.ResumeLayout(false);
            this.gbInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
