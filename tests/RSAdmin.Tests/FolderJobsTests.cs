/*
 * Checks RSLogic's jobs that create, change, link, unlink and delete folders, subfolders and
 * files, and the ControlTree, ControlMultiSelect, ControlFileInfo and ControlSearch views over
 * them. Each test compares the loaded RootFolder in RSLogic.Ctx with the objects held by
 * StandIn.Service. Each one makes a fresh account, fills the service and then loads the account
 * with StandIn.Load or StandIn.LogIn before any job runs, because the jobs take ids and owner
 * lists from the loaded RootFolder. Tests that build a MainForm clear UIContext.mainUI and dispose
 * the form in finally, so this cleanup runs even when an assertion fails. Private handlers and
 * fields are reached by name through StandIn.Call and StandIn.Field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CodersLab.Windows.Controls;
using RS.Admin;
using RS.Admin.Code;
using RS.Admin.Controls;
using RSService;
using Xunit;
using FileInfo = RS.Admin.Code.FileInfo;

namespace RSAdmin.Tests
{
    /// <summary>
    /// Folder, link and delete jobs of RSLogic and the selection, drag and search controls against
    /// the stand-in, and the owner-key and killcode rules they rest on.
    /// </summary>
    public class FolderJobsTests
    {
        /// <summary>
        /// Both properties are evaluated on every use, so Root is read afresh after each load and
        /// never holds an earlier RootFolder.
        /// </summary>
        private static Service Svc => StandIn.Service;
        private static RootFolder Root => RSLogic.Ctx.RootFolder;

        [Fact]
        public void CreatesUpdatesAndDeletesFoldersAndSubfolders()
        {
            Account account = StandIn.NewAccount(true);
            StandIn.Load(account);
            // FolderInfo takes name, nick, password and description, as the values checked on the
            // service below show. CreateNewFolder gives it the Id and AdminPassword that the
            // service holds.
            FolderInfo music = new FolderInfo("Music", "dj", "4711", "My music");
            Assert.True(RSLogic.CreateNewFolder(music));
            Folder state = Svc.FindFolder(music.Id);
            Assert.Equal(new[] { "dj", "4711", "My music", state.AdminPassword }, new[] { state.Nick, state.Password, state.Headline, music.AdminPassword });
            music.Description = "Songs";
            // UpdateFolder sends the changed description, and the service stores it as the
            // folder's Headline.
            Assert.True(RSLogic.UpdateFolder(music));
            Assert.Equal("Songs", state.Headline);

            // The account is loaded again so that the new folder is in Root.Folders before a
            // subfolder is created under it.
            StandIn.Load(account);
            FolderInfo folder = Root.Folders[music.Id];
            // SubFolderInfo takes name, description and password. After CreateSubFolder, its Id
            // matches the service's subfolder.
            SubFolderInfo live = new SubFolderInfo("Live", "on stage", "1234");
            Assert.True(RSLogic.CreateSubFolder(folder, live));
            SubFolder liveState = state.FindSub("Live");
            Assert.Equal(new object[] { live.Id, "on stage", "1234" }, new object[] { liveState.Id, liveState.Description, liveState.Password });
            // SimpleCreateSubFolder also accepts an empty password. Only the description is
            // checked here.
            Assert.True(RSLogic.SimpleCreateSubFolder(folder, new SubFolderInfo("Demos", "rough", "")));
            Assert.Equal("rough", state.FindSub("Demos").Description);

            HostedFile song = StandIn.NewFile(account, "song.mp3");
            Svc.AddLink(state, liveState, song);
            // The link is added directly on the service, so the profile is reloaded and the
            // subfolder is read from Root again before it is renamed. UpdateSubFolder must keep
            // the subfolder's file list, which is shown by live.Files still holding the song's
            // URL.
            RSLogic.LoadProfile(false);
            live = Root.Folders[music.Id].Subfolders[liveState.Id];
            live.Name = "Concerts";
            live.Description = "big stage";
            Assert.True(RSLogic.UpdateSubFolder(folder, live));
            Assert.Equal(new[] { "Concerts", "big stage" }, new[] { liveState.Name, liveState.Description });
            Assert.Equal(new[] { song.Url }, live.Files);
            // The password is changed by its own job, UpdateSubfolderPassword, and not by
            // UpdateSubFolder.
            live.Password = "99";
            Assert.True(RSLogic.UpdateSubfolderPassword(folder, live));
            Assert.Equal("99", liveState.Password);

            // Deleting the folder removes it both on the service and from Root.Folders.
            Assert.True(RSLogic.DeleteFolder(folder));
            Assert.Null(Svc.FindFolder(music.Id));
            Assert.False(Root.Folders.ContainsKey(music.Id));
        }

        [Fact]
        public void UpdatesFileDescriptionInFolderAndSubfolder()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile song = StandIn.NewFile(account, "song.mp3"), live = StandIn.NewFile(account, "live.mp3");
            Folder music = Svc.AddFolder(account, "Music");
            SubFolder concerts = Svc.AddSubFolder(music, "Concerts");
            FileLink songLink = Svc.AddLink(music, null, song, "old");
            FileLink liveLink = Svc.AddLink(music, concerts, live, "old");
            StandIn.Load(account);
            FolderInfo folder = Root.Folders[music.Id];

            // The description mixes &, =, + and %, and it must arrive unchanged. The folder
            // overload changes the top-level link and the subfolder overload changes the link
            // inside Concerts. Both also update the local FileInfo.Description.
            Assert.True(RSLogic.UpdateFileDescription(folder, Root.Files[song.Url], "a song & more = 1+1%"));
            Assert.True(RSLogic.UpdateFileDescription(folder.Subfolders[concerts.Id], Root.Files[live.Url], "a concert"));
            Assert.Equal(new[] { "a song & more = 1+1%", "a concert" }, new[] { songLink.Description, liveLink.Description });
            Assert.Equal(new[] { "a song & more = 1+1%", "a concert" }, new[] { Root.Files[song.Url].Description, Root.Files[live.Url].Description });
            // Changing a description must not change the owners of the file.
            Assert.Equal(new[] { music.Id }, Root.Files[song.Url].OwnerFolders);
        }

        [Fact]
        public void LinksFileIntoFolderAndSubfolderAndRefusesUnknownUrl()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile doc = StandIn.NewFile(account, "doc.pdf");
            Folder work = Svc.AddFolder(account, "Work");
            SubFolder drafts = Svc.AddSubFolder(work, "Drafts");
            StandIn.Load(account);
            FolderInfo folder = Root.Folders[work.Id];
            SubFolderInfo sub = folder.Subfolders[drafts.Id];
            FileInfo file = Root.Files[doc.Url];
            // The description is set only locally, and CreateFileLink carries it into the new link
            // on the service.
            file.Description = "draft & notes";

            // One call links the file into both targets in list order. OwnerFolders grows in that
            // same order, with the subfolder's FullPath first and then the folder's plain id.
            Assert.True(RSLogic.CreateFileLink(file, new List<IEntityInfo> { sub, folder }));
            Assert.Equal("draft & notes", work.Links.Single(l => l.File == doc).Description);
            Assert.Same(doc, drafts.Links.Single().File);
            Assert.Equal(new[] { sub.FullPath, work.Id }, file.OwnerFolders);

            // A file whose URL the service does not hold is refused. Neither the service's links
            // nor the folder's local Files list change.
            Assert.False(RSLogic.CreateFileLink(new FileInfo("none.zip", "", "http://rapidshare.com/files/1/none.zip"), folder));
            Assert.Single(work.Links);
            Assert.Equal(new[] { doc.Url }, folder.Files);
        }

        [Fact]
        public void RemovesFileLinkFromFolder()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile doc = StandIn.NewFile(account, "doc.pdf");
            Folder work = Svc.AddFolder(account, "Work");
            Svc.AddLink(work, null, doc);
            StandIn.Load(account);
            FileInfo file = Root.Files[doc.Url];

            // RemoveChildEntities removes the link but keeps the file on the account. With no
            // owner left, HaveFileOwner is false for its URL.
            Assert.True(RSLogic.RemoveChildEntities(Root.Folders[work.Id], file));
            Assert.Empty(work.Links);
            Assert.Contains(doc, account.Files);
            Assert.Empty(file.OwnerFolders);
            Assert.False(RSLogic.Ctx.HaveFileOwner(doc.Url));
        }

        [Fact]
        public void DeletesOwnFileByKillcodeAndUnlinksForeignFileEverywhere()
        {
            // foreign belongs to another account, so after the load its FileInfo has no killcode.
            // It can only be unlinked, not deleted.
            Account other = StandIn.NewAccount(true);
            HostedFile foreign = StandIn.NewFile(other, "foreign.zip");
            Account account = StandIn.NewAccount(true);
            HostedFile mine = StandIn.NewFile(account, "mine.zip");
            Folder shared = Svc.AddFolder(account, "Shared");
            SubFolder inner = Svc.AddSubFolder(shared, "Inner");
            Svc.AddLink(shared, null, mine);
            Svc.AddLink(shared, null, foreign);
            Svc.AddLink(shared, inner, foreign);
            StandIn.Load(account);
            FileInfo foreignInfo = Root.Files[foreign.Url];
            Assert.Null(foreignInfo.KillCode);

            // DeleteFiles handles both kinds in one list. mine is deleted on the service, and
            // foreign is unlinked from Shared and from Inner but stays on the other account. Both
            // then leave Root.Files and the folder's Files list.
            Assert.True(RSLogic.DeleteFiles(new List<FileInfo> { Root.Files[mine.Url], foreignInfo }));
            Assert.Null(Svc.FindFile(mine.Id));
            Assert.Empty(shared.Links.Concat(inner.Links));
            Assert.Contains(foreign, other.Files);
            Assert.Empty(foreignInfo.OwnerFolders);
            Assert.Empty(Root.Files);
            Assert.Empty(Root.Folders[shared.Id].Files);
        }

        [Fact]
        public void MultiSelectionCountsAndRemovesSubfoldersHoldingFiles()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile kept = StandIn.NewFile(account, "kept.zip");
            // orphan.zip is linked nowhere, so it shows at the root beside Box.
            StandIn.NewFile(account, "orphan.zip");
            Folder box = Svc.AddFolder(account, "Box");
            // kept is linked both into the subfolder Full and at Box's top level. The subfolder
            // Empty holds nothing.
            Svc.AddLink(box, Svc.AddSubFolder(box, "Full"), kept);
            Svc.AddSubFolder(box, "Empty");
            Svc.AddLink(box, null, kept);
            StandIn.LogIn(account);
            MainForm mainForm = new MainForm();
            try
            {
                ControlTree tree = StandIn.Field<ControlTree>(mainForm, "controlTree");
                tree.RefreshTree(false);
                ControlMultiSelect multi = new ControlMultiSelect();
                // select hands every child of a node to the multi-select control as one selection.
                // It returns the entities so the removal below can use them.
                Func<TreeNode, List<IEntityInfo>> select = parent =>
                {
                    List<IEntityInfo> entities = parent.Nodes.Cast<TreeNode>().Select(tree.GetEntityInfo).ToList();
                    multi.SetupSelection(mainForm, parent, entities);
                    return entities;
                };
                // counts reads the file and folder count labels as "files/folders".
                Func<string> counts = () => StandIn.Field<Label>(multi, "lbFileCount").Text + "/" + StandIn.Field<Label>(multi, "lbFolderCount").Text;
                GroupBox removeLinks = StandIn.Field<GroupBox>(multi, "gbRemoveLinks");

                // At the root the selection is Box and orphan.zip, which counts as 1 file and 1
                // folder, and the remove-links group stays hidden. Inside Box the selection is the
                // two subfolders and kept, which counts as 1/2, and the group shows.
                select(tree.RootNode);
                Assert.Equal("1/1", counts());
                Assert.False(removeLinks.Visible);
                List<IEntityInfo> inBox = select(tree.RootNode.Nodes[0]);
                Assert.Equal("1/2", counts());
                Assert.True(removeLinks.Visible);

                FolderInfo folder = Root.Folders[box.Id];
                // Both subfolders are removed, including Full with kept linked inside. Box is left
                // with no subfolders, while kept's own top-level link and its owner entry for Box
                // remain.
                Assert.True(RSLogic.RemoveChildEntities(folder, inBox.Where(e => e is SubFolderInfo).ToList()));
                Assert.Empty(box.SubFolders);
                Assert.Same(kept, box.Links.Single().File);
                Assert.Equal(new[] { box.Id }, Root.Files[kept.Url].OwnerFolders);
            }
            finally
            {
                UIContext.mainUI = null;
                mainForm.Dispose();
            }
        }

        [Fact]
        public void FilePanelShowsTheFileAndStepsThroughItsOwnerFolders()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile song = Svc.AddFile(account, "song.mp3", 3000, DateTime.Now.AddDays(-1));
            // The download count of 4 and the 3000-byte size are set so that the panel's fields
            // can be checked. The panel shows this size as "3 KB".
            song.DownloadCount = 4;
            Folder music = Svc.AddFolder(account, "Music");
            Folder work = Svc.AddFolder(account, "Work");
            Svc.AddLink(music, null, song);
            // song has two owners, Music at its top level and Drafts inside Work, so the panel can
            // step between two folders.
            Svc.AddLink(work, Svc.AddSubFolder(work, "Drafts"), song);
            StandIn.LogIn(account);
            MainForm mainForm = new MainForm();
            try
            {
                StandIn.Field<ControlTree>(mainForm, "controlTree").RefreshTree(false);
                ControlFileInfo panel = StandIn.Field<ControlFileInfo>(mainForm, "controlFileInfo");
                NumericUpDown owner = StandIn.Field<NumericUpDown>(panel, "udOwnerFolder");
                XPLinkLabel path = StandIn.Field<XPLinkLabel>(panel, "linkFolderPath");
                Func<string> shown = () => StandIn.Field<Label>(panel, "lbFoldersNav").Text + " " + path.Text;
                // The root's nodes are Music and then Work. Work's first child is Drafts, and
                // Drafts' first child is the song.
                TreeNode inDrafts = mainForm.RootNode.Nodes[1].Nodes[0].Nodes[0];

                mainForm.SelectNode(inDrafts);
                Assert.Equal(new[] { "song.mp3", song.Url, "3 KB", "4" }, new[] { "edName", "edUrl", "lbSize", "lbDownloadCount" }.Select(f => StandIn.Field<Control>(panel, f).Text));
                // Selecting the song under Drafts shows owner 2 of 2 with the path Work/Drafts.
                // Setting the up-down to 0 shows 1/2 and Music, so the control's value counts from
                // 0 while the label counts from 1.
                Assert.Equal("2/2 Work/Drafts", shown());
                owner.Value = 0;
                Assert.Equal("1/2 Music", shown());
                // Clicking the path focuses the song's node under the owner now shown, which is
                // Music.
                StandIn.Call(panel, "linkFolderPath_Click", path, EventArgs.Empty);
                Assert.Same(mainForm.RootNode.Nodes[0].Nodes[0], mainForm.GetFocusedNode());
            }
            finally
            {
                UIContext.mainUI = null;
                mainForm.Dispose();
            }
        }

        [Fact]
        public void DragIsRefusedOntoFilesOwnFolderAndRootForOrphans()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile a = StandIn.NewFile(account, "a.zip"), b = StandIn.NewFile(account, "b.zip");
            StandIn.NewFile(account, "c.zip");
            Svc.AddLink(Svc.AddFolder(account, "X"), null, a);
            Folder y = Svc.AddFolder(account, "Y");
            Svc.AddLink(y, Svc.AddSubFolder(y, "S"), b);
            StandIn.LogIn(account);
            ControlTree tree = new ControlTree();
            tree.RefreshTree(false);
            // The node order is X, Y and then the orphan c at the root. a sits under X, S under Y,
            // and b under S.
            TreeNode root = tree.RootNode, xNode = root.Nodes[0], yNode = root.Nodes[1], cNode = root.Nodes[2];
            TreeNode aNode = xNode.Nodes[0], sNode = yNode.Nodes[0], bNode = sNode.Nodes[0];
            var check = (TreeNode destination, params TreeNode[] files) =>
            {
                NodesCollection nodes = new NodesCollection();
                Array.ForEach(files, nodes.Add);
                return (bool)StandIn.Call(tree, "CheckDraggedNodes", nodes, destination);
            };

            // A drop is refused onto a file node (b), onto the file's own folder (a into X, b into
            // S), and onto the root while a dragged file (c) already sits there. Moving a and b to
            // the root is allowed. Dropping all three on Y is also allowed, because b is linked in
            // S and not in Y itself.
            Assert.False(check(bNode, aNode));
            Assert.False(check(xNode, aNode));
            Assert.False(check(sNode, bNode));
            Assert.False(check(root, aNode, cNode));
            Assert.True(check(root, aNode, bNode));
            Assert.True(check(yNode, aNode, bNode, cNode));
        }

        [Fact]
        public void SearchListsUnusedFilesSortsAndTouches()
        {
            Account account = StandIn.NewAccount(true);
            // NewFile's third argument is the size. stale's last download is 50 days back and
            // fresh's is 2 days back, while old has none set here.
            HostedFile old = StandIn.NewFile(account, "old.zip", 100);
            HostedFile stale = StandIn.NewFile(account, "stale.zip", 200);
            HostedFile fresh = StandIn.NewFile(account, "fresh.zip", 200);
            stale.LastDownload = DateTime.Now.AddDays(-50);
            fresh.LastDownload = DateTime.Now.AddDays(-2);
            StandIn.Load(account);
            ControlSearch search = new ControlSearch();
            search.CreateControl(); // the list view reports selected items only once it has a handle
            search.Initialize();
            ListView list = StandIn.Field<ListView>(search, "lvFoundItems");
            Func<string[]> listed = () => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            CheckBox allFiles = StandIn.Field<CheckBox>(search, "chAllFiles");

            // With all files off and 30 days set, only files not downloaded within those days are
            // listed, which are old and stale. Checking all files adds fresh.
            allFiles.Checked = false;
            StandIn.Field<NumericUpDown>(search, "edLastDays").Value = 30;
            Assert.Equal(new[] { old.Url, stale.Url }, listed());
            allFiles.Checked = true;
            Assert.Equal(new[] { old.Url, stale.Url, fresh.Url }, listed());
            // The first click on column 0 sorts by URL under the current culture, and the second
            // click reverses that order.
            string[] byUrl = listed().OrderBy(u => u, StringComparer.CurrentCulture).ToArray();
            StandIn.Call(search, "lvFoundItems_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(byUrl, listed());
            StandIn.Call(search, "lvFoundItems_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(Enumerable.Reverse(byUrl), listed());

            list.Items.Cast<ListViewItem>().Single(i => i.Text == old.Url).Selected = true;
            // Touching the selected file raises old's download count to 1 and removes it from the
            // list. The remaining rows keep the reversed order.
            StandIn.Call(search, "btnTouchFiles_Click", null, EventArgs.Empty);
            Assert.Equal(1, old.DownloadCount);
            Assert.Equal(Enumerable.Reverse(byUrl).Where(u => u != old.Url), listed());

            // With the profile set to delete unused files after 10 days, Initialize sets the days
            // box to 1.
            RSLogic.Ctx.Profile.UnusedDeletedAfterDays = 10;
            search.Initialize();
            Assert.Equal(1, StandIn.Field<NumericUpDown>(search, "edLastDays").Value);
        }

        [Fact]
        public void AnEmptyKillcodeIsRefusedAndTheFileKept()
        {
            Account account = StandIn.NewAccount(true);
            HostedFile emptyCode = StandIn.NewFile(account, "empty.zip");
            StandIn.Load(account);
            // An empty killcode is refused. DeleteFile returns false, and the file stays both in
            // Root.Files and on the service.
            Root.Files[emptyCode.Url].KillCode = string.Empty;

            Assert.False(RSLogic.DeleteFile(Root.Files[emptyCode.Url]));
            Assert.True(Root.Files.ContainsKey(emptyCode.Url));
            Assert.Equal(new[] { emptyCode }, account.Files);
        }
    }
}
