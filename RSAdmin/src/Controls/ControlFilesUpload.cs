/*
 * Queues local files for upload, lets the user fix each file's upload name and choose target
 * folders, runs the upload through FileUploadManager, and reports each result to a text box and a
 * log file. Each file is keyed by its full path, which is both the row text in lvFiles and the key
 * in uploadQueue. Each row carries embedded controls that handlers reach by column index and child
 * order. StartUpload hands the files to the manager with Upload_ProgressEvent as the callback.
 * That callback updates rows on the UI thread and ends the run when the finished count reaches the
 * queued count. Initialize must run once after layout, before use.
 */
namespace RS.Admin.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Code;
    using SELDANOR.Admin.Controls;

    /// <summary>
    /// All visible content is added to base.PanelBase in InitializeComponent rather than to this
    /// control directly.
    /// </summary>
    public class ControlFilesUpload : ControlBase
    {
        /// <summary>
        /// Length of the '=' line that closes each result block in MakeLog and follows the header
        /// of each run in StartUpload.
        /// </summary>
        private const int separatorLineLen = 120;
        /// <summary>
        /// Column indexes into lvFiles; they must match the order of columns added in
        /// InitializeComponent, because sub items and embedded controls are looked up by these
        /// numbers.
        /// </summary>
        private const int IDX_FILE = 0;
        private const int IDX_SIZE = 1;
        private const int IDX_STATE = 2;
        private const int IDX_PROGRESSBAR = 3;
        private const int IDX_FOLDERSLINK = 4;
        private const int IDX_FILENAME = 5;
        /// <summary>
        /// Set by StartUpload and cleared when the last queued file reports or a stop arrives; it
        /// drives UpdateControls, menu visibility and the status line.
        /// </summary>
        private bool uploadRunning;
        /// <summary>
        /// The run ends when uploadFinishedCount, counting ends other than stops, reaches
        /// uploadFileCount.
        /// </summary>
        private int uploadFileCount;
        private int uploadFinishedCount;
        private int filenameSizeDelta;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabUploadManager;
        private ComboBox cmbUploadPaths;
        private ComboBox cmbSendBufferSize;
        private TabPage tabUploadResults;
        private Panel panelDefaultFolders;
        private Label label5;
        private Label lbFolders;
        private Button btnUpload;
        private OpenFileDialog opf;
        private Button btnShowDownloadLinks;
        private Button btnAddFiles;
        private Button btnRemoveFiles;
        private Timer shutdownTimer;
        private ToolStripMenuItem mniShutdownPC;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mniStopUpload;
        private ToolStripMenuItem mniStartUpload;
        private ContextMenuStrip mnuDetails;
        private ToolStripMenuItem showDownloadLinksToolStripMenuItem;
        private ToolStripMenuItem showKillLinksToolStripMenuItem;
        private ToolStripMenuItem showBothLinksToolStripMenuItem;
        private ToolStripMenuItem mniRemoveFinished;
        private ContextMenuStrip mnuRemove;
        private ToolStripMenuItem mniRemoveSelected;
        private ContextMenuStrip mnuUpload;
        private Button btnFoldersDialog;
        private Label label1;
        private ListBox lbxFolders;
        private Label lbFoldersCount;
        private Label label2;
        private Label label4;
        private Label label3;
        private Label label6;
        private SaveFileDialog sfd;
        private Panel panel1;
        private XPLinkLabel linkSave;
        private XPLinkLabel linkClear;
        private Label label7;
        private TextBox edResult;
        private XPLinkLabel linkCopyToClbrd;
        private ToolTip toolTip1;
        private Button btnNormalizeFileNames;
        private ToolStripMenuItem mniStopUploadDelay;
        private ListViewEx lvFiles;
        private ColumnHeader columnFile;
        private ColumnHeader columnSize;
        private ColumnHeader columnState;
        private ColumnHeader columnProgress;
        private ColumnHeader columnFolders;
        private ColumnHeader columnFilename;
        /// <summary>
        /// Default target folders for files without a custom folder list; Initialize resets it to
        /// the root folder and linkFoldersDialog_Click replaces it.
        /// </summary>
        private List<IEntityInfo> foldersOwners = new List<IEntityInfo>();
        /// <summary>
        /// Every row must have an entry here, because most handlers index this dictionary directly
        /// without a ContainsKey check.
        /// </summary>
        private readonly Dictionary<string, FileBag> uploadQueue = new Dictionary<string, FileBag>();
        /// <summary>
        /// Sizes in bytes, in the same order as the items of cmbSendBufferSize.
        /// </summary>
        private static readonly int[] bufferSizes = new int[4] { 8192, 32768, 512000, 1024000 };
        private CheckBox chAppendLogs;

        public ControlFilesUpload()
        {
            InitializeComponent();
        }

        internal void Initialize()
        {
            // The File name column absorbs all later resizes; this records the gap between the
            // list width and that column so lvFiles_SizeChanged can keep the gap constant. Must
            // run after layout, not in the constructor.
            this.filenameSizeDelta = this.lvFiles.Width - this.lvFiles.Columns[IDX_FILENAME].Width;
            // Subscribed here rather than in the constructor, so each call to Initialize adds
            // another handler and skipped files would then be reported once per handler.
            FileUploadManager.Instance.OnDelayedStop += new EventHandler(FileUploads_OnOnDelayedStop);
            this.PopulateUploadPaths();
            // The default folder list is reset to the root folder alone each time Initialize runs.
            this.foldersOwners.Clear();
            this.foldersOwners.Add(RSLogic.Ctx.RootFolder);
            this.UpdateFolderOwners();
            // Setting Checked raises chAppendLogs_CheckedChanged only when the value differs from
            // the current one, and that handler writes the same value back to Config and saves it.
            this.chAppendLogs.Checked = Config.Instance.UploadsAppendLogs;

            if (Config.Instance.UploadsAppendLogs)
            {
                // Reloads earlier results into the Results box; appendToFile false keeps these
                // lines from being written to the log file a second time.
                string[] bufferedLog = FileUploadLog.ReadAllLog();
                this.MakeSimpleLog(bufferedLog, true, false);
            }
        }

        /// <summary>
        /// Raised for files skipped by a delayed stop; each is reported as a stopped end with zero
        /// progress through the normal callback, so its row, state and log match a user stop.
        /// </summary>
        private void FileUploads_OnOnDelayedStop(object sender, EventArgs e)
        {
            // The sender is the list of skipped file paths, not an event source object.
            List<string> fileNames = sender as List<string>;
            foreach (string fn in fileNames)
            {
                FileUpload upload = new FileUpload();
                upload.Stopped = true;
                upload.UploadErrorMessage = "User canceled upload process.";
                // uploadEnd true with uploadedOK false, and Stopped set, sends this file down the
                // stopped branch: state Stopped, bar at zero, uploadRunning cleared.
                this.Upload_ProgressEvent(upload, fn, 0, true, false);
            }
        }

        internal void RefreshControl()
        {
            // For non-premium users the default folders panel is hidden and the Folders column is
            // collapsed to width 0, which hides each row's override panel.
            this.panelDefaultFolders.Visible = Config.Instance.IsPremium;
            this.lvFiles.Columns[IDX_FOLDERSLINK].Width = Config.Instance.IsPremium ? 60 : 0;
            // Also resets the buffer size choice to its default, since PopulateUploadPaths sets
            // it.
            this.PopulateUploadPaths();
        }

        private void PopulateUploadPaths()
        {
            // Items are rebuilt from scratch, so any earlier selection is lost; the first key is
            // selected when any exist and nothing is selected otherwise.
            this.cmbUploadPaths.Items.Clear();
            foreach (KeyValuePair<string, string> item in RSLogic.Ctx.UploadPaths)
            {
                this.cmbUploadPaths.Items.Add(item.Key);
            }
            if (this.cmbUploadPaths.Items.Count > 0)
            {
                this.cmbUploadPaths.SelectedIndex = 0;
            }
            // Index 2 selects the third entry of bufferSizes, 512000 bytes.
            this.cmbSendBufferSize.SelectedIndex = 2;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.opf.ShowDialog() == DialogResult.OK)
            {
                StringBuilder sb = new StringBuilder();
                string fsize;
                // Rejected sizes are collected so that one message covers all of them instead of
                // one box per file.
                foreach (string fileName in this.opf.FileNames)
                {
                    bool valid = this.AddFileToList(fileName, out fsize);
                    if (!valid)
                    {
                        sb.AppendFormat("size: {0} , {1}\n\r", fsize, fileName);
                    }
                }
                if (sb.Length > 0)
                {
                    // Shown only after every chosen file is processed, so the accepted files are
                    // already in the list when it appears.
                    MessageBox.Show("Cannot upload file(s) greater than 100MB (or equal to size 0) \n\rFiles: \n\r" + sb, "Upload file", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Linear search by row text, which is the full path; it returns null when nothing matches
        /// and is run once for every progress callback.
        /// </summary>
        private ListViewItem FindListItem(string text)
        {
            foreach (ListViewItem item in lvFiles.Items)
            {
                if (item.Text == text)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false only for a size outside 1..100000000 bytes, so the caller can report it;
        /// duplicates and missing paths return true and are silently ignored. The full path is the
        /// key for both the list row and uploadQueue and must stay unique.
        /// </summary>
        private bool AddFileToList(string file, out string size)
        {
            size = string.Empty;
            // The duplicate check must come before uploadQueue.Add, which throws on a key that
            // already exists.
            if (this.FindListItem(file) != null)
            {
                return true;
            }
            if (!File.Exists(file))
            {
                return true;
            }
            System.IO.FileInfo info = new System.IO.FileInfo(file);
            // The size text is filled before the limit check so that the caller can show the size
            // of a rejected file.
            size = Util.StringFormatByteSize(info.Length);
            if (info.Length > Consts.UPLOAD_FILEMAXSIZE || info.Length == 0L)
            {
                return false;
            }
            // Each new entry starts as Waiting, the state that GetFilesToUpload picks up along
            // with Stopped.
            FileBag fb = new FileBag(info, UploadFileState.Waiting);
            this.uploadQueue.Add(file, fb);
            ListViewItem item = this.lvFiles.Items.Add(file);
            // The new row is always appended, so its index is the last one; embedded controls are
            // placed by this row index.
            int rowID = this.lvFiles.Items.Count - 1;
            // Sub item 0 is the row text itself; Size and State are appended in column order, so
            // they land at IDX_SIZE and IDX_STATE.
            item.SubItems[IDX_FILE].Text = file;
            item.SubItems.Add(Util.StringFormatByteSize(info.Length));
            item.SubItems.Add(UploadFileState.Waiting.ToString());

            // Maximum is the file length in bytes, matching the byte increments added in
            // Upload_ProgressEvent; the int cast relies on the size limit checked above.
            GradientProgressBar progress = new GradientProgressBar();
            progress.Value = 0;
            progress.Maximum = (int)info.Length;
            progress.BackgroundMode = FillMode.ThemeBody;
            progress.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            progress.ShowPercentText = true;
            progress.TextColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlText);
            progress.Font = new System.Drawing.Font(this.Font.Name, 8f, FontStyle.Bold);
            lvFiles.AddEmbeddedControl(progress, IDX_PROGRESSBAR, rowID);

            // Folder override panel: the checkbox switches CustomFolders for this file, and the
            // link opens a dialog for the file's own folder list.
            Panel pFoldersOwner = new Panel();
            pFoldersOwner.BackColor = Color.Transparent;
            ThemedCheckBox ch = new ThemedCheckBox();
            // The checkbox must be Controls[0] and the link Controls[1];
            // FolderOwnerOverrideCheck_OnCheckedChanged reads the link by that index.
            pFoldersOwner.Controls.Add(ch);
            ch.BackColor = Color.Transparent;
            ch.Location = new Point(2, 1);
            ch.AutoSize = true;
            ch.Text = string.Empty;
            ch.CheckedChanged += new EventHandler(this.FolderOwnerOverrideCheck_OnCheckedChanged);

            XPLinkLabel link = new XPLinkLabel();
            pFoldersOwner.Controls.Add(link);
            link.BackColor = Color.Transparent;
            // The link is placed right after the checkbox's client width so the two do not
            // overlap.
            link.Location = new Point(ch.ClientRectangle.Width + 2, 1);
            link.Text = "Custom...";
            link.Click += new EventHandler(this.FolderOwnerLink_OnClick);
            link.ColorHover = SystemColors.HotTrack;
            link.ColorNormal = SystemColors.ControlText;
            // Starts disabled; it is enabled only while the override checkbox is checked.
            link.Enabled = false;
            // Tag holds the full path, which is the uploadQueue key used by the click handler.
            link.Tag = file;
            lvFiles.AddEmbeddedControl(pFoldersOwner, IDX_FOLDERSLINK, rowID);

            // File name panel holds the check label and the editable upload name. The name starts
            // as the file's own name without its directory.
            Panel pFilename = new Panel();
            pFilename.BackColor = Color.Transparent;
            lvFiles.AddEmbeddedControl(pFilename, IDX_FILENAME, rowID);

            LinkLabel lblCheck = new LinkLabel();
            // The check label must be Controls[0] and the text box Controls[1] of the panel;
            // FixFileName and CheckItemFileName rely on this order.
            pFilename.Controls.Add(lblCheck);
            lblCheck.Location = new Point(2, 1);
            lblCheck.AutoSize = false;
            lblCheck.Text = string.Empty;
            lblCheck.Size = new Size(16, 16);
            lblCheck.Image = Properties.Resources.checkmark;
            lblCheck.Tag = file;
            lblCheck.Click += new EventHandler(this.CheckFileName_OnClick);

            TextBox tbFilename = new TextBox();
            pFilename.Controls.Add(tbFilename);
            tbFilename.Location = new Point(lblCheck.ClientRectangle.Width + 2, 0);
            tbFilename.BorderStyle = BorderStyle.None;
            tbFilename.Text = info.Name;
            // The text box fills the panel to the right of the 16-pixel label, and the Right
            // anchor keeps it filling when the panel is resized.
            tbFilename.Size = new Size(pFilename.Width - lblCheck.Width - 2, tbFilename.Size.Height);
            tbFilename.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // TextChanged is wired after Text has been set, so setting the initial name does not
            // run the check here; CheckItemFileName below runs it explicitly.
            tbFilename.TextChanged += new EventHandler(this.FileNameEdit_OnTextChanged);
            // The text box reaches its row through the label's Tag, which holds the full path.
            tbFilename.Tag = lblCheck;

            // Cleared before the check so the entry counts as wrong until CheckItemFileName
            // accepts the name.
            fb.CorrectFilename = string.Empty;
            // A name that normalizing would change gets an exclamation mark and blocks upload
            // until it is fixed or edited.
            this.CheckItemFileName(item);
            this.UpdateUploadsStatus();
            return true;
        }

        private void CheckFileName_OnClick(object sender, EventArgs e)
        {
            LinkLabel lbl = sender as LinkLabel;
            string file = lbl.Tag as string;
            FileBag fb = this.uploadQueue[file];
            // Only names currently marked wrong are fixed; clicking the checkmark of a valid name
            // does nothing.
            if (Util.IsNullOrEmpty(fb.CorrectFilename))
            {
                ListViewItem item = this.FindListItem(file);
                List<string> cutted = new List<string>();
                // FixFileName always accepts the normalized name, so this row stops blocking
                // upload after the click.
                this.FixFileName(item, cutted);
                this.ShowFilenamesCuttedDialog(cutted);
                this.UpdateUploadsStatus();
            }
        }

        private void ShowFilenameCuttedDialog()
        {
            UIContext.ShowInfoMessage("File name was stripped", string.Format("File name was stripped down due to limitation of file name length to {0} chars!", Consts.DEFAULT_MAX_FILENAME_LENGTH));
        }

        private void ShowFilenamesCuttedDialog(List<string> cuttedFileNames)
        {
            // No message when nothing was shortened; otherwise one dialog lists each shortened
            // source path on its own line.
            if (cuttedFileNames.Count > 0)
            {
                string fsOut = Util.JoinCollection(cuttedFileNames.ToArray(), Environment.NewLine);
                UIContext.ShowInfoMessage("File(s) names was stripped", string.Format("Due to limitation of file name length to {0} chars, these files names was stripped down:\n\r{1}", Consts.DEFAULT_MAX_FILENAME_LENGTH, fsOut));
            }
        }

        private void FixAllFileNames()
        {
            List<string> cutted = new List<string>();
            // Every row is normalized, not only rows marked wrong, and the shortened ones are
            // reported together once the loop ends.
            for (int i = 0; i < this.lvFiles.Items.Count; i++)
            {
                ListViewItem item = this.lvFiles.Items[i];
                this.FixFileName(item, cutted);
            }
            ShowFilenamesCuttedDialog(cutted);
            this.UpdateUploadsStatus();
        }

        /// <summary>
        /// Replaces the edited name with its normalized form and accepts it. An empty edit falls
        /// back to the full source path before normalizing. Names shortened by the normalizer are
        /// added to cuttedFileNames for one combined message.
        /// </summary>
        private void FixFileName(ListViewItem item, List<string> cuttedFileNames)
        {
            string file = item.Text;
            Panel pFn = this.lvFiles.GetEmbeddedControl(item, IDX_FILENAME) as Panel;
            LinkLabel lbl = pFn.Controls[0] as LinkLabel;
            TextBox tb = pFn.Controls[1] as TextBox;
            string editValue = tb.Text;
            if (Util.IsNullOrEmpty(editValue))
            {
                editValue = file;
            }
            bool wasCutted;
            string newFileName = Util.NormalizeFilename(editValue, out wasCutted);
            if (wasCutted)
            {
                // The source path, not the new name, is recorded so the user can tell which file
                // was shortened.
                cuttedFileNames.Add(file);
            }

            // Setting Text raises FileNameEdit_OnTextChanged, which rechecks the name;
            // CorrectFilename and the image are then set directly, so the row always ends up
            // accepted.
            tb.Text = newFileName;
            FileBag fb = this.uploadQueue[file];
            fb.CorrectFilename = newFileName;
            lbl.Image = Properties.Resources.checkmark;
        }

        private void CheckItemFileName(ListViewItem item)
        {
            string file = item.Text;
            Panel pFn = this.lvFiles.GetEmbeddedControl(item, IDX_FILENAME) as Panel;
            LinkLabel lbl = pFn.Controls[0] as LinkLabel;
            TextBox tb = pFn.Controls[1] as TextBox;
            string editValue = tb.Text;
            bool wasCutted;
            // wasCutted is ignored here; only the text-change handler shows a shortening message.
            this.CheckFileName(editValue, lbl, file, out wasCutted);
        }

        /// <summary>
        /// A name is accepted only when it is non-empty and normalizing leaves it unchanged,
        /// ignoring case; otherwise CorrectFilename is emptied, which IsAnyFileNameWrong and
        /// StartUpload treat as blocking.
        /// </summary>
        private void CheckFileName(string editValue, LinkLabel checkFilename, string filename, out bool wasCutted)
        {
            string newFileName = Util.NormalizeFilename(editValue, out wasCutted);
            // If normalizing turns the typed name into a different string, fnameOk is false and
            // CorrectFilename is emptied; a difference only in letter case still passes.
            bool fnameOk = !Util.IsNullOrEmpty(editValue) && Util.StrEqual(newFileName, editValue, true);
            checkFilename.Image = fnameOk ? Properties.Resources.checkmark : Properties.Resources.exclamationmark;
            // An empty tooltip text removes the hint once the name is accepted.
            this.toolTip1.SetToolTip(checkFilename, fnameOk ? "" : "Click on exclamation mark to normalize file name");
            FileBag fb = this.uploadQueue[filename];
            fb.CorrectFilename = fnameOk ? editValue : string.Empty;
        }

        private void FileNameEdit_OnTextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            string editValue = tb.Text;
            bool wasCutted;
            LinkLabel lbl = tb.Tag as LinkLabel;
            string filename = lbl.Tag as string;
            this.CheckFileName(editValue, lbl, filename, out wasCutted);
            // Only the button state is refreshed here, without a full UpdateUploadsStatus pass.
            this.btnNormalizeFileNames.Enabled = this.IsAnyFileNameWrong();
            // wasCutted reports that normalizing would shorten the typed text. The text itself is
            // not changed, so the message can appear while the user is still typing.
            if (wasCutted)
            {
                this.ShowFilenameCuttedDialog();
            }
        }

        /// <summary>
        /// An empty CorrectFilename marks a name still needing normalization.
        /// </summary>
        private bool IsAnyFileNameWrong()
        {
            // Returns at the first empty CorrectFilename; an empty queue gives false.
            foreach (KeyValuePair<string, FileBag> kv in this.uploadQueue)
            {
                if (Util.IsNullOrEmpty(kv.Value.CorrectFilename))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes counts for the status bar and pushes the running flag to FileUploadManager;
        /// called after every queue or state change. The running count shown is 1 at most, as
        /// uploads are started with a count of 1. Example: 5 queued, 2 completed, 1 failed, 2
        /// waiting while running gives "2 waiting, 1 running, 1 failed, completed 2/5".
        /// </summary>
        internal void UpdateUploadsStatus()
        {
            // Stopped and Running entries fall in none of these three counts but still add to the
            // total in the status text.
            int waiting = 0;
            int completed = 0;
            int fails = 0;
            bool atLeastOne = false;
            foreach (KeyValuePair<string, FileBag> kv in this.uploadQueue)
            {
                if (kv.Value.State == UploadFileState.Waiting)
                {
                    waiting++;
                }
                else if (kv.Value.State == UploadFileState.Completed)
                {
                    completed++;
                }
                else if (kv.Value.State == UploadFileState.Failed)
                {
                    fails++;
                }
                // Computes the same result as IsAnyFileNameWrong in the same pass over the queue.
                if (Util.IsNullOrEmpty(kv.Value.CorrectFilename) && !atLeastOne)
                {
                    atLeastOne = true;
                }
            }
            this.btnNormalizeFileNames.Enabled = atLeastOne;
            // The delayed-stop option applies to one run only and is reset once nothing is
            // running.
            if (!this.uploadRunning)
            {
                this.mniStopUploadDelay.Checked = false;
            }
            string state = string.Empty;
            // An empty queue leaves the status text empty.
            if (this.uploadQueue.Count > 0)
            {
                state = string.Format(
                    "{0} waiting, {1} running, {2} failed, completed {3}/{4}"
                    , waiting, this.uploadRunning ? 1 : 0, fails, completed, this.uploadQueue.Count);
                // The all-completed and all-failed texts replace the detailed one; any mix of
                // states keeps the detailed text.
                if (completed == this.uploadQueue.Count)
                {
                    state = string.Format("all({0}) finished with success", this.uploadQueue.Count);
                }
                else if (fails == this.uploadQueue.Count)
                {
                    state = string.Format("all({0}) failed", this.uploadQueue.Count);
                }
            }

            // Pushes the running flag to the manager on every status update, so the manager's
            // Running tracks uploadRunning.
            FileUploadManager.Instance.Running = this.uploadRunning;
            UIContext.UpdateUploadsStatus(state, this.uploadRunning);
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            this.mnuUpload.Show(this.btnUpload, 0, 0);
        }

        /// <summary>
        /// Uploads only Waiting or Stopped files; aborts with a warning when none qualify or any
        /// name is still unaccepted.
        /// </summary>
        private void StartUpload()
        {
            // Collected first so that its count decides both the empty check and uploadFileCount.
            FileUploadCollection data = this.GetFilesToUpload();
            if (data.Count == 0)
            {
                UIContext.ShowWarningMessage("Upload files", "No files to upload!");
                return;
            }
            if (this.IsAnyFileNameWrong())
            {
                UIContext.ShowWarningMessage("Upload files", "Some files has wrong file name, please correct these files before upload!");
                return;
            }
            // The combo holds the keys of UploadPaths; the selected key maps to the host used for
            // this run.
            string host = RSLogic.Ctx.UploadPaths[this.cmbUploadPaths.SelectedItem.ToString()];
            this.uploadRunning = true;
            // The finished count is compared against this number in Upload_ProgressEvent to detect
            // the end of the run.
            this.uploadFileCount = data.Count;
            this.uploadFinishedCount = 0;
            // The buffer size is read before the controls are locked and is not read again during
            // the run.
            int bsize = this.GetSelectedBufferSize();
            // When appending is off, the log file is cleared first. The note about clearing goes
            // only to the text box, because appendToFile is false.
            if (!this.chAppendLogs.Checked)
            {
                if (FileUploadLog.ClearLog())
                    this.MakeSimpleLog(string.Format("Log file '{0}' was cleared because option 'Append logs' is unchecked.", Config.UploadLogFileName), true, false);
            }
            // Run header: a start line with the local time and a separator line, written both to
            // the box and to the log file.
            string[] logmsg = new string[] { string.Format("Starting new uploads log at: {0}", DateTime.Now), new string('=', separatorLineLen) };
            MakeSimpleLog(logmsg, true, true);
            // Locks editing controls before the upload starts so the queue cannot change while
            // callbacks arrive.
            this.UpdateControls();
            // Results come back only through Upload_ProgressEvent, which may be called on another
            // thread.
            FileUploadManager.Instance.UploadFiles(data, 1, host, bsize, new UploadFileProgressEvent(this.Upload_ProgressEvent));
        }

        private void UpdateControls()
        {
            // Everything that changes the queue, the target or the names is disabled while
            // uploadRunning is set. This runs at start and after each file ends.
            this.cmbUploadPaths.Enabled = !this.uploadRunning;
            this.cmbSendBufferSize.Enabled = !this.uploadRunning;
            this.btnAddFiles.Enabled = !this.uploadRunning;
            this.btnRemoveFiles.Enabled = !this.uploadRunning;
            this.panelDefaultFolders.Enabled = !this.uploadRunning;
            foreach (ListViewItem item in this.lvFiles.Items)
            {
                // Every row's panels are toggled, including rows that are not part of the run.
                Panel pFo = this.lvFiles.GetEmbeddedControl(item, IDX_FOLDERSLINK) as Panel;
                pFo.Enabled = !this.uploadRunning;
                Panel pFn = this.lvFiles.GetEmbeddedControl(item, IDX_FILENAME) as Panel;
                pFn.Enabled = !this.uploadRunning;
            }
            this.lvFiles.AllowRowReorder = !this.uploadRunning;
            this.lvFiles.AllowDrop = !this.uploadRunning;
        }

        private int GetSelectedBufferSize()
        {
            // Combo item order must match bufferSizes; index 2 is the default set in
            // PopulateUploadPaths.
            return ControlFilesUpload.bufferSizes[this.cmbSendBufferSize.SelectedIndex];
        }

        private void Upload_ProgressEvent(FileUpload upload, string file, long uploadedSize, bool uploadEnd, bool uploadedOK)
        {
            // Progress callbacks can still arrive while the application closes; touching disposed
            // controls then would throw, so they are dropped.
            if (UIContext.ClosingApplication)
            {
                return;
            }
            // Callbacks come from the upload worker, so the call is marshalled to the UI thread
            // and re-enters this method there; everything below runs on the UI thread only.
            if (this.InvokeRequired)
            {
                this.Invoke(new UploadFileProgressEvent(this.Upload_ProgressEvent), new object[] { upload, file, uploadedSize, uploadEnd, uploadedOK });
                return;
            }
            // The row and its entry are found by the full path that the manager passes back.
            ListViewItem item = this.FindListItem(file);
            ListViewItem.ListViewSubItemCollection si = item.SubItems;
            GradientProgressBar progress = this.lvFiles.GetEmbeddedControl(item, IDX_PROGRESSBAR) as GradientProgressBar;
            // The state starts from the stored value and is changed below only by an end or by the
            // first progress callback.
            UploadFileState state = this.uploadQueue[file].State;
            try
            {
                if (uploadEnd)
                {
                    // Completed is the default end state; it is overridden below for failures and
                    // stops.
                    state = UploadFileState.Completed;
                    UIContext.RebindCurrentEntityControl();
                    if (!uploadedOK)
                    {
                        state = upload.Stopped ? UploadFileState.Stopped : UploadFileState.Failed;
                    }
                    if (upload.Stopped)
                    {
                        // A stopped file's bar drops to zero, while a failed file's bar is drawn
                        // full like a completed one.
                        progress.Value = 0;
                    }
                    else
                    {
                        progress.Value = progress.Maximum;
                    }
                    // Logged before the counters change, so the result block is written even for
                    // the file that ends the run.
                    this.MakeLog(file, state, upload);
                    // A stopped file ends the whole run at once and is not counted as finished;
                    // any other end counts one file and the run continues until all queued files
                    // have reported.
                    if (state == UploadFileState.Stopped)
                    {
                        this.uploadRunning = false;
                    }
                    else
                    {
                        this.uploadFinishedCount++;
                        // Example: with uploadFileCount 3, the third end that is not a stop sets
                        // uploadFinishedCount to 3, so uploadRunning becomes false.
                        this.uploadRunning = this.uploadFinishedCount < this.uploadFileCount;
                    }
                    this.UpdateControls();
                    if (!this.uploadRunning)
                    {
                       if (this.mniShutdownPC.Checked)
                        {
                          bool stopDelayed = this.mniStopUploadDelay.Checked;
                           // Shutdown is scheduled after a normal end, or after a stop the user
                           // requested as "stop after current finish"; a plain Stop never shuts
                           // down the PC.
                           if (state != UploadFileState.Stopped || stopDelayed)
                            {
                              // The shutdown dialog opens from the timer tick 500 ms later rather
                              // than inside this callback.
                              this.shutdownTimer.Enabled = true;
                           }
                        }
                    }
                }
                else
                {
                    if (state != UploadFileState.Running)
                    {
                        state = UploadFileState.Running;
                    }
                    // Non-final callbacks carry a byte increment, not a running total, so they are
                    // added. Maximum is the file length cast to int, which holds because files
                    // over 100000000 bytes are never queued.
                    progress.Value += (int)uploadedSize;
                }
            }
            catch (Exception ex)
            {
                // Errors from the progress bar are only written to debug output, and the state and
                // status updates below still run.
                Util.DebugWrite(ex);
            }
            // The state text and the stored state are written even when the try block failed.
            si[IDX_STATE].Text = state.ToString();
            this.uploadQueue[file].State = state;
            this.UpdateUploadsStatus();
            progress.Invalidate();
            // Pumps the message loop so the embedded progress bar repaints during a long upload
            // burst.
            Application.DoEvents();
        }

        private void MakeSimpleLog(string message, bool newLine, bool appendToFile)
        {
            this.MakeSimpleLog(new string[] { message }, newLine, appendToFile);
        }

        /// <summary>
        /// An empty message writes a blank line. The extra newLine goes only to the text box, never
        /// to the log file; nothing is written when messages is empty.
        /// </summary>
        private void MakeSimpleLog(string[] messages, bool newLine, bool appendToFile)
        {
            List<string> bufferedLogEntry = new List<string>();
            foreach (string message in messages)
            {
                // An empty message becomes one newline, both in the box and in the log entry.
                if (message == string.Empty)
                {
                    edResult.AppendText(Environment.NewLine);
                    bufferedLogEntry.Add(Environment.NewLine);
                }
                else
                {
                    edResult.AppendText(message);
                    edResult.AppendText(Environment.NewLine);
                    bufferedLogEntry.Add(message);
                    bufferedLogEntry.Add(Environment.NewLine);
                }
            }
            // With an empty array nothing is scrolled or written.
            if (messages.Length > 0)
            {
                if (newLine)
                {
                    edResult.AppendText(Environment.NewLine);
                }
                edResult.ScrollToCaret();
                if (appendToFile)
                {
                    FileUploadLog.AppendLog(bufferedLogEntry.ToArray());
                }
            }
        }

        /// <summary>
        /// Writes one result block to the text box and the log file. Completed uploads also store
        /// the uploaded file info used by "Show download links"; stopped uploads get no error line.
        /// </summary>
        private void MakeLog(string file, UploadFileState uploadState, FileUpload upload)
        {
            // Block layout: a File line, a Status line, then folders and links or an error line,
            // then a separator of '='. Each piece is followed by its own newline entry.
            List<string> addedText = new List<string>();
            addedText.Add(string.Format("File: {0}", file));
            addedText.Add(Environment.NewLine);
            addedText.Add(string.Format("Status: {0}", uploadState));
            addedText.Add(Environment.NewLine);
            if (uploadState == UploadFileState.Completed)
            {
                string folders = upload.GetFoldersIdents();
                // The folders heading is added only when the manager reports at least one folder.
                if (folders != string.Empty)
                {
                    addedText.Add("Copied to these (sub)folders:");
                    addedText.Add(Environment.NewLine);
                    addedText.Add(folders);
                    addedText.Add(Environment.NewLine);
                }
                Code.FileInfo fi = new Code.FileInfo(upload.UploadedFile);
                // Kept in the queue entry so that btnDetails_Click can later read its Url.
                this.uploadQueue[file].UploadedFile = fi;
                addedText.Add(string.Format("Download link: {0}", fi.Url));
                addedText.Add(Environment.NewLine);
                addedText.Add(string.Format("Kill link: {0}", fi.KillUrl));
            }
            else if (uploadState != UploadFileState.Stopped)
            {
                addedText.Add(string.Format("Error: {0}", upload.UploadErrorMessage));
            }
            addedText.Add(Environment.NewLine);
            addedText.Add(new string('=', separatorLineLen));
            addedText.Add(Environment.NewLine);
            foreach (string m in addedText)
            {
                edResult.AppendText(m);
            }
            edResult.ScrollToCaret();
            // Always appended to the log file, whatever chAppendLogs says; that option only
            // decides whether the file is cleared when a run starts.
            FileUploadLog.AppendLog(addedText.ToArray());
        }

        /// <summary>
        /// Follows list row order, so reordering rows changes upload order. A file with custom
        /// folders enabled but none chosen falls back to the default folders.
        /// </summary>
        private FileUploadCollection GetFilesToUpload()
        {
            FileUploadCollection fu = new FileUploadCollection();
            foreach (ListViewItem item in this.lvFiles.Items)
            {
                FileBag fb = this.uploadQueue[item.Text];
                UploadFileState state = fb.State;
                if (state == UploadFileState.Waiting || state == UploadFileState.Stopped)
                {
                    // The default folders apply unless the file's override checkbox is checked.
                    List<IEntityInfo> fo = this.foldersOwners;
                    if (fb.CustomFolders)
                    {
                        fo = fb.FoldersOwners;
                        if (fo == null)
                        {
                            fo = this.foldersOwners;
                        }
                    }
                    // The accepted upload name, not the source file name, is passed to the
                    // manager.
                    fu.Add(this.uploadQueue[item.Text].CorrectFilename, fb.File, fo);
                }
            }
            return fu;
        }

        private void mniStartUpload_Click(object sender, EventArgs e)
        {
            this.StartUpload();
        }

        private void mniShutdownPC_Click(object sender, EventArgs e)
        {
            // Reopens the upload menu after the click, so the user sees the toggled check and can
            // still start or stop from it.
            this.mnuUpload.Show(this.btnUpload, 0, 0);
        }

        private void mnuUpload_Opening(object sender, CancelEventArgs e)
        {
            // Start is shown only when idle, and the two stop items only during a run; the
            // shutdown item is always shown.
            this.mniStartUpload.Visible = !this.uploadRunning;
            this.mniStopUpload.Visible = this.uploadRunning;
            this.mniStopUploadDelay.Visible = this.uploadRunning;
        }

        private void mniStopUpload_Click(object sender, EventArgs e)
        {
            FileUploadManager.Instance.Stop();
        }

        private void mniStopUploadDelay_Click(object sender, EventArgs e)
        {
            this.mnuUpload.Show(this.btnUpload, 0, 0);
            // CheckOnClick has already toggled Checked before Click is raised, so the manager
            // receives the new value.
            FileUploadManager.Instance.DelayedStop = this.mniStopUploadDelay.Checked;
        }

        private void shutdownTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so that the dialog is shown once and not again on later ticks while
            // it stays open.
            this.shutdownTimer.Enabled = false;
            DialogShutdown.ShowForm();
        }

        private void btnRemoveFiles_Click(object sender, EventArgs e)
        {
            this.mnuRemove.Show(this.btnRemoveFiles, 0, 0);
        }

        private void linkFoldersDialog_Click(object sender, EventArgs e)
        {
            using (DialogSelectTreeNodes dlg = new DialogSelectTreeNodes())
            {
                // The dialog starts from the current defaults; on cancel the defaults are kept
                // unchanged.
                dlg.SetSelectedEntities(this.foldersOwners);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.foldersOwners = dlg.GetSelectedEntities();
                    this.UpdateFolderOwners();
                }
            }
        }

        private void UpdateFolderOwners()
        {
            this.lbFoldersCount.Text = this.foldersOwners == null ? "0" : this.foldersOwners.Count.ToString();
            // BeginUpdate and EndUpdate inside try/finally stop redrawing for each item and always
            // turn drawing back on.
            this.lbxFolders.BeginUpdate();
            try
            {
                this.lbxFolders.Items.Clear();
                if (this.foldersOwners != null)
                {
                    string ptype;
                    foreach (IEntityInfo fo in this.foldersOwners)
                    {
                        // Prefix is [R] for the root, [F] for folders and [S] for any other type;
                        // the root check overrides the first choice.
                        ptype = fo.EntityType == EntityInfoType.Folder ? "[F]" : "[S]";
                        if (fo.EntityType == EntityInfoType.Root)
                        {
                            ptype = "[R]";
                        }
                        this.lbxFolders.Items.Add(string.Format("{0} {1}", ptype, fo.Name));
                    }
                }
            }
            finally
            {
                this.lbxFolders.EndUpdate();
            }
        }

        private ListViewItem GetFocusedItem()
        {
            // Returns the first selected row, not the list's FocusedItem; null when nothing is
            // selected.
            if (this.lvFiles.SelectedItems.Count > 0)
            {
                return this.lvFiles.SelectedItems[0];
            }
            return null;
        }

        /// <summary>
        /// Shows links only for completed files among the selection or, failing that, the focused
        /// row.
        /// </summary>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            List<string> urls = new List<string>();
            List<string> fileList = new List<string>();
            foreach (ListViewItem si in this.lvFiles.SelectedItems)
            {
                fileList.Add(si.Text);
            }
            if (fileList.Count == 0 && this.GetFocusedItem() != null)
            {
                fileList.Add(this.GetFocusedItem().Text);
            }
            if (fileList.Count == 0)
            {
                return;
            }
            foreach (string file in fileList)
            {
                FileBag fb = this.uploadQueue[file];
                if (fb.State == UploadFileState.Completed)
                {
                    urls.Add(fb.UploadedFile.Url);
                }
            }
            // Shows the dialog even when none of the chosen files has completed, in which case the
            // list is empty.
            DialogSelectionList.ShowForm(urls);
        }

        private void ListSelectionChanged()
        {
            bool selCompl = false;
            // Stops at the first completed file among the selected rows.
            foreach (ListViewItem si in this.lvFiles.SelectedItems)
            {
                UploadFileState state = this.uploadQueue[si.Text].State;
                if (state == UploadFileState.Completed)
                {
                    selCompl = true;
                    break;
                }
            }
            if (!selCompl && this.GetFocusedItem() != null)
            {
                selCompl = this.uploadQueue[this.GetFocusedItem().Text].State == UploadFileState.Completed;
            }
            // Enabled when at least one selected row has completed.
            this.btnShowDownloadLinks.Enabled = selCompl;
        }

        private void FolderOwnerOverrideCheck_OnCheckedChanged(object sender, EventArgs e)
        {
            ThemedCheckBox ch = sender as ThemedCheckBox;
            Panel p = ch.Parent as Panel;
            XPLinkLabel lbl = p.Controls[1] as XPLinkLabel;
            lbl.Enabled = ch.Checked;
            string filename = lbl.Tag as string;
            // Unchecking keeps any FoldersOwners already chosen; they apply again if the box is
            // checked again.
            this.uploadQueue[filename].CustomFolders = ch.Checked;
        }

        /// <summary>
        /// Starts from the file's own folders, or the defaults when none are set; cancelling the
        /// dialog stores the starting list back unchanged.
        /// </summary>
        private void FolderOwnerLink_OnClick(object sender, EventArgs e)
        {
            XPLinkLabel lbl = sender as XPLinkLabel;
            string filename = lbl.Tag as string;
            List<IEntityInfo> customFolders = this.uploadQueue[filename].FoldersOwners;
            if (customFolders == null)
            {
                customFolders = this.foldersOwners;
            }
            using (DialogSelectTreeNodes dlg = new DialogSelectTreeNodes())
            {
                dlg.SetSelectedEntities(customFolders);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    customFolders = dlg.GetSelectedEntities();
                    this.UpdateFolderOwners();
                }
            }
            // Stored even on cancel, so a file without its own list gets a reference to the
            // current default list at that point.
            this.uploadQueue[filename].FoldersOwners = customFolders;
        }

        private void mniRemoveSelected_Click(object sender, EventArgs e)
        {
            this.RemoveFiles(false);
        }

        private void mniRemoveFinished_Click(object sender, EventArgs e)
        {
            this.RemoveFiles(true);
        }

        /// <summary>
        /// With finished true, removes every row not Waiting or Running; otherwise removes the
        /// selected rows. Completed rows are collected first because removing while iterating Items
        /// would break the enumeration.
        /// </summary>
        private void RemoveFiles(bool finished)
        {
            this.lvFiles.BeginUpdate();
            try
            {
                if (finished)
                {
                    List<ListViewItem> completed = new List<ListViewItem>();
                    foreach (ListViewItem si in this.lvFiles.Items)
                    {
                        UploadFileState state = this.uploadQueue[si.Text].State;
                        if (state != UploadFileState.Waiting && state != UploadFileState.Running)
                        {
                            completed.Add(si);
                        }
                    }
                    foreach (ListViewItem si2 in completed)
                    {
                        this.lvFiles.Items.Remove(si2);
                        // The ContainsKey guard keeps removal from throwing if a row has no entry.
                        if (this.uploadQueue.ContainsKey(si2.Text))
                        {
                            this.uploadQueue.Remove(si2.Text);
                        }
                    }
                }
                else
                {
                    foreach (ListViewItem si3 in this.lvFiles.SelectedItems)
                    {
                        this.lvFiles.Items.Remove(si3);
                        if (this.uploadQueue.ContainsKey(si3.Text))
                        {
                            this.uploadQueue.Remove(si3.Text);
                        }
                    }
                }
                // Refreshes counts and the normalize button, since removing rows can remove the
                // last wrong name.
                this.UpdateUploadsStatus();
            }
            finally
            {
                this.lvFiles.EndUpdate();
            }
        }

        private void lvFiles_Click(object sender, EventArgs e)
        {
            // A click re-evaluates the links button as well as a selection change does, covering
            // clicks that leave the selection as it was.
            this.ListSelectionChanged();
        }

        private void linkSave_Click(object sender, EventArgs e)
        {
            // When the box is empty, nothing is saved and no dialog is shown.
            if (this.edResult.Text == string.Empty)
            {
                return;
            }
            if (this.sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Write errors are shown to the user rather than propagated.
                    File.WriteAllText(this.sfd.FileName, this.edResult.Text);
                }
                catch (Exception ex)
                {
                    UIContext.ShowErrorMessage("Save upload results", string.Format("Error while saving upload results to file {0}", this.sfd.FileName), ex);
                }
            }
        }

        private void linkClear_Click(object sender, EventArgs e)
        {
            if (this.edResult.Text == string.Empty)
            {
                return;
            }
            if (UIContext.ShowQuestion("Clear upload results", "Do you really want to clear upload results?"))
            {
                // Clears both the log file and the box, so Initialize will not reload these
                // results later.
                FileUploadLog.ClearLog();
                this.edResult.Clear();
            }
        }

        private void linkCopyToClbrd_Click(object sender, EventArgs e)
        {
            // Returns early because Clipboard.SetText throws on an empty string.
            if (this.edResult.Text == string.Empty)
            {
                return;
            }
            Clipboard.SetText(this.edResult.Text);
        }

        private void btnNormalizeFileNames_Click(object sender, EventArgs e)
        {
            this.FixAllFileNames();
        }

        /// <summary>
        /// Grows or shrinks the File name column by the change in list width so the other columns
        /// keep their widths.
        /// </summary>
        private void lvFiles_SizeChanged(object sender, EventArgs e)
        {
            int delta = this.lvFiles.Width - this.lvFiles.Columns[IDX_FILENAME].Width;
            // Both branches set the width to list width minus filenameSizeDelta. Example: with
            // delta 562, widening the list from 682 to 782 while the column is 120 gives delta
            // 662, so the column grows by 100 to 220.
            if (delta > this.filenameSizeDelta)
            {
                this.lvFiles.Columns[IDX_FILENAME].Width = this.lvFiles.Columns[IDX_FILENAME].Width + (delta - this.filenameSizeDelta);
            }
            else if (delta < this.filenameSizeDelta)
            {
                this.lvFiles.Columns[IDX_FILENAME].Width = this.lvFiles.Columns[IDX_FILENAME].Width - (this.filenameSizeDelta - delta);
            }
        }

        private void lvFiles_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and they are shown as a copy; UpdateControls turns
            // AllowDrop off during a run.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void lvFiles_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            // Each dropped path gets the same handling as in btnAdd_Click, including the single
            // message for rejected sizes.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            StringBuilder sb = new StringBuilder();
            foreach (string file in files)
            {
                string fsize;
                bool valid = this.AddFileToList(file, out fsize);
                if (!valid)
                {
                    sb.AppendFormat("size: {0} , {1}\n\r", fsize, file);
                }
            }
            if (sb.Length > 0)
            {
                MessageBox.Show("Cannot upload file(s) greater than 100MB (or equal to size 0) \n\rFiles: \n\r" + sb, "Upload file", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void lvFiles_SelectedItemsChanged(object sender, EventArgs e)
        {
            ListSelectionChanged();
        }

        private void chAppendLogs_CheckedChanged(object sender, EventArgs e)
        {
            // Saved right away, so the choice survives a restart and is read by Initialize.
            Config.Instance.UploadsAppendLogs = chAppendLogs.Checked;
            Config.Instance.SaveToFile();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the timer, the context menus and the tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-tab control inside base.PanelBase: the Manage tab holds the file list and
        /// settings, and the Results tab holds the log box and its links; it also builds the three
        /// context menus. The column order set here defines the IDX_ constants.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlFilesUpload));
            tabControl1 = new TabControl();
            tabUploadManager = new TabPage();
            lvFiles = new RS.Admin.Controls.ListViewEx();
            columnFile = new ColumnHeader();
            columnSize = new ColumnHeader();
            columnState = new ColumnHeader();
            columnProgress = new ColumnHeader();
            columnFolders = new ColumnHeader();
            columnFilename = new ColumnHeader();
            btnNormalizeFileNames = new Button();
            label6 = new Label();
            label4 = new Label();
            label3 = new Label();
            panelDefaultFolders = new Panel();
            lbFoldersCount = new Label();
            label2 = new Label();
            lbxFolders = new ListBox();
            label1 = new Label();
            btnFoldersDialog = new Button();
            label5 = new Label();
            lbFolders = new Label();
            btnUpload = new Button();
            cmbUploadPaths = new ComboBox();
            btnShowDownloadLinks = new Button();
            cmbSendBufferSize = new ComboBox();
            btnRemoveFiles = new Button();
            btnAddFiles = new Button();
            tabUploadResults = new TabPage();
            edResult = new TextBox();
            panel1 = new Panel();
            this.chAppendLogs = new CheckBox();
            this.linkCopyToClbrd = new XPLinkLabel();
            this.linkSave = new XPLinkLabel();
            this.linkClear = new XPLinkLabel();
            this.label7 = new Label();
            this.opf = new OpenFileDialog();
            this.shutdownTimer = new Timer(this.components);
            this.mniShutdownPC = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.mniStopUpload = new ToolStripMenuItem();
            this.mniStartUpload = new ToolStripMenuItem();
            this.mnuDetails = new ContextMenuStrip(this.components);
            this.showDownloadLinksToolStripMenuItem = new ToolStripMenuItem();
            this.showKillLinksToolStripMenuItem = new ToolStripMenuItem();
            this.showBothLinksToolStripMenuItem = new ToolStripMenuItem();
            this.mniRemoveFinished = new ToolStripMenuItem();
            this.mnuRemove = new ContextMenuStrip(this.components);
            this.mniRemoveSelected = new ToolStripMenuItem();
            this.mnuUpload = new ContextMenuStrip(this.components);
            this.mniStopUploadDelay = new ToolStripMenuItem();
            this.sfd = new SaveFileDialog();
            this.toolTip1 = new ToolTip(this.components);
            base.PanelBase.SuspendLayout();
            tabControl1.SuspendLayout();
            tabUploadManager.SuspendLayout();
            panelDefaultFolders.SuspendLayout();
            tabUploadResults.SuspendLayout();
            panel1.SuspendLayout();
            mnuDetails.SuspendLayout();
            mnuRemove.SuspendLayout();
            mnuUpload.SuspendLayout();
            base.SuspendLayout();
            // 
            // PanelBase
            // 
            base.PanelBase.Controls.Add(tabControl1);
            base.PanelBase.Size = new System.Drawing.Size(707, 326);
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabUploadManager);
            tabControl1.Controls.Add(tabUploadResults);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Multiline = true;
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(707, 326);
            tabControl1.TabIndex = 0;
            // 
            // tabUploadManager
            // 
            tabUploadManager.Controls.Add(lvFiles);
            tabUploadManager.Controls.Add(btnNormalizeFileNames);
            tabUploadManager.Controls.Add(label6);
            tabUploadManager.Controls.Add(label4);
            tabUploadManager.Controls.Add(label3);
            tabUploadManager.Controls.Add(panelDefaultFolders);
            tabUploadManager.Controls.Add(btnUpload);
            tabUploadManager.Controls.Add(cmbUploadPaths);
            tabUploadManager.Controls.Add(btnShowDownloadLinks);
            tabUploadManager.Controls.Add(cmbSendBufferSize);
            tabUploadManager.Controls.Add(btnRemoveFiles);
            tabUploadManager.Controls.Add(btnAddFiles);
            tabUploadManager.Location = new System.Drawing.Point(4, 22);
            tabUploadManager.Name = "tabUploadManager";
            tabUploadManager.Padding = new Padding(3);
            tabUploadManager.Size = new System.Drawing.Size(699, 300);
            tabUploadManager.TabIndex = 0;
            tabUploadManager.Text = "Manage";
            tabUploadManager.UseVisualStyleBackColor = true;
            // 
            // lvFiles
            // 
            lvFiles.AllowDrop = true;
            lvFiles.AllowRowReorder = true;
            lvFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvFiles.BorderStyle = BorderStyle.FixedSingle;
            lvFiles.Columns.AddRange(new ColumnHeader[] { columnFile, columnSize, columnState, columnProgress, columnFolders, columnFilename });
            lvFiles.FullRowSelect = true;
            lvFiles.HideSelection = false;
            lvFiles.Location = new System.Drawing.Point(10, 91);
            lvFiles.Name = "lvFiles";
            lvFiles.ShowGroups = false;
            lvFiles.ShowItemToolTips = true;
            lvFiles.Size = new System.Drawing.Size(682, 174);
            lvFiles.TabIndex = 49;
            lvFiles.UseCompatibleStateImageBehavior = false;
            lvFiles.View = View.Details;
            lvFiles.SelectedIndexChanged += new EventHandler(this.lvFiles_SelectedItemsChanged);
            lvFiles.SizeChanged += new EventHandler(this.lvFiles_SizeChanged);
            lvFiles.DragDrop += new DragEventHandler(this.lvFiles_DragDrop);
            lvFiles.DragOver += new DragEventHandler(this.lvFiles_DragOver);
            lvFiles.Click += new EventHandler(this.lvFiles_Click);
            // 
            // columnFile
            // 
            columnFile.Text = "File";
            columnFile.Width = 220;
            // 
            // columnSize
            // 
            columnSize.Text = "Size";
            columnSize.Width = 70;
            // 
            // columnState
            // 
            columnState.Text = "State";
            columnState.Width = 70;
            // 
            // columnProgress
            // 
            columnProgress.Text = "Progress";
            columnProgress.Width = 100;
            // 
            // columnFolders
            // 
            columnFolders.Text = "Folders";
            columnFolders.Width = 80;
            // 
            // columnFilename
            // 
            columnFilename.Text = "File name";
            columnFilename.Width = 120;
            // 
            // btnNormalizeFileNames
            // 
            btnNormalizeFileNames.Enabled = false;
            btnNormalizeFileNames.Location = new System.Drawing.Point(576, 62);
            btnNormalizeFileNames.Name = "btnNormalizeFileNames";
            btnNormalizeFileNames.Size = new System.Drawing.Size(112, 23);
            btnNormalizeFileNames.TabIndex = 48;
            btnNormalizeFileNames.Text = "Normalize file names";
            btnNormalizeFileNames.UseVisualStyleBackColor = true;
            btnNormalizeFileNames.Click += new EventHandler(this.btnNormalizeFileNames_Click);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label6.Location = new System.Drawing.Point(7, 71);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(74, 13);
            label6.TabIndex = 47;
            label6.Text = "Upload files";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = SystemColors.ControlText;
            label4.Location = new System.Drawing.Point(5, 37);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(86, 13);
            label4.TabIndex = 46;
            label4.Text = "Send buffer size:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 11);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(85, 13);
            label3.TabIndex = 45;
            label3.Text = "Upload network:";
            // 
            // panelDefaultFolders
            // 
            panelDefaultFolders.Controls.Add(lbFoldersCount);
            panelDefaultFolders.Controls.Add(label2);
            panelDefaultFolders.Controls.Add(lbxFolders);
            panelDefaultFolders.Controls.Add(label1);
            panelDefaultFolders.Controls.Add(btnFoldersDialog);
            panelDefaultFolders.Controls.Add(label5);
            panelDefaultFolders.Controls.Add(lbFolders);
            panelDefaultFolders.Location = new System.Drawing.Point(281, 8);
            panelDefaultFolders.Name = "panelDefaultFolders";
            panelDefaultFolders.Size = new System.Drawing.Size(289, 76);
            panelDefaultFolders.TabIndex = 2;
            // 
            // lbFoldersCount
            // 
            lbFoldersCount.AutoSize = true;
            lbFoldersCount.Location = new System.Drawing.Point(209, 43);
            lbFoldersCount.Name = "lbFoldersCount";
            lbFoldersCount.Size = new System.Drawing.Size(13, 13);
            lbFoldersCount.TabIndex = 24;
            lbFoldersCount.Text = "0";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(209, 26);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(38, 13);
            label2.TabIndex = 23;
            label2.Text = "Count:";
            // 
            // lbxFolders
            // 
            lbxFolders.FormattingEnabled = true;
            lbxFolders.Location = new System.Drawing.Point(6, 26);
            lbxFolders.Name = "lbxFolders";
            lbxFolders.ScrollAlwaysVisible = true;
            lbxFolders.Size = new System.Drawing.Size(197, 30);
            lbxFolders.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.World, ((byte)(238)));
            label1.ForeColor = System.Drawing.Color.Maroon;
            label1.Location = new System.Drawing.Point(3, 59);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(242, 12);
            label1.TabIndex = 21;
            label1.Text = "You can configure custom folders on specific file to upload!";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnFoldersDialog
            // 
            btnFoldersDialog.Location = new System.Drawing.Point(209, 0);
            btnFoldersDialog.Name = "btnFoldersDialog";
            btnFoldersDialog.Size = new System.Drawing.Size(75, 23);
            btnFoldersDialog.TabIndex = 0;
            btnFoldersDialog.Text = "Edit list...";
            btnFoldersDialog.UseVisualStyleBackColor = true;
            btnFoldersDialog.Click += new EventHandler(this.linkFoldersDialog_Click);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(3, 4);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(200, 13);
            label5.TabIndex = 17;
            label5.Text = "Copy uploaded files to these (sub)folders:";
            // 
            // lbFolders
            // 
            lbFolders.AutoSize = true;
            lbFolders.Location = new System.Drawing.Point(130, 4);
            lbFolders.Name = "lbFolders";
            lbFolders.Size = new System.Drawing.Size(13, 13);
            lbFolders.TabIndex = 18;
            lbFolders.Text = "0";
            // 
            // btnUpload
            // 
            btnUpload.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            btnUpload.Image = ((Image)(resources.GetObject("btnUpload.Image")));
            btnUpload.ImageAlign = ContentAlignment.MiddleLeft;
            btnUpload.Location = new System.Drawing.Point(172, 271);
            btnUpload.Name = "btnUpload";
            btnUpload.Size = new System.Drawing.Size(86, 23);
            btnUpload.TabIndex = 6;
            btnUpload.Text = "&Upload...";
            btnUpload.TextAlign = ContentAlignment.MiddleRight;
            btnUpload.UseVisualStyleBackColor = true;
            btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // 
            // cmbUploadPaths
            // 
            cmbUploadPaths.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbUploadPaths.FormattingEnabled = true;
            cmbUploadPaths.Location = new System.Drawing.Point(96, 7);
            cmbUploadPaths.Name = "cmbUploadPaths";
            cmbUploadPaths.Size = new System.Drawing.Size(179, 21);
            cmbUploadPaths.TabIndex = 0;
            // 
            // btnShowDownloadLinks
            // 
            btnShowDownloadLinks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnShowDownloadLinks.Enabled = false;
            btnShowDownloadLinks.Location = new System.Drawing.Point(281, 271);
            btnShowDownloadLinks.Name = "btnShowDownloadLinks";
            btnShowDownloadLinks.Size = new System.Drawing.Size(123, 23);
            btnShowDownloadLinks.TabIndex = 5;
            btnShowDownloadLinks.Text = "Show download links";
            btnShowDownloadLinks.UseVisualStyleBackColor = true;
            btnShowDownloadLinks.Click += new EventHandler(this.btnDetails_Click);
            // 
            // cmbSendBufferSize
            // 
            cmbSendBufferSize.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSendBufferSize.FormattingEnabled = true;
            cmbSendBufferSize.Items.AddRange(new object[] { "8192 Bytes (Dial-Up)", "32768 Bytes (Normal)", "512000 Bytes (Broadband)", "1024000 Bytes (Leased)" });
            cmbSendBufferSize.Location = new System.Drawing.Point(97, 33);
            cmbSendBufferSize.Name = "cmbSendBufferSize";
            cmbSendBufferSize.Size = new System.Drawing.Size(178, 21);
            cmbSendBufferSize.TabIndex = 1;
            // 
            // btnRemoveFiles
            // 
            btnRemoveFiles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnRemoveFiles.Location = new System.Drawing.Point(89, 271);
            btnRemoveFiles.Name = "btnRemoveFiles";
            btnRemoveFiles.Size = new System.Drawing.Size(77, 23);
            btnRemoveFiles.TabIndex = 4;
            btnRemoveFiles.Text = "&Remove...";
            btnRemoveFiles.UseVisualStyleBackColor = true;
            btnRemoveFiles.Click += new EventHandler(this.btnRemoveFiles_Click);
            // 
            // btnAddFiles
            // 
            btnAddFiles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAddFiles.Location = new System.Drawing.Point(6, 271);
            btnAddFiles.Name = "btnAddFiles";
            btnAddFiles.Size = new System.Drawing.Size(77, 23);
            btnAddFiles.TabIndex = 3;
            btnAddFiles.Text = "&Add";
            btnAddFiles.UseVisualStyleBackColor = true;
            btnAddFiles.Click += new EventHandler(this.btnAdd_Click);
            // 
            // tabUploadResults
            // 
            tabUploadResults.Controls.Add(edResult);
            tabUploadResults.Controls.Add(panel1);
            tabUploadResults.Location = new System.Drawing.Point(4, 22);
            tabUploadResults.Name = "tabUploadResults";
            tabUploadResults.Padding = new Padding(3);
            tabUploadResults.Size = new System.Drawing.Size(461, 361);
            tabUploadResults.TabIndex = 1;
            tabUploadResults.Text = "Results";
            tabUploadResults.UseVisualStyleBackColor = true;
            // 
            // edResult
            // 
            edResult.Dock = DockStyle.Fill;
            edResult.HideSelection = false;
            edResult.Location = new System.Drawing.Point(3, 24);
            edResult.Multiline = true;
            edResult.Name = "edResult";
            edResult.ReadOnly = true;
            edResult.ScrollBars = ScrollBars.Vertical;
            edResult.Size = new System.Drawing.Size(455, 334);
            edResult.TabIndex = 53;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.chAppendLogs);
            panel1.Controls.Add(this.linkCopyToClbrd);
            panel1.Controls.Add(this.linkSave);
            panel1.Controls.Add(this.linkClear);
            panel1.Controls.Add(label7);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(455, 21);
            panel1.TabIndex = 52;
            // 
            // chAppendLogs
            // 
            this.chAppendLogs.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.chAppendLogs.AutoSize = true;
            this.chAppendLogs.Checked = true;
            this.chAppendLogs.CheckState = CheckState.Checked;
            this.chAppendLogs.Location = new System.Drawing.Point(170, 2);
            this.chAppendLogs.Name = "chAppendLogs";
            this.chAppendLogs.Size = new System.Drawing.Size(85, 17);
            this.chAppendLogs.TabIndex = 56;
            this.chAppendLogs.Text = "Append logs";
            this.chAppendLogs.UseVisualStyleBackColor = true;
            this.chAppendLogs.CheckedChanged += new System.EventHandler(this.chAppendLogs_CheckedChanged);
            // 
            // linkCopyToClbrd
            // 
            this.linkCopyToClbrd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkCopyToClbrd.ColorHover = SystemColors.HotTrack;
            this.linkCopyToClbrd.ColorNormal = SystemColors.ControlText;
            this.linkCopyToClbrd.ForeColor = SystemColors.ControlText;
            this.linkCopyToClbrd.Location = new System.Drawing.Point(261, 3);
            this.linkCopyToClbrd.Name = "linkClear";
            this.linkCopyToClbrd.Size = new System.Drawing.Size(107, 13);
            this.linkCopyToClbrd.TabIndex = 55;
            this.linkCopyToClbrd.Text = "Copy all to clipboard";
            this.linkCopyToClbrd.Click += new System.EventHandler(this.linkCopyToClbrd_Click);
            // 
            // linkSave
            // 
            this.linkSave.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkSave.AutoSize = true;
            this.linkSave.ColorHover = SystemColors.HotTrack;
            this.linkSave.ColorNormal = SystemColors.ControlText;
            this.linkSave.ForeColor = SystemColors.ControlText;
            this.linkSave.Location = new System.Drawing.Point(374, 3);
            this.linkSave.Name = "linkClear";
            this.linkSave.Size = new System.Drawing.Size(41, 13);
            this.linkSave.TabIndex = 54;
            this.linkSave.Text = "Save...";
            this.linkSave.Click += new System.EventHandler(this.linkSave_Click);
            // 
            // linkClear
            // 
            this.linkClear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.linkClear.AutoSize = true;
            this.linkClear.ColorHover = SystemColors.HotTrack;
            this.linkClear.ColorNormal = SystemColors.ControlText;
            this.linkClear.ForeColor = SystemColors.ControlText;
            this.linkClear.Location = new System.Drawing.Point(421, 3);
            this.linkClear.Name = "linkClear";
            this.linkClear.Size = new System.Drawing.Size(31, 13);
            this.linkClear.TabIndex = 53;
            this.linkClear.Text = "Clear";
            this.linkClear.Click += new System.EventHandler(this.linkClear_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label7.Location = new System.Drawing.Point(2, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(141, 13);
            this.label7.TabIndex = 52;
            this.label7.Text = "Result of uploaded files";
            // 
            // opf
            // 
            this.opf.Filter = "Archive files (*.zip,*.rar)|*.zip;*.rar|Movies (*.avi, *.mpg, *.wmv)|*.avi;*.mpg;*.wmv|Pictures (*.jpg, *.jpeg, *.png, *.gif)|*.jpg;*.jpeg;*.png;*.gif|All files (*.*)|*.*";
            this.opf.Multiselect = true;
            this.opf.SupportMultiDottedExtensions = true;
            this.opf.Title = "Add file to upload list...";
            // 
            // shutdownTimer
            // 
            this.shutdownTimer.Interval = 500;
            this.shutdownTimer.Tick += new EventHandler(this.shutdownTimer_Tick);
            // 
            // mniShutdownPC
            // 
            this.mniShutdownPC.CheckOnClick = true;
            this.mniShutdownPC.Name = "mniShutdownPC";
            this.mniShutdownPC.Size = new System.Drawing.Size(209, 22);
            this.mniShutdownPC.Text = "Shutdown pc after upload";
            this.mniShutdownPC.Click += new System.EventHandler(this.mniShutdownPC_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(206, 6);
            // 
            // mniStopUpload
            // 
            this.mniStopUpload.Name = "mniStopUpload";
            this.mniStopUpload.Size = new System.Drawing.Size(209, 22);
            this.mniStopUpload.Text = "S&top";
            this.mniStopUpload.Click += new System.EventHandler(this.mniStopUpload_Click);
            // 
            // mniStartUpload
            // 
            this.mniStartUpload.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Bold);
            this.mniStartUpload.Name = "mniStartUpload";
            this.mniStartUpload.Size = new System.Drawing.Size(209, 22);
            this.mniStartUpload.Text = "&Start";
            this.mniStartUpload.Click += new System.EventHandler(this.mniStartUpload_Click);
            // 
            // mnuDetails
            // 
            this.mnuDetails.Items.AddRange(new ToolStripItem[] {
            this.showDownloadLinksToolStripMenuItem,
            this.showKillLinksToolStripMenuItem,
            this.showBothLinksToolStripMenuItem});
            this.mnuDetails.Name = "mnuDetails";
            this.mnuDetails.Size = new System.Drawing.Size(184, 70);
            // 
            // showDownloadLinksToolStripMenuItem
            // 
            this.showDownloadLinksToolStripMenuItem.Name = "showDownloadLinksToolStripMenuItem";
            this.showDownloadLinksToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.showDownloadLinksToolStripMenuItem.Text = "Show download links";
            // 
            // showKillLinksToolStripMenuItem
            // 
            this.showKillLinksToolStripMenuItem.Name = "showKillLinksToolStripMenuItem";
            this.showKillLinksToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.showKillLinksToolStripMenuItem.Text = "Show kill links";
            // 
            // showBothLinksToolStripMenuItem
            // 
            this.showBothLinksToolStripMenuItem.Name = "showBothLinksToolStripMenuItem";
            this.showBothLinksToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.showBothLinksToolStripMenuItem.Text = "Show both links";
            // 
            // mniRemoveFinished
            // 
            this.mniRemoveFinished.Name = "mniRemoveFinished";
            this.mniRemoveFinished.Size = new System.Drawing.Size(167, 22);
            this.mniRemoveFinished.Text = "Remove &finished";
            this.mniRemoveFinished.Click += new System.EventHandler(this.mniRemoveFinished_Click);
            // 
            // mnuRemove
            // 
            this.mnuRemove.Items.AddRange(new ToolStripItem[] {
            this.mniRemoveSelected,
            this.mniRemoveFinished});
            this.mnuRemove.Name = "mnuRemove";
            this.mnuRemove.Size = new System.Drawing.Size(168, 48);
            // 
            // mniRemoveSelected
            // 
            this.mniRemoveSelected.Name = "mniRemoveSelected";
            this.mniRemoveSelected.Size = new System.Drawing.Size(167, 22);
            this.mniRemoveSelected.Text = "Remove &selected";
            this.mniRemoveSelected.Click += new System.EventHandler(this.mniRemoveSelected_Click);
            // 
            // mnuUpload
            // 
            this.mnuUpload.Items.AddRange(new ToolStripItem[] {
            this.mniStartUpload,
            this.mniStopUpload,
            this.mniStopUploadDelay,
            this.toolStripMenuItem1,
            this.mniShutdownPC});
            this.mnuUpload.Name = "mnuUpload";
            this.mnuUpload.Size = new System.Drawing.Size(210, 98);
            this.mnuUpload.Opening += new System.ComponentModel.CancelEventHandler(this.mnuUpload_Opening);
            // 
            // mniStopUploadDelay
            // 
            this.mniStopUploadDelay.CheckOnClick = true;
            this.mniStopUploadDelay.Name = "mniStopUploadDelay";
            this.mniStopUploadDelay.Size = new System.Drawing.Size(209, 22);
            this.mniStopUploadDelay.Text = "Stop after current finish";
            this.mniStopUploadDelay.Click += new System.EventHandler(this.mniStopUploadDelay_Click);
            // 
            // sfd
            // 
            this.sfd.Filter = "Text file (*.txt)|*.txt";
            this.sfd.SupportMultiDottedExtensions = true;
            this.sfd.Title = "Save upload results to file...";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 200;
            this.toolTip1.ToolTipIcon = ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Rapidshare Admin";
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // ControlFilesUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ControlFilesUpload";
            this.Size = new System.Drawing.Size(707, 326);
            this.Controls.SetChildIndex(base.PanelBase, 0);
            base.PanelBase.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabUploadManager.ResumeLayout(false);
            tabUploadManager.PerformLayout();
            panelDefaultFolders.ResumeLayout(false);
            panelDefaultFolders.PerformLayout();
            tabUploadResults.ResumeLayout(false);
            tabUploadResults.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            mnuDetails.ResumeLayout(false);
            mnuRemove.ResumeLayout(false);
            mnuUpload.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
