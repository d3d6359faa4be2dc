/*
 * Drives RSLogic's login and profile loading, and the ControlTree that shows the result, against
 * accounts, files, folders and links made on StandIn.Service. Each test makes its own account,
 * logs in through RSLogic.Login or StandIn.LogIn, and then reads the shared RSLogic.Ctx, which the
 * load fills with the RootFolder, UploadPaths and profile figures. Tree tests call RefreshTree
 * before they read RootNode, because the nodes exist only after a refresh. Private menu handlers
 * and the search box are reached by name through StandIn.Call and StandIn.Field.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RS.Admin.Code;
using RS.Admin.Controls;
using RSService;
using Xunit;
using FileInfo = RS.Admin.Code.FileInfo;

namespace RSAdmin.Tests
{
    /// <summary>
    /// Logging in and loading the account into the tree, against the stand-in service.
    /// </summary>
    public class AccountTests
    {
        [Fact]
        public void LogsInWithPasswordOrSavedCookieAndRefusesWrongOnes()
        {
            Account premium = StandIn.NewAccount(true);
            Config.Instance = null;
            // A refused login must leave LoggedContent null, so that no page is kept from a failed
            // attempt.
            Assert.False(RSLogic.Login(new LoginInfo(premium.Login, "wrong", false, null, AccountType.Premium)));
            Assert.Null(RSLogic.Ctx.LoggedContent);
            Assert.True(RSLogic.Login(new LoginInfo(premium.Login, premium.Password, false, null, AccountType.Premium)));
            // The cookie saved by the password login is used twice. It logs the same premium
            // account in again with no password, and it must be refused for the collector account
            // below.
            string cookie = RSLogic.Ctx.UserLoggedInfo.SavedCookie;
            Assert.True(RSLogic.Login(new LoginInfo(premium.Login, null, true, cookie, AccountType.Premium)));

            // The account type in the config is switched to Collector before the collector logs
            // in. The premium cookie must not open this account.
            Account collector = StandIn.NewAccount(false);
            Config.Instance.AccountType = AccountType.Collector;
            Assert.True(RSLogic.Login(new LoginInfo(collector.Login, collector.Password, false, null, AccountType.Collector)));
            Assert.False(RSLogic.Login(new LoginInfo(collector.Login, null, true, cookie, AccountType.Collector)));

            // This password mixes &, +, % and =, which have meaning in a URL query. The login
            // passes only if these characters reach the service unchanged.
            Account symbols = StandIn.Service.AddAccount(true, "symbols", "p&ss+1%=");
            Config.Instance.AccountType = AccountType.Premium;
            Assert.True(RSLogic.Login(new LoginInfo(symbols.Login, symbols.Password, false, null, AccountType.Premium)));
        }

        [Fact]
        public void LoadsTheTreeOnlineAndFromTheSavedOfflineTree()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile song = service.AddFile(account, "song.mp3", 3000, DateTime.Now.AddDays(-3));
            HostedFile live = service.AddFile(account, "live.mp3", 5000, DateTime.Now.AddDays(-2));
            HostedFile orphan = service.AddFile(account, "orphan.txt", 10, DateTime.Now.AddDays(-1));
            // Music gets a nick, a password and a description, and Concerts gets a description and
            // a password, so that each mapped field can be checked after the load. orphan.txt is
            // linked into no folder.
            Folder music = service.AddFolder(account, "Music", "My music", "4711", "dj");
            SubFolder concerts = service.AddSubFolder(music, "Concerts", "on stage", "1234");
            // song is linked at Music's top level (null subfolder) and live only inside Concerts.
            // This is why song's OwnerFolders holds the folder id while live's holds the
            // subfolder's FullPath.
            service.AddLink(music, null, song, "a song");
            service.AddLink(music, concerts, live, "a concert");
            StandIn.LogIn(account);

            ControlTree tree = new ControlTree();
            tree.RefreshTree(false);
            // RefreshTree(false) loads online and fills RSLogic.Ctx, so the folder data is read
            // from the context and not from the tree nodes.
            RootFolder root = RSLogic.Ctx.RootFolder;
            FolderInfo folder = root.Folders[music.Id];
            Assert.Equal(new[] { "dj", "4711", "My music", music.AdminPassword }, new[] { folder.Nick, folder.Password, folder.Description, folder.AdminPassword });
            SubFolderInfo subfolder = folder.Subfolders[concerts.Id];
            Assert.Equal(new[] { "Concerts", "1234", "Concerts ID=" + concerts.Id }, new[] { subfolder.Name, subfolder.Password, subfolder.FullIdent });
            Assert.Equal(new[] { music.Id }, root.Files[song.Url].OwnerFolders.ToArray());
            Assert.Equal(new[] { subfolder.FullPath }, root.Files[live.Url].OwnerFolders.ToArray());
            Assert.Equal("a song", root.Files[song.Url].Description);
            Assert.Equal(account.Points, root.StaticInfo.Points);
            // The load also fills UploadPaths with three entries for this account. The offline
            // reload below must rebuild the same count.
            Assert.Equal(3, RSLogic.Ctx.UploadPaths.Count);
            // At the top level, folder nodes come first and then files linked into no folder.
            // song.mp3 and live.mp3 are missing here because they sit in folders. Inside Music,
            // the subfolder comes before its file.
            Assert.Equal(new[] { "Music", "orphan.txt" }, tree.RootNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            TreeNode musicNode = tree.RootNode.Nodes[0];
            Assert.Equal(new[] { "Concerts", "song.mp3" }, musicNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            // The online refresh writes the tree to Config.TreeFileName, and RefreshTree(true)
            // below reads that file.
            Assert.True(File.Exists(Config.TreeFileName));

            // A folder added on the service after the save must not show after RefreshTree(true),
            // which proves the tree came from the saved file. UploadPaths is cleared first, so the
            // count of three shows that the offline load rebuilt it.
            service.AddFolder(account, "Added later");
            RSLogic.Ctx.UploadPaths.Clear();
            StandIn.LogIn(account);
            tree.RefreshTree(true);
            Assert.Equal(new[] { "Music", "orphan.txt" }, tree.RootNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.Equal(3, RSLogic.Ctx.UploadPaths.Count);
        }

        [Fact]
        public void LoadsMoreThanOnePageOfFiles()
        {
            Account account = StandIn.NewAccount(true);
            // 501 files make the list span more than one page, as the test name says. Both the
            // profile load and LoadAllFiles must return every file.
            for (int i = 0; i < 501; i++)
                StandIn.Service.AddFile(account, "file" + i + ".bin", 1000, DateTime.Now);
            StandIn.LogIn(account);
            RSLogic.LoadProfile(false);
            Assert.Equal(501, RSLogic.Ctx.RootFolder.Files.Count);
            Assert.Equal(501, RSLogic.LoadAllFiles().Count);
        }

        [Fact]
        public void TreeMenuRefreshesAndSearches()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            Folder work = service.AddFolder(account, "Work");
            HostedFile report = service.AddFile(account, "report.pdf", 2000, DateTime.Now);
            HostedFile zeta = service.AddFile(account, "zeta.txt", 2000, DateTime.Now);
            StandIn.LogIn(account);
            ControlTree tree = new ControlTree();
            tree.RefreshTree(false);
            TreeNode workNode = tree.RootNode.Nodes[0];
            // Work has no links yet, so its node starts empty. The link added next appears only
            // after the selected node is refreshed.
            Assert.Empty(workNode.Nodes);

            service.AddLink(work, null, report, "monthly");
            tree.SetSingleSelectedNode(workNode);
            // The refresh handler works on the single selected node, so Work is selected before
            // the handler is called.
            StandIn.Call(tree, "ctxItemRefreshCurrent_Click", null, EventArgs.Empty);
            Assert.Equal("report.pdf", workNode.Nodes[0].Text);

            tree.SelectRootNode(false);
            // The search matches the link description "monthly", not the file name, and focuses
            // that file's node. An empty search string afterwards leaves the focus where it was.
            StandIn.Field<TextBox>(tree, "edSearch").Text = "monthly";
            StandIn.Call(tree, "SearchInTree");
            Assert.Same(workNode.Nodes[0], tree.GetFocusedNode());
            StandIn.Field<TextBox>(tree, "edSearch").Text = string.Empty;
            StandIn.Call(tree, "SearchInTree");
            Assert.Same(workNode.Nodes[0], tree.GetFocusedNode());

            tree.SelectRootNode(false);
            // Both handlers act from the selected root. Collapse closes the root itself, and
            // expand opens nested folder nodes down to Work.
            StandIn.Call(tree, "mniCollapseAll_Click", null, EventArgs.Empty);
            Assert.False(tree.RootNode.IsExpanded);
            StandIn.Call(tree, "mniExpandAll_Click", null, EventArgs.Empty);
            Assert.True(workNode.IsExpanded);

            // zeta.txt is deleted through RSLogic. A refresh of the root must then drop both its
            // node and its entry in RootFolder.Files.
            RSLogic.DeleteFile(RSLogic.Ctx.RootFolder.Files[zeta.Url]);
            tree.SelectRootNode(false);
            StandIn.Call(tree, "ctxItemRefreshCurrent_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "Work" }, tree.RootNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.False(RSLogic.Ctx.RootFolder.Files.ContainsKey(zeta.Url));
        }
    }
}
