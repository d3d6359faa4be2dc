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
    /// Folder, link and file jobs of RSLogic and the controls against the stand-in, and the rules
    /// they rest on.
    /// </summary>
    public class FolderJobsTests
    {
        private static RootFolder Root => RSLogic.Ctx.RootFolder;

        [Fact]
        public void CreatesUpdatesAndDeletesFoldersAndSubfolders()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            FolderInfo music = new FolderInfo("Music", "dj", "4711", "My music");
            Assert.True(RSLogic.CreateNewFolder(music));
            Folder state = service.FindFolder(music.Id);
            Assert.Equal(new[] { "Music", "dj", "4711", "My music", state.AdminPassword }, new[] { state.Name, state.Nick, state.Password, state.Headline, music.AdminPassword });
            music.Nick = "mc";
            music.Description = "Songs";
            Assert.True(RSLogic.UpdateFolder(music));
            Assert.Equal(new[] { "mc", "Songs" }, new[] { state.Nick, state.Headline });

            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            FolderInfo folder = Root.Folders[music.Id];
            SubFolderInfo live = new SubFolderInfo("Live", "on stage", "1234");
            Assert.True(RSLogic.CreateSubFolder(folder, live));
            SubFolder liveState = state.FindSub("Live");
            Assert.Equal(new object[] { liveState.Id, "on stage", "1234", "1234" }, new object[] { live.Id, liveState.Description, liveState.Password, folder.Subfolders[live.Id].Password });
            Assert.True(RSLogic.SimpleCreateSubFolder(folder, new SubFolderInfo("Demos", "rough", "")));
            Assert.Equal("rough", state.FindSub("Demos").Description);

            HostedFile song = service.AddFile(account, "song.mp3", 1000, DateTime.Now);
            service.AddLink(state, liveState, song);
            RSLogic.LoadProfile(false);
            live = Root.Folders[music.Id].Subfolders[liveState.Id];
            live.Name = "Concerts";
            live.Description = "big stage";
            Assert.True(RSLogic.UpdateSubFolder(folder, live));
            Assert.Equal(new[] { "Concerts", "big stage" }, new[] { liveState.Name, liveState.Description });
            Assert.Equal(new[] { song.Url }, live.Files.ToArray());
            live.Password = "99";
            Assert.True(RSLogic.UpdateSubfolderPassword(folder, live));
            live.Password = "abc";
            Assert.False(RSLogic.UpdateSubfolderPassword(folder, live));
            Assert.Equal("99", liveState.Password);

            Assert.True(RSLogic.DeleteFolder(folder));
            Assert.Null(service.FindFolder(music.Id));
            Assert.False(Root.Folders.ContainsKey(music.Id));
        }

        [Fact]
        public void UpdatesFileDescriptionInFolderAndSubfolder()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile song = service.AddFile(account, "song.mp3", 3000, DateTime.Now);
            HostedFile live = service.AddFile(account, "live.mp3", 3000, DateTime.Now);
            Folder music = service.AddFolder(account, "Music");
            SubFolder concerts = service.AddSubFolder(music, "Concerts");
            FileLink songLink = service.AddLink(music, null, song, "old");
            FileLink liveLink = service.AddLink(music, concerts, live, "old");
            StandIn.LogIn(account);
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            FolderInfo folder = Root.Folders[music.Id];

            Assert.True(RSLogic.UpdateFileDescription(folder, Root.Files[song.Url], "a song"));
            Assert.True(RSLogic.UpdateFileDescription(folder.Subfolders[concerts.Id], Root.Files[live.Url], "a concert"));
            Assert.Equal(new[] { "a song", "a concert" }, new[] { songLink.Description, liveLink.Description });
            Assert.Equal(new[] { "a song", "a concert" }, new[] { Root.Files[song.Url].Description, Root.Files[live.Url].Description });
            Assert.Equal(new[] { music.Id }, Root.Files[song.Url].OwnerFolders.ToArray());
            Assert.Equal(new[] { music.Id + "/" + concerts.Id }, Root.Files[live.Url].OwnerFolders.ToArray());
        }

        [Fact]
        public void LinksFileIntoFolderAndSubfolderAndRefusesUnknownUrl()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile doc = service.AddFile(account, "doc.pdf", 2000, DateTime.Now);
            Folder work = service.AddFolder(account, "Work");
            SubFolder drafts = service.AddSubFolder(work, "Drafts");
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            FolderInfo folder = Root.Folders[work.Id];
            SubFolderInfo sub = folder.Subfolders[drafts.Id];
            FileInfo file = Root.Files[doc.Url];
            file.Description = "draft";

            Assert.True(RSLogic.CreateFileLink(file, new List<IEntityInfo> { sub, folder }));
            Assert.Equal("draft", work.Links.Single(l => l.File == doc).Description);
            Assert.Same(doc, drafts.Links.Single().File);
            Assert.Equal(new[] { sub.FullPath, work.Id }, file.OwnerFolders.ToArray());

            FileInfo unknown = new FileInfo("none.zip", "", "http://rapidshare.com/files/1/none.zip");
            Assert.False(RSLogic.CreateFileLink(unknown, folder));
            Assert.Single(work.Links);
            Assert.Equal(new[] { doc.Url }, folder.Files.ToArray());
        }

        [Fact]
        public void RemovesFileLinkFromFolder()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile doc = service.AddFile(account, "doc.pdf", 2000, DateTime.Now);
            Folder work = service.AddFolder(account, "Work");
            service.AddLink(work, null, doc);
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            FileInfo file = Root.Files[doc.Url];

            Assert.True(RSLogic.RemoveChildEntities(Root.Folders[work.Id], file));
            Assert.Empty(work.Links);
            Assert.Contains(doc, account.Files);
            Assert.Empty(Root.Folders[work.Id].Files);
            Assert.Empty(file.OwnerFolders);
            Assert.False(RSLogic.Ctx.HaveFileOwner(doc.Url));
        }

        [Fact]
        public void DeletesOwnFileByKillcodeAndUnlinksForeignFile()
        {
            Service service = StandIn.Service;
            Account other = StandIn.NewAccount(true);
            HostedFile foreign = service.AddFile(other, "foreign.zip", 1000, DateTime.Now);
            Account account = StandIn.NewAccount(true);
            HostedFile mine = service.AddFile(account, "mine.zip", 1000, DateTime.Now);
            Folder shared = service.AddFolder(account, "Shared");
            SubFolder inner = service.AddSubFolder(shared, "Inner");
            service.AddLink(shared, null, mine);
            service.AddLink(shared, null, foreign);
            service.AddLink(shared, inner, foreign);
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            FileInfo foreignInfo = Root.Files[foreign.Url];
            Assert.Null(foreignInfo.KillCode);

            Assert.True(RSLogic.DeleteFiles(new List<FileInfo> { Root.Files[mine.Url], foreignInfo }));
            Assert.Null(service.FindFile(mine.Id));
            Assert.Empty(shared.Links);
            Assert.Empty(inner.Links);
            Assert.Contains(foreign, other.Files);
            Assert.Empty(foreignInfo.OwnerFolders);
            Assert.Empty(Root.Files);
            Assert.Empty(Root.Folders[shared.Id].Files);
        }

        [Fact]
        public void MultiSelectionCountsAndRemovesSubfoldersHoldingFiles()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile kept = service.AddFile(account, "kept.zip", 1000, DateTime.Now);
            service.AddFile(account, "orphan.zip", 1000, DateTime.Now);
            Folder box = service.AddFolder(account, "Box");
            SubFolder full = service.AddSubFolder(box, "Full");
            service.AddSubFolder(box, "Empty");
            service.AddLink(box, null, kept);
            service.AddLink(box, full, kept);
            StandIn.LogIn(account);
            MainForm mainForm = new MainForm();
            try
            {
                ControlTree tree = StandIn.Field<ControlTree>(mainForm, "controlTree");
                tree.RefreshTree(false);
                ControlMultiSelect multi = new ControlMultiSelect();
                TreeNode boxNode = tree.RootNode.Nodes[0];
                List<IEntityInfo> rootSelection = tree.RootNode.Nodes.Cast<TreeNode>().Select(n => tree.GetEntityInfo(n)).ToList();
                multi.SetupSelection(mainForm, tree.RootNode, rootSelection);
                Assert.Equal(new[] { "1", "1" }, new[] { StandIn.Field<Label>(multi, "lbFileCount").Text, StandIn.Field<Label>(multi, "lbFolderCount").Text });
                Assert.False(StandIn.Field<GroupBox>(multi, "gbRemoveLinks").Visible);
                List<IEntityInfo> boxSelection = boxNode.Nodes.Cast<TreeNode>().Select(n => tree.GetEntityInfo(n)).ToList();
                multi.SetupSelection(mainForm, boxNode, boxSelection);
                Assert.Equal(new[] { "1", "2" }, new[] { StandIn.Field<Label>(multi, "lbFileCount").Text, StandIn.Field<Label>(multi, "lbFolderCount").Text });
                Assert.True(StandIn.Field<GroupBox>(multi, "gbRemoveLinks").Visible);

                FolderInfo folder = Root.Folders[box.Id];
                Assert.True(RSLogic.RemoveChildEntities(folder, boxSelection.Where(e => e is SubFolderInfo).ToList()));
                Assert.Empty(box.SubFolders);
                Assert.Empty(folder.Subfolders);
                Assert.Same(kept, box.Links.Single().File);
                Assert.Equal(new[] { box.Id }, Root.Files[kept.Url].OwnerFolders.ToArray());
            }
            finally
            {
                UIContext.mainUI = null;
                mainForm.Dispose();
            }
        }

        [Fact]
        public void DragIsRefusedOntoFilesOwnFolderOrRootForOrphans()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile a = service.AddFile(account, "a.zip", 1000, DateTime.Now);
            HostedFile b = service.AddFile(account, "b.zip", 1000, DateTime.Now);
            service.AddFile(account, "c.zip", 1000, DateTime.Now);
            Folder x = service.AddFolder(account, "X");
            Folder y = service.AddFolder(account, "Y");
            SubFolder s = service.AddSubFolder(y, "S");
            service.AddLink(x, null, a);
            service.AddLink(y, s, b);
            StandIn.LogIn(account);
            ControlTree tree = new ControlTree();
            tree.RefreshTree(false);
            TreeNode root = tree.RootNode, xNode = root.Nodes[0], yNode = root.Nodes[1], cNode = root.Nodes[2];
            TreeNode aNode = xNode.Nodes[0], sNode = yNode.Nodes[0], bNode = sNode.Nodes[0];
            Func<TreeNode, TreeNode[], bool> check = (destination, files) =>
            {
                NodesCollection nodes = new NodesCollection();
                foreach (TreeNode file in files)
                    nodes.Add(file);
                return (bool)StandIn.Call(tree, "CheckDraggedNodes", nodes, destination);
            };

            Assert.False(check(bNode, new[] { aNode }));
            Assert.False(check(xNode, new[] { aNode }));
            Assert.False(check(sNode, new[] { bNode }));
            Assert.False(check(root, new[] { aNode, cNode }));
            Assert.True(check(root, new[] { aNode, bNode }));
            Assert.True(check(yNode, new[] { aNode, bNode, cNode }));
            Assert.True(check(sNode, new[] { aNode, cNode }));
        }

        [Fact]
        public void SearchListsUnusedFilesSortsAndTouches()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile old = service.AddFile(account, "old.zip", 1000, DateTime.Now.AddDays(-100));
            HostedFile stale = service.AddFile(account, "stale.zip", 1000, DateTime.Now.AddDays(-200));
            HostedFile fresh = service.AddFile(account, "fresh.zip", 1000, DateTime.Now.AddDays(-200));
            stale.LastDownload = DateTime.Now.AddDays(-50);
            stale.DownloadCount = 1;
            fresh.LastDownload = DateTime.Now.AddDays(-2);
            fresh.DownloadCount = 4;
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            ControlSearch search = new ControlSearch();
            search.CreateControl();
            search.Initialize();
            ListView list = StandIn.Field<ListView>(search, "lvFoundItems");
            Func<string[]> listed = () => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            CheckBox allFiles = StandIn.Field<CheckBox>(search, "chAllFiles");

            allFiles.Checked = false;
            StandIn.Field<NumericUpDown>(search, "edLastDays").Value = 30;
            Assert.Equal(new[] { old.Url, stale.Url }, listed());
            allFiles.Checked = true;
            Assert.Equal(new[] { old.Url, stale.Url, fresh.Url }, listed());
            string[] byUrl = listed().OrderBy(u => u, StringComparer.CurrentCulture).ToArray();
            StandIn.Call(search, "lvFoundItems_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(byUrl, listed());
            StandIn.Call(search, "lvFoundItems_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(Enumerable.Reverse(byUrl), listed());

            list.Items.Cast<ListViewItem>().Single(i => i.Text == old.Url).Selected = true;
            StandIn.Call(search, "btnTouchFiles_Click", null, EventArgs.Empty);
            Assert.Equal(1, old.DownloadCount);
            Assert.Equal(Enumerable.Reverse(byUrl).Where(u => u != old.Url), listed());
        }

        [Fact]
        public void OwnerFolderKeysAreFolderIdOrFolderIdSlashSubfolderId()
        {
            FolderInfo folder = new FolderInfo("7", "nick", "", "http://rapidshare.com/users/7", "Music", "", "admin");
            SubFolderInfo sub = new SubFolderInfo("Live", "", 3, "Live ID=3") { OwnerFolder = "7" };
            folder.Subfolders.Add(3, sub);
            Root.Folders.Clear();
            Root.Folders.Add("7", folder);
            FileInfo file = new FileInfo("a.zip", "", "http://rapidshare.com/files/11/a.zip");
            file.OwnerFolders.Add(folder.Id);
            file.OwnerFolders.Add(sub.FullPath);

            Assert.Equal(new[] { "Music", "Music/Live" }, new[] { file.GetOwnerFolderPath(0), file.GetOwnerFolderPath(1) });
            Assert.Same(folder, file.GetOwnerFolderEntityInfo(0));
            Assert.Same(sub, file.GetOwnerFolderEntityInfo("7/3"));
            Assert.Null(file.GetOwnerFolderEntityInfo("7/4"));
            Assert.Equal(new IEntityInfo[] { folder, sub }, file.GetOwnerFolders());
        }

        [Fact]
        public void DeleteSendsOnlyKillcodesAndUnlinksFilesWithoutOne()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile unlinked = service.AddFile(account, "unlinked.zip", 1000, DateTime.Now);
            HostedFile wrongCode = service.AddFile(account, "wrong.zip", 1000, DateTime.Now);
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            Root.Files[unlinked.Url].KillCode = null;

            Assert.True(RSLogic.DeleteFile(Root.Files[unlinked.Url]));
            Assert.Contains(unlinked, account.Files);
            Assert.False(Root.Files.ContainsKey(unlinked.Url));
            Root.Files[wrongCode.Url].KillCode = "kill-" + wrongCode.Id + "-1";
            Assert.False(RSLogic.DeleteFile(Root.Files[wrongCode.Url]));
            Assert.Contains(wrongCode, account.Files);
            Assert.True(Root.Files.ContainsKey(wrongCode.Url));
        }
    }
}
