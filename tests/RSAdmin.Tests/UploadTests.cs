/*
 * Drives uploads end to end. Files go into a FileUploadCollection together with their target
 * folders, FileUploadManager or FileUploadSimple sends them to the service reached through
 * StandIn, and the tests inspect the progress callbacks, the account's hosted files and their
 * folder links. RunManager gathers every progress report into the shared reports list under a lock
 * and waits for a given count of end reports, so assertions run only after the worker threads are
 * done. The UI tests build a MainForm, call ControlFilesUpload's private handlers through
 * StandIn.Call, and pump window messages until the run's flag drops. Each test instance owns a
 * fresh temporary directory, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using RS.Admin;
using RS.Admin.Code;
using RS.Admin.Controls;
using RSService;
using Xunit;

namespace RSAdmin.Tests
{
    /// <summary>
    /// Uploads through FileUploadManager and FileUploadSimple against the stand-in, the new-file
    /// lookup after an upload, the uploads log on the Results tab and the shutdown after uploads.
    /// </summary>
    public class UploadTests : IDisposable
    {
        /// <summary>
        /// The random suffix makes the directory unique per test instance; xUnit creates a new
        /// instance for every test, so local files from different tests never collide.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "rsadmin-upload-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled from worker threads by the progress callback and guarded by locking the list
        /// itself. Each entry copies the upload's Stopped flag, URL and folder idents at the moment
        /// of the report.
        /// </summary>
        private readonly List<(string File, long Size, bool End, bool Ok, bool Stopped, string Url, string Idents)> reports = new List<(string, long, bool, bool, bool, string, string)>();

        public UploadTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        private System.IO.FileInfo NewLocalFile(string name, int size)
        {
            byte[] bytes = new byte[size];
            // Seeding the generator with the size makes the content repeatable for a given size.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(dir, name), bytes);
            return new System.IO.FileInfo(Path.Combine(dir, name));
        }

        /// <summary>Runs the manager one file at a time and waits (bounded) for the given number of end reports.</summary>
        private void RunManager(FileUploadCollection files, int bufferSize, int ends, Action onProgress = null)
        {
            ManualResetEvent ended = new ManualResetEvent(false);
            // Concurrency 1 makes the manager upload one file at a time, and the first configured
            // upload path is used for every file.
            FileUploadManager.Instance.UploadFiles(files, 1, RSLogic.Ctx.UploadPaths.Values.First(), bufferSize, (upload, file, size, end, ok) =>
            {
                lock (reports)
                {
                    reports.Add((file, size, end, ok, upload.Stopped, upload.UploadedFile?.Url, upload.GetFoldersIdents()));
                    // Only end reports are counted, so progress reports never release the wait.
                    // With ends set to 3, the event fires on the third file's end report.
                    if (reports.Count(r => r.End) == ends)
                        ended.Set();
                }
                // onProgress runs only for progress reports, never for end reports, so a stop
                // request always arrives while a file is mid-upload.
                if (!end)
                    onProgress?.Invoke();
            });
            // Fails the test instead of hanging if the expected end reports do not arrive within
            // 30 seconds.
            Assert.True(ended.WaitOne(30000));
        }

        [Fact]
        public void DroppedFilesAreListedOnceAndWrongNamesNormalized()
        {
            string good = NewLocalFile("good.bin", 10).FullName;
            string wrong = NewLocalFile("wrong name (1).bin", 10).FullName;
            using (ControlFilesUpload control = new ControlFilesUpload())
            {
                // The good path is dropped twice to check that a duplicate is listed only once,
                // keeping the order of first appearance.
                DataObject drop = new DataObject(DataFormats.FileDrop, new[] { good, wrong, good });
                StandIn.Call(control, "lvFiles_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                ListViewEx list = StandIn.Field<ListViewEx>(control, "lvFiles");
                Assert.Equal(new[] { good, wrong }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                Assert.True(StandIn.Field<Button>(control, "btnNormalizeFileNames").Enabled);
                StandIn.Call(control, "FixAllFileNames");
                // Column 5 of the second row holds a panel whose second control shows the file
                // name. Spaces and parentheses each become an underscore, so "wrong name (1).bin"
                // turns into "wrong_name__1_.bin".
                Assert.Equal("wrong_name__1_.bin", ((Panel)list.GetEmbeddedControl(list.Items[1], 5)).Controls[1].Text);
                // Once every name has been fixed, the normalize button is disabled again.
                Assert.False(StandIn.Field<Button>(control, "btnNormalizeFileNames").Enabled);
            }
        }

        [Fact]
        public void ManagerUploadsOneAtATimeAndLinksIntoOwnerFolders()
        {
            Account account = StandIn.NewAccount(true);
            Folder folder = StandIn.Service.AddFolder(account, "Folder");
            SubFolder sub = StandIn.Service.AddSubFolder(folder, "Sub");
            StandIn.Load(account);
            FolderInfo folderInfo = RSLogic.Ctx.RootFolder.Folders[folder.Id];
            // With an 8192-byte buffer these sizes give one file of several chunks, one of exactly
            // one buffer, and one smaller than a buffer.
            System.IO.FileInfo[] local = { NewLocalFile("one.bin", 20000), NewLocalFile("two.bin", 8192), NewLocalFile("three.bin", 100) };
            FileUploadCollection files = new FileUploadCollection();
            // The first file targets both the folder and its subfolder, so after the upload it
            // must be linked into each. The other two files go only to the root.
            files.Add(local[0].Name, local[0], new List<IEntityInfo> { folderInfo, folderInfo.Subfolders[sub.Id] });
            files.Add(local[1].Name, local[1], new List<IEntityInfo> { RSLogic.Ctx.RootFolder });
            files.Add(local[2].Name, local[2], new List<IEntityInfo> { RSLogic.Ctx.RootFolder });

            RunManager(files, 8192, 3);
            // Maps each report to the file's index times two, plus one for an end report; for
            // example, progress of file 1 gives 2 and its end gives 3. A sorted sequence proves
            // that every report of a file, with its end report last, comes before any report of
            // the next file.
            int[] order = reports.Select(r => Array.FindIndex(local, f => f.FullName == r.File) * 2 + (r.End ? 1 : 0)).ToArray();
            Assert.Equal(order.OrderBy(k => k), order);
            Assert.All(reports.Where(r => r.End), r => Assert.True(r.Ok));
            foreach (System.IO.FileInfo file in local)
            {
                HostedFile hosted = account.Files.Single(f => f.Name == file.Name);
                // The reported sizes, end report included, must add up to the file length, so each
                // report carries only the bytes sent since the previous one.
                Assert.Equal(file.Length, reports.Where(r => r.File == file.FullName).Sum(r => r.Size));
                // The MD5 stored by the service must match the local content, which shows the
                // bytes arrived intact.
                Assert.Equal(HostedFile.Hex(MD5.Create().ComputeHash(File.ReadAllBytes(file.FullName))), hosted.Md5);
                Assert.Equal(hosted.Url, reports.Single(r => r.File == file.FullName && r.End).Url);
            }
            HostedFile linked = account.Files.Single(f => f.Name == "one.bin");
            Assert.Same(linked, folder.Links.Single().File);
            Assert.Same(linked, sub.Links.Single().File);
            // The idents read at the last report list each owner folder path on its own line: the
            // folder first, then its subfolder.
            Assert.Equal("/Folder" + Environment.NewLine + "/Folder/Sub", reports.Last(r => r.File == local[0].FullName).Idents);
        }

        [Fact]
        public void DelayedStopReportsTheWaitingFilesAndUploadsNoMore()
        {
            Account account = StandIn.NewAccount(true);
            StandIn.Load(account);
            FileUploadCollection files = new FileUploadCollection();
            foreach (string name in new[] { "a.bin", "b.bin", "c.bin" })
                files.Add(name, NewLocalFile(name, 5000), new List<IEntityInfo> { RSLogic.Ctx.RootFolder });
            List<string> waiting = null;
            ManualResetEvent reported = new ManualResetEvent(false);
            // The manager passes the list of files still waiting as the event's sender.
            EventHandler onDelayedStop = (sender, e) => { waiting = (List<string>)sender; reported.Set(); };
            FileUploadManager.Instance.OnDelayedStop += onDelayedStop;
            try
            {
                // Only one end report is awaited: the delayed stop is set during the first file's
                // progress, so that file finishes and the rest never start.
                RunManager(files, 8192, 1, () => FileUploadManager.Instance.DelayedStop = true);
                Assert.True(reported.WaitOne(30000));
            }
            finally
            {
                FileUploadManager.Instance.OnDelayedStop -= onDelayedStop;
                // Unsubscribing and clearing the flag in finally keeps the singleton manager from
                // carrying this stop into later tests.
                FileUploadManager.Instance.DelayedStop = false;
            }
            // Waiting files are reported by their full local paths, in queue order.
            Assert.Equal(new[] { Path.Combine(dir, "b.bin"), Path.Combine(dir, "c.bin") }, waiting);
            Assert.Equal(new[] { "a.bin" }, account.Files.Select(f => f.Name));
        }

        [Fact]
        public void StopEndsTheRunningUploadAndDropsTheQueue()
        {
            Account account = StandIn.NewAccount(true);
            StandIn.Load(account);
            FileUploadCollection files = new FileUploadCollection();
            // At 20 MB, the file is still being sent when Stop is called from the first progress
            // report.
            files.Add("big.bin", NewLocalFile("big.bin", 20000000), new List<IEntityInfo> { RSLogic.Ctx.RootFolder });
            files.Add("next.bin", NewLocalFile("next.bin", 1000), new List<IEntityInfo> { RSLogic.Ctx.RootFolder });

            RunManager(files, 8192, 1, () => FileUploadManager.Instance.Stop());
            Thread.Sleep(1000); // a queued file would start at once on the same worker
            // Exactly one end report: it is not ok and is flagged Stopped, and no report names
            // next.bin, so the queued file was dropped.
            var end = reports.Single(r => r.End);
            Assert.False(end.Ok);
            Assert.True(end.Stopped);
            Assert.All(reports, r => Assert.EndsWith("big.bin", r.File));
            // Nothing from the interrupted upload was stored on the account.
            Assert.Empty(account.Files);
        }

        [Fact]
        public void SimpleUploadRunsSynchronouslyWithTheAccountsFirstNetwork()
        {
            Account account = StandIn.NewAccount(true);
            StandIn.Load(account);
            FileUploadSimple upload = new FileUploadSimple();
            upload.AddFormValue("login", account.Login);
            upload.AddFormValue("password", account.Password);
            upload.Cookie = RSLogic.Ctx.UserLoggedInfo.SavedCookie;
            upload.AttachFile("simple.bin", "filecontent", NewLocalFile("simple.bin", 3000), new List<IEntityInfo> { RSLogic.Ctx.RootFolder });

            // Upload returns only after the transfer has ended, so the hosted file and
            // UploadedFile are checked right away without waiting.
            upload.Upload();
            HostedFile hosted = account.Files.Single();
            Assert.Equal(new object[] { "simple.bin", 3000L }, new object[] { hosted.Name, hosted.Size });
            Assert.Equal(hosted.Url, upload.UploadedFile.Url);
            // The new file is also entered into the local tree's root files, keyed by its URL.
            Assert.True(RSLogic.Ctx.RootFolder.Files.ContainsKey(hosted.Url));
        }

        [Fact]
        public void WrongPasswordEndsNotOkWithAnErrorAndStoresNothing()
        {
            Account account = StandIn.NewAccount(true);
            StandIn.Load(account);
            FileUploadSimple upload = new FileUploadSimple();
            upload.AddFormValue("login", account.Login);
            upload.AddFormValue("password", "wrong");
            // An empty owner list links the file into no folder.
            upload.AttachFile("denied.bin", "filecontent", NewLocalFile("denied.bin", 3000), new List<IEntityInfo>());
            bool? endOk = null;
            // Only the end report's ok value is kept; if no end report arrives, it stays null and
            // the assertion below fails as well.
            upload.ProgressEvent += (u, file, size, end, ok) => { if (end) endOk = ok; };

            upload.Upload();
            Assert.False(endOk);
            Assert.NotNull(upload.UploadErrorMessage);
            Assert.Empty(account.Files);
        }

        [Fact]
        public void FindNewTrustsOnlyASingleNewMatchOrAnEmptySnapshot()
        {
            Func<string[], AdvancedFileItemList> list = urls =>
            {
                AdvancedFileItemList items = new AdvancedFileItemList();
                items.AddRange(urls.Select(u => new AdvancedFileItem(1, "", "", u)));
                return items;
            };
            string[] before = { "http://rapidshare.com/files/1/a.zip", "http://rapidshare.com/files/2/a.zip", "http://rapidshare.com/files/3/b.zip" };
            // The snapshot for a.zip is taken over a list that already holds two a.zip URLs and
            // one b.zip URL.
            AdvancedFileItemList snapshot = list(before).MakeSnapshot("a.zip");

            // A single new a.zip URL beyond the snapshot is returned as the uploaded file.
            Assert.Equal("http://rapidshare.com/files/4/a.zip", list(before.Concat(new[] { "http://rapidshare.com/files/4/a.zip" }).ToArray()).FindNew(snapshot, "a.zip").Url);
            // Two new a.zip URLs cannot be told apart, so FindNew returns null.
            Assert.Null(list(before.Concat(new[] { "http://rapidshare.com/files/4/a.zip", "http://rapidshare.com/files/5/a.zip" }).ToArray()).FindNew(snapshot, "a.zip"));
            // For c.zip the snapshot holds no matching entry, and the single new c.zip URL is
            // accepted.
            Assert.Equal("http://rapidshare.com/files/6/c.zip", list(before.Concat(new[] { "http://rapidshare.com/files/6/c.zip" }).ToArray()).FindNew(list(before).MakeSnapshot("c.zip"), "c.zip").Url);
        }

        [Fact]
        public void ResultsTabShowsTheUploadsLogOnlyWhenAppendingLogs()
        {
            StandIn.LogIn(StandIn.NewAccount(true));
            FileUploadLog.ClearLog();
            // Seeds the log with two entries that the Results tab should show only while appending
            // logs is on.
            FileUploadLog.AppendLog(new[] { "File: one.bin", Environment.NewLine, "File: two.bin", Environment.NewLine });
            Func<bool, string> shown = append =>
            {
                Config.Instance.UploadsAppendLogs = append;
                using (ControlFilesUpload control = new ControlFilesUpload())
                {
                    control.Initialize();
                    // Initialize subscribes the control to the singleton manager's OnDelayedStop.
                    // Removing that handler before disposal keeps a disposed control from
                    // receiving events from later tests; CreateDelegate builds a delegate equal to
                    // the private handler so that -= finds it.
                    FileUploadManager.Instance.OnDelayedStop -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), control, "FileUploads_OnOnDelayedStop");
                    Assert.Equal(append, StandIn.Field<CheckBox>(control, "chAppendLogs").Checked);
                    return StandIn.Field<TextBox>(control, "edResult").Text;
                }
            };

            Assert.Contains("File: one.bin" + Environment.NewLine + "File: two.bin", shown(true));
            // With appending off, the old entries are not shown.
            Assert.DoesNotContain("one.bin", shown(false));
            // ClearLog reports success and the log file is gone afterwards.
            Assert.True(FileUploadLog.ClearLog());
            Assert.False(File.Exists(Config.UploadLogFileName));
        }

        /// <summary>Pumps the window messages until done holds (30 s at most).</summary>
        private static void PumpUntil(Func<bool> done)
        {
            // 3000 passes of 10 ms make up the 30-second bound. DoEvents lets the controls' queued
            // UI callbacks run, since the test itself holds the UI thread.
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checks once more so that a timeout fails the test instead of returning silently.
            Assert.True(done());
        }

        /// <summary>Shows the main window of a logged-in account with its upload tab set up as the login does.</summary>
        private static MainForm ShowMainWindow()
        {
            StandIn.Load(StandIn.NewAccount(true));
            // Cleared so a flag left set by another test does not carry into this window.
            UIContext.newVersionUpgrade = false;
            MainForm mainForm = new MainForm();
            mainForm.Show();
            mainForm.SelectTabPage(2);
            StandIn.Field<ControlFilesUpload>(mainForm, "controlFilesUpload").Initialize();
            return mainForm;
        }

        private static void CloseMainWindow(MainForm mainForm)
        {
            ControlFilesUpload control = StandIn.Field<ControlFilesUpload>(mainForm, "controlFilesUpload");
            // Unsubscribes the control's handler as in the Results tab test, then resets every
            // UIContext flag a run may have set, so later tests start clean.
            FileUploadManager.Instance.OnDelayedStop -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), control, "FileUploads_OnOnDelayedStop");
            mainForm.Dispose();
            UIContext.mainUI = null;
            UIContext.ClosingApplication = false;
            UIContext.shutdownPC = false;
        }

        /// <summary>Every listed file's state on the upload tab.</summary>
        private static string[] States(ControlFilesUpload control)
        {
            // Column 2 holds the state text, such as Running, Completed or Stopped.
            return StandIn.Field<ListViewEx>(control, "lvFiles").Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text).ToArray();
        }

        /// <summary>Drops the files on the upload tab, starts the upload, runs whileRunning once a file is uploading and returns every listed file's state once the run ended.</summary>
        private static string[] RunUploadTab(ControlFilesUpload control, Action whileRunning, params System.IO.FileInfo[] files)
        {
            DataObject drop = new DataObject(DataFormats.FileDrop, files.Select(f => f.FullName).ToArray());
            StandIn.Call(control, "lvFiles_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            StandIn.Call(control, "StartUpload");
            if (whileRunning != null)
            {
                // Waits until some file is running so that whileRunning acts mid-run, not before
                // the start or after the end.
                PumpUntil(() => States(control).Contains("Running"));
                whileRunning();
            }
            // uploadRunning drops only when the whole run has ended, after which the listed states
            // are final.
            PumpUntil(() => !StandIn.Field<bool>(control, "uploadRunning"));
            return States(control);
        }

        [Fact]
        public void StopAfterCurrentFinishAppliesToOneRunOnly()
        {
            MainForm mainForm = ShowMainWindow();
            try
            {
                ControlFilesUpload control = StandIn.Field<ControlFilesUpload>(mainForm, "controlFilesUpload");
                ToolStripMenuItem stopAfter = StandIn.Field<ToolStripMenuItem>(control, "mniStopUploadDelay");
                Action tickStopAfter = () =>
                {
                    // Checking the item and then calling its click handler does what a user click
                    // would do; the menu is closed so it does not stay open during later steps.
                    stopAfter.Checked = true;
                    StandIn.Call(control, "mniStopUploadDelay_Click", stopAfter, EventArgs.Empty);
                    StandIn.Field<ContextMenuStrip>(control, "mnuUpload").Close();
                };
                StandIn.Field<ComboBox>(control, "cmbSendBufferSize").SelectedIndex = 0;
                // The tick during first.bin lets that file complete and leaves second.bin Stopped;
                // the menu item unchecks itself once the run ends.
                Assert.Equal(new[] { "Completed", "Stopped" }, RunUploadTab(control, tickStopAfter, NewLocalFile("first.bin", 300000), NewLocalFile("second.bin", 300000)));
                Assert.False(stopAfter.Checked);

                // The stopped file is uploaded by the next Start, and a tick during a run's last file does not carry into the next run.
                Assert.Equal(new[] { "Completed", "Completed" }, RunUploadTab(control, tickStopAfter));
                // A run without the tick completes both new files, and the two earlier rows stay
                // Completed.
                Assert.Equal(new[] { "Completed", "Completed", "Completed", "Completed" }, RunUploadTab(control, null, NewLocalFile("next1.bin", 1000), NewLocalFile("next2.bin", 1000)));
            }
            finally
            {
                CloseMainWindow(mainForm);
            }
        }

        [Fact]
        public void UploadTabClearsTheLogAndShutsThePcDownAfterTheRun()
        {
            FileUploadLog.AppendLog(new[] { "File: old.bin", Environment.NewLine });
            MainForm mainForm = ShowMainWindow();
            // The countdown timer ticks on the thread the test pumps. Each tick calls the dialog's
            // timer_Tick SHUTDOWN_DEFAULT_TIMEOUT times, running the countdown to its end, so the
            // test does not wait out the full timeout.
            System.Windows.Forms.Timer countdown = new System.Windows.Forms.Timer();
            countdown.Interval = 100;
            countdown.Tick += (sender, e) =>
            {
                DialogShutdown dialog = Application.OpenForms.OfType<DialogShutdown>().FirstOrDefault();
                for (int i = 0; dialog != null && i < Consts.SHUTDOWN_DEFAULT_TIMEOUT; i++)
                    StandIn.Call(dialog, "timer_Tick", null, EventArgs.Empty);
            };
            try
            {
                ControlFilesUpload control = StandIn.Field<ControlFilesUpload>(mainForm, "controlFilesUpload");
                // With appending off, the run clears the old log and says so on the Results tab.
                // With the shutdown item checked, the run ends by closing the window and setting
                // UIContext.shutdownPC.
                StandIn.Field<CheckBox>(control, "chAppendLogs").Checked = false;
                StandIn.Field<ToolStripMenuItem>(control, "mniShutdownPC").Checked = true;
                countdown.Start();
                Assert.Equal(new[] { "Completed" }, RunUploadTab(control, null, NewLocalFile("one.bin", 1000)));
                Assert.Contains(string.Format("Log file '{0}' was cleared because option 'Append logs' is unchecked.", Config.UploadLogFileName), StandIn.Field<TextBox>(control, "edResult").Text);
                // Waiting for the window to be disposed confirms the run reached the shutdown
                // path.
                PumpUntil(() => mainForm.IsDisposed);
                Assert.True(UIContext.shutdownPC);
            }
            finally
            {
                countdown.Dispose();
                CloseMainWindow(mainForm);
            }
        }

        [Fact]
        public void ShutdownPcRunsShutdownWithThirtySeconds()
        {
            string log = Path.Combine(dir, "shutdown.log");
            // With SHUTDOWN_LOG pointing at a file in the test directory, the shutdown arguments
            // are expected to land in that file.
            Environment.SetEnvironmentVariable("SHUTDOWN_LOG", log);
            try
            {
                Util.ShutdownPC();
                // Polls for up to 10 seconds for a complete line, since the arguments may be
                // written after ShutdownPC returns.
                for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains("\n")); i++)
                    Thread.Sleep(100);
            }
            finally
            {
                // Cleared in finally so no later test inherits the variable.
                Environment.SetEnvironmentVariable("SHUTDOWN_LOG", null);
            }
            // -s requests a shutdown and -t 30 sets a 30-second delay before it happens.
            Assert.Equal("-s -t 30\n", File.ReadAllText(log));
        }
    }
}
