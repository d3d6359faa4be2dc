/*
 * Lists the account's files that have gone unused for at least a chosen number of days, lets the
 * user sort and search them, and touches the selected ones. RefilterList walks every file of the
 * root folder, measures idle days from the last download or else the upload time, and stores the
 * rows in filesInList. RebindList rebuilds the list view from that list; sorting and touching also
 * edit filesInList and then rebind. The internalRefresh flag makes RefilterList return at once, so
 * setup and reload code can hold back refiltering until it finishes. Initialize sets the day range
 * from the profile and the starting sort order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RS.Admin.Code;
using System.Drawing;

namespace RS.Admin.Controls
{
    public partial class ControlSearch : ControlBase
    {
        public ControlSearch()
        {
            InitializeComponent();
            // The width left over for the other columns is taken once here; the resize handler
            // keeps it fixed so only the file column grows or shrinks. It is attached only now,
            // since the list may already be laid out while InitializeComponent runs.
            filenameSizeDelta = lvFoundItems.Width - lvFoundItems.Columns[0].Width;
            lvFoundItems.SizeChanged += new System.EventHandler(this.lvFoundItems_SizeChanged);
        }

        internal void Initialize()
        {
            // Setting Maximum and Value raises ValueChanged; the flag turns the RefilterList it
            // calls into a no-op, and the finally clears the flag even if reading the profile
            // throws.
            internalRefresh = true;
            try
            {
                // A profile value of 0 falls back to the default; with 90 the range is 1 to 90 and
                // the value set below is 80.
                this.edLastDays.Maximum = RSLogic.Ctx.Profile.UnusedDeletedAfterDays == 0 ? Consts.DEFAULT_UNUSEDDELETEDAFTERDAYS : RSLogic.Ctx.Profile.UnusedDeletedAfterDays;
                // A maximum of 10 or less starts at the designer minimum of 1.
                this.edLastDays.Value = Math.Max(edLastDays.Minimum, edLastDays.Maximum - 10);
                // Marks the days column, where sortingByColumn starts, as descending, so the
                // longest-idle files come first and rows with no time (days of int.MinValue) come
                // last.
                lvFoundItems.Columns[2].Tag = SortOrder.Descending;
            }
            finally
            {
                internalRefresh = false;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Any RefilterList call made while the files reload returns at once; the finally
            // clears the flag and refilters exactly once, even if the reload throws.
            internalRefresh = true;
            try
            {
                lbRefreshList.Visible = false;
                UIContext.RefreshAllFiles();
            }
            finally
            {
                internalRefresh = false;
                RefilterList();
            }
        }

        /// <summary>
        /// Width of the list not covered by the file column, held constant by
        /// lvFoundItems_SizeChanged.
        /// </summary>
        int filenameSizeDelta;
        /// <summary>
        /// While true, RefilterList does nothing.
        /// </summary>
        bool internalRefresh;

        /// <summary>
        /// Rows for the current filter in display order; RebindList renders them.
        /// </summary>
        readonly List<FileItem> filesInList = new List<FileItem>();

        internal void RefilterList()
        {
            if (internalRefresh)
                return;
            DateTime now = DateTime.Now;
            filesInList.Clear();

            DateTime fileTime;
            bool isInFilter;
            int days;
            foreach (FileInfo file in RSLogic.Ctx.RootFolder.Files.Values)
            {
                fileTime = file.LastDownloadTime;
                if (file.LastDownloadTime == DateTime.MinValue) // use approximation if not downloaded
                    fileTime = file.UploadTime;
                if (fileTime != DateTime.MinValue)  //avoiding files from disconnected FS
                {
                    TimeSpan span = now - fileTime;
                    // span.Days drops partial days, so 29 days 23 hours counts as 29. With the box
                    // at 30, a file used 45 days ago gives false and is listed; one used 10 days
                    // ago gives true and is listed only when all files are shown.
                    isInFilter = span.Days < edLastDays.Value;
                    days = span.Days;
                }
                else
                {
                    // int.MinValue marks a file with no time at all: RebindList shows NA for it,
                    // and it sorts below every real day count.
                    days = int.MinValue;
                    isInFilter = false;
                }
                // Up to here isInFilter means used recently. After the flip it means idle for the
                // chosen days or more, which also comes out true for files with no time, since
                // they reach this test with false.
                if (!isInFilter || chAllFiles.Checked)
                {
                    isInFilter = !isInFilter;
                    filesInList.Add(new FileItem(isInFilter, days, file));
                }
            }
            UpdateFileCountStatus();
            filesInList.Sort(filesCompare);
            RebindList();
        }

        private void UpdateFileCountStatus()
        {
            lbFileCount.Text = String.Format(Resources.TEXT_FILTERED_FILECOUNT, filesInList.Count, lvFoundItems.SelectedIndices.Count);
        }

        private void RebindList()
        {
            lvFoundItems.BeginUpdate();
            try
            {
                // Items are recreated on every call, so selection and focus are lost; SortList
                // saves them by URL beforehand.
                lvFoundItems.Items.Clear();
                foreach(FileItem fileItem in filesInList)
                {
                    FileInfo file = fileItem.file;
                    bool isInFilter = fileItem.isInFilter;
                    int days = fileItem.days;
                    // The row text is the URL, which SortList uses to find rows again; Tag keeps
                    // the FileInfo for the touch, navigate and double-click handlers.
                    ListViewItem item = lvFoundItems.Items.Add(file.Url);
                    item.ImageIndex = 2;
                    item.Tag = file;
                    // Red marks idle rows only when recent rows are shown too; in the idle-only
                    // view every row is idle.
                    if (chAllFiles.Checked)
                    {
                        if (isInFilter)
                            item.ForeColor = Color.Red;
                    }
                    bool noUseInfo = days == int.MinValue;
                    // A never-downloaded file shows "* " and its upload time, as the label above
                    // the list explains.
                    string lastDate = file.LastDownloadTime == DateTime.MinValue ? "* "+file.UploadTime : file.LastDownloadTime.ToString();
                    item.SubItems.Add(noUseInfo ? Consts.NA : lastDate);
                    item.SubItems.Add(noUseInfo ? Consts.NA : days.ToString());
                }
            }
            finally
            {
                lvFoundItems.EndUpdate();
            }
            // Navigation and touching need at least one row; lvFoundItems_SelectedIndexChanged
            // further ties the touch button to the selection.
            bool noFilesInFilter = lvFoundItems.Items.Count == 0;
            edNavigateFile.ReadOnly = noFilesInFilter;
            btnNavigateFile.Enabled = !noFilesInFilter;
            btnTouchFiles.Enabled = !noFilesInFilter;
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            RefilterList();
        }

        private void chAllFiles_CheckedChanged(object sender, EventArgs e)
        {
            RefilterList();
        }

        private void edLastDays_ValueChanged(object sender, EventArgs e)
        {
            RefilterList();
        }

        /// <summary>
        /// Index of the column the list is sorted by; it starts on days, matching the Descending
        /// tag that Initialize sets.
        /// </summary>
        int sortingByColumn = 2;

        private void SortList(ColumnClickEventArgs e)
        {
            // Rebinding recreates the rows, so focus and selection are kept as URLs and looked up
            // again afterwards.
            string urlInFocus = lvFoundItems.FocusedItem != null ? (lvFoundItems.FocusedItem.Tag as FileInfo).Url : null;
            List<string> fileSelections = new List<string>();
            foreach (ListViewItem item in lvFoundItems.SelectedItems)
                fileSelections.Add((item.Tag as FileInfo).Url);

            ColumnHeader sortedColumn = lvFoundItems.Columns[e.Column];
            SortOrder sortOrder = (SortOrder)(sortedColumn.Tag ?? SortOrder.Ascending);
            // Clicking a new column starts it ascending and clears the old column's image;
            // clicking the same column again flips its order.
            if (e.Column != sortingByColumn)
            {
                lvFoundItems.Columns[sortingByColumn].ImageIndex = -1;
                sortOrder = SortOrder.Ascending;
                sortingByColumn = e.Column;
                sortedColumn = lvFoundItems.Columns[sortingByColumn];
            }
            else if(sortOrder == SortOrder.Ascending)
                sortOrder = SortOrder.Descending;
            else
                sortOrder = SortOrder.Ascending;

            sortedColumn.Tag = sortOrder;
            sortedColumn.ImageIndex = (int)sortOrder;
            filesInList.Sort(filesCompare);
            RebindList();
            foreach (string url in fileSelections)
            {
                // Lookup is by the whole text, so a URL that starts another URL finds only itself.
                ListViewItem item = lvFoundItems.FindItemWithText(url, false, 0, false);
                item.Selected = true;
            }
            if (!Util.IsNullOrEmpty(urlInFocus))
            {
                ListViewItem item = lvFoundItems.FindItemWithText(urlInFocus, false, 0, false);
                if (item != null)
                {
                    lvFoundItems.FocusedItem = item;
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
        }

        private int filesCompare(FileItem x, FileItem y)
        {
            int result = 0;
            if (sortingByColumn == 0)
            {
                // string.Compare with no options compares by the current culture.
                result = string.Compare(x.file.Url, y.file.Url);
            }
            else if (sortingByColumn == 1)
            {
                // Uses the same fallback as RefilterList, so a never-downloaded file sorts by its
                // upload time; files with neither time compare as DateTime.MinValue and come first
                // when ascending.
                DateTime xTime = x.file.LastDownloadTime == DateTime.MinValue ? x.file.UploadTime : x.file.LastDownloadTime;
                DateTime yTime = y.file.LastDownloadTime == DateTime.MinValue ? y.file.UploadTime : y.file.LastDownloadTime;
                result = DateTime.Compare(xTime, yTime);
            }
            else if (sortingByColumn == 2)
            {
                result = x.days.CompareTo(y.days);
            }
            // Descending negates the result. For example, days 45 and 80 compare as negative, the
            // sign flips to positive, and 80 comes first.
            SortOrder sortOrder = (SortOrder)(lvFoundItems.Columns[sortingByColumn].Tag ?? SortOrder.Ascending);
            if (sortOrder == SortOrder.Descending)
                result *= -1;
            return result;
        }

        private void btnTouchFiles_Click(object sender, EventArgs e)
        {
            if (lvFoundItems.SelectedItems.Count == 0)
                return;
            List<FileInfo> toDelete = new List<FileInfo>();
            foreach (ListViewItem item in lvFoundItems.SelectedItems)
            {
                FileInfo file = item.Tag as FileInfo;
                // Only files whose touch returned true leave the list; the rest stay listed.
                if (RSLogic.TouchFile(file))
                    toDelete.Add(file);
            }
            // Removal matches by FileInfo reference. The list is rebuilt without refiltering, so
            // the remaining rows keep their order.
            filesInList.RemoveAll(obj => toDelete.Contains(obj.file));
            RebindList();
        }

        private void btnNavigateFile_Click(object sender, EventArgs e)
        {
            if (lvFoundItems.Items.Count == 0)
                return;
            if (edNavigateFile.Text == string.Empty)
                return;
            // The search resumes after the focused item and wraps to the top, ending where it
            // started.
            int startIndex = 0;
            if (lvFoundItems.FocusedItem != null)
            {
                startIndex = lvFoundItems.Items.IndexOf(lvFoundItems.FocusedItem);
                startIndex++;
                if (startIndex >= lvFoundItems.Items.Count)
                    startIndex = 0;
            }
            ListViewItem foundItem = null;
            // With five rows and focus on row 1, the rows are checked as 2, 3, 4, 0, 1, so the
            // focused row is tried last and a single match stays where it is.
            for (int n = 0; n < lvFoundItems.Items.Count; n++)
            {
                int i = (startIndex + n) % lvFoundItems.Items.Count;
                FileInfo file = lvFoundItems.Items[i].Tag as FileInfo;
                // The text is matched against the file's Name, not the URL shown in the row.
                if (Util.StringContains(file.Name, edNavigateFile.Text, true))
                {
                    foundItem = lvFoundItems.Items[i];
                    break;
                }
            }
            if (foundItem != null)
            {
                // Clears the old selection so only the found row ends up selected.
                lvFoundItems.SelectedIndices.Clear();
                lvFoundItems.FocusedItem = foundItem;
                foundItem.Selected = true;
                foundItem.EnsureVisible();
            }
        }

        private void edNavigateFile_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search, so pressing it again steps to the next match.
            if (e.KeyCode == Keys.Return)
                btnNavigateFile_Click(null, EventArgs.Empty);
        }

        private void lvFoundItems_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortList(e);
        }

        #region Nested type: FileItem

        /// <summary>
        /// One row of the filtered list. isInFilter is true for a file idle for the chosen days or
        /// more, or with no time at all; days is int.MinValue when there is no time.
        /// </summary>
        class FileItem
        {
            internal bool isInFilter;
            internal int days;
            internal FileInfo file;

            internal FileItem(bool isInFilter, int days, FileInfo file)
            {
                this.isInFilter = isInFilter;
                this.file = file;
                this.days = days;
            }
        }

        #endregion
        private void lvFoundItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The touch button follows the selection, and the count label picks up the new
            // selection size.
            btnTouchFiles.Enabled = lvFoundItems.SelectedItems.Count > 0;
            UpdateFileCountStatus();
        }

        private void lvFoundItems_SizeChanged(object sender, EventArgs e)
        {
            // With the list at 719 and the file column at 455, the delta is 264; widening the list
            // to 819 gives 364, so the column grows by 100 to 555. A file column resized by hand
            // is pulled back to this rule on the next size change.
            int newDelta = (lvFoundItems.Width - lvFoundItems.Columns[0].Width);
            if (newDelta > filenameSizeDelta)
                lvFoundItems.Columns[0].Width += (newDelta - filenameSizeDelta);
            else if (newDelta < filenameSizeDelta)
                lvFoundItems.Columns[0].Width -= (filenameSizeDelta - newDelta);
        }

        private void lvFoundItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Acts only when exactly one row is selected: it finds the file in the main view and
            // switches to the first tab.
            if (lvFoundItems.SelectedItems.Count != 1)
                return;
            FileInfo file = lvFoundItems.SelectedItems[0].Tag as FileInfo;
            UIContext.mainUI.FindAndSelectEntityInfo(file, true, true);
            UIContext.mainUI.SelectTabPage(0);
        }
    }
}
