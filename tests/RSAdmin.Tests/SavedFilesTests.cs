/*
 * Checks that the saved config and the offline folder tree come back intact after a save and
 * reload. It also checks that a file carrying a different ProgramVersion is refused on load and
 * deleted from disk. Config caches a private static instance, and the tests clear it by reflection
 * so the next Config.Instance read goes back to the file. Test parallelization is off for the
 * whole assembly so that tests sharing that cache, the UIContext statics and the files named by
 * Config run one at a time.
 */
using System.IO;
using System.Reflection;
using RS.Admin;
using RS.Admin.Code;
using Xunit;
using FileInfo = RS.Admin.Code.FileInfo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RSAdmin.Tests
{
    /// <summary>
    /// RSadmin.cfg and RSadmin.tree: written and read back through their XML, refused and deleted
    /// when another program version wrote them.
    /// </summary>
    public class SavedFilesTests
    {
        /// <summary>
        /// Nulls Config's private static instance field so the next Config.Instance loads from the
        /// file instead of returning the cached object. Any test that saves and then reloads must
        /// call this between the two steps, or the round trip never touches the disk.
        /// </summary>
        internal static void ResetConfig()
        {
            typeof(Config).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void ConfigRoundTripsAndIsRefusedFromAnotherVersion()
        {
            Config config = new Config();
            config.AccountType = AccountType.Collector;
            config.CollectorAccount.Username = "collector";
            config.CollectorAccount.Cookie = "user=abc";
            config.DragDefaultCopy = false;
            config.SaveToFile();
            ResetConfig();

            Config loaded = Config.Instance;
            Assert.Equal(AccountType.Collector, loaded.AccountType);
            Assert.Equal("user=abc", loaded.GetCurrentAccount().Cookie);
            Assert.False(loaded.DragDefaultCopy);

            // A ProgramVersion other than the running one marks the file as written by another
            // version. The next load must then return null, set UIContext.newVersionUpgrade and
            // delete the file.
            loaded.ProgramVersion = "0.9.0.0";
            loaded.SaveToFile();
            ResetConfig();
            // Cleared first so that the assertion below can only pass if the load itself set the
            // flag.
            UIContext.newVersionUpgrade = false;
            Assert.Null(Config.Instance);
            Assert.True(UIContext.newVersionUpgrade);
            Assert.False(File.Exists(Config.ConfigFileName));
        }

        [Fact]
        public void MainWindowStartsOnADefaultConfigWithoutAConfigFile()
        {
            // With no config file and an empty cache, constructing MainForm must register the form
            // as UIContext.mainUI and still leave a default Config behind.
            File.Delete(Config.ConfigFileName);
            ResetConfig();
            using (MainForm form = new MainForm())
            {
                Assert.Same(form, UIContext.mainUI);
                Assert.NotNull(Config.Instance);
                // Reset so later tests do not see a disposed form as the main window.
                UIContext.mainUI = null;
            }
        }

        [Fact]
        public void OfflineTreeRoundTripsAndIsRefusedFromAnotherVersion()
        {
            RootFolder root = new RootFolder("Rapidshare");
            FolderInfo folder = new FolderInfo("7", "nick", "pw", "http://rapidshare.com/users/7", "Music", "My music", "admin");
            SubFolderInfo subfolder = new SubFolderInfo("Live", "concerts", 3, "Live ID=3");
            subfolder.OwnerFolder = "7";
            subfolder.Files.Add("http://rapidshare.com/files/11/a.zip");
            folder.Subfolders.Add(3, subfolder);
            root.Folders.Add("7", folder);
            FileInfo file = new FileInfo("a.zip", "song", "http://rapidshare.com/files/11/a.zip");
            // The owner path "7/3" joins the folder id and the subfolder id, the same keys the
            // folder and subfolder are stored under.
            file.OwnerFolders.Add("7/3");
            root.AddFile(file.Url, file);
            root.StaticInfo.Points = 42;
            root.SaveToFile();

            RootFolder loaded = RootFolder.LoadFromFile();
            Assert.Equal("admin", loaded.Folders["7"].AdminPassword);
            Assert.Equal("Live", loaded.Folders["7"].Subfolders[3].Name);
            Assert.Equal(file.Url, loaded.Folders["7"].Subfolders[3].Files[0]);
            Assert.Equal("7/3", loaded.Files[file.Url].OwnerFolders[0]);
            Assert.Equal(42, loaded.StaticInfo.Points);

            // Saving the same tree with a foreign version makes LoadFromFile return null and
            // remove the tree file.
            root.ProgramVersion = "0.9.0.0";
            root.SaveToFile();
            Assert.Null(RootFolder.LoadFromFile());
            Assert.False(File.Exists(Config.TreeFileName));
        }
    }
}
