/*
 * Checks RSLogic's list exports and its touch and refresh calls against a StandIn account. It also
 * checks the parsers that read the files table and the account page into a RootFolder and the
 * profile. The parser tests pass hand-written HTML straight to InternalParseFiles and
 * InternalParseStaticInfo, and they reset Config.Instance first because the table's columns depend
 * on the account type. The last test fixes how HtmlUtil.LoopHtml ends when its handler cancels.
 */
using System;
using System.Linq;
using RS.Admin.Code;
using RSService;
using Xunit;
using FileInfo = RS.Admin.Code.FileInfo;

namespace RSAdmin.Tests
{
    /// <summary>
    /// RSLogic's lists and refreshes against the stand-in, and the parsing rules of the files
    /// table and the account figures.
    /// </summary>
    public class ListsTests
    {
        [Fact]
        public void ExportsListsAndRefreshesFilesAndFigures()
        {
            Service service = StandIn.Service;
            Account account = StandIn.NewAccount(true);
            HostedFile first = service.AddFile(account, "first.zip", new byte[] { 1, 2, 3 });
            HostedFile second = service.AddFile(account, "second.zip", new byte[] { 4, 5 });
            StandIn.LogIn(account);

            // ExportFileList(false) gives one URL per line in upload order. Empty lines are
            // dropped before the comparison.
            Assert.Equal(new[] { first.Url, second.Url }, RSLogic.ExportFileList(false).Split('\n').Where(l => l.Length > 0).ToArray());
            AdvancedFileItem item = RSLogic.ExportAdvancedFileList().Single(i => i.Url == first.Url);
            // The advanced item rebuilds its killcode from the file id and the killcode, using the
            // Consts.KILLCODE_PART pattern.
            Assert.Equal(string.Format(Consts.KILLCODE_PART, first.Id, first.Killcode), item.BuildKillCode());

            // TouchFile needs only the URL. It raises the count on the service, and
            // RefreshFileInfo reads that count back together with a last-download time. An unknown
            // URL refreshes to null, and after RefreshStaticInfo the profile shows 1 point.
            Assert.True(RSLogic.TouchFile(new FileInfo("first.zip", null, first.Url)));
            Assert.Equal(1, first.DownloadCount);
            FileInfo refreshed = RSLogic.RefreshFileInfo(first.Url);
            Assert.Equal(1, refreshed.DownloadCount);
            Assert.NotEqual(DateTime.MinValue, refreshed.LastDownloadTime);
            Assert.Null(RSLogic.RefreshFileInfo("http://rapidshare.com/files/0/none.zip"));
            RSLogic.RefreshStaticInfo();
            Assert.Equal(1, RSLogic.Ctx.Profile.Points);
        }

        /// <summary>
        /// {0} takes the extra cell that premium tables carry, or nothing for collectors. The first
        /// and last rows have no link and must be skipped. After the link come size, downloads, a
        /// date cell and the kill checkbox. The date cell is N/A for a, and for b it holds a date
        /// with a leading star, which is read as the upload time and not as a last download.
        /// </summary>
        private const string FilesTable =
            "<table><tr><td>RapidShare URL (Share as much as you want)</td></tr>" +
            "<tr><td><a href=\"http://rapidshare.com/files/1/a.zip\">a.zip</a></td>{0}<td>1 234 KB</td><td>3</td><td>N/A</td><td><input type=\"checkbox\" name=\"kill-1-9\"></td></tr>" +
            "<tr><td><a href=\"http://rapidshare.com/files/2/b.zip\">b.zip</a></td>{0}<td>5 KB</td><td>0</td><td>*2026-01-02 03:04:05</td><td><input type=\"checkbox\" name=\"kill-2-8\"></td></tr>" +
            "<tr><td>end</td></tr></table>";

        [Theory]
        [InlineData(AccountType.Premium, "<td>a</td>")]
        [InlineData(AccountType.Collector, "")]
        public void FilesTableColumnsAndDatesAreRead(AccountType accountType, string premiumColumn)
        {
            Config.Instance = null;
            Config.Instance.AccountType = accountType;
            RootFolder root = new RootFolder();
            // The size "1 234 KB" reads as 1234 with the space dropped, and the killcode is the
            // checkbox name as written.
            RSLogic.InternalParseFiles(string.Format(FilesTable, premiumColumn), root);

            FileInfo a = root.Files["http://rapidshare.com/files/1/a.zip"];
            FileInfo b = root.Files["http://rapidshare.com/files/2/b.zip"];
            Assert.Equal(2, root.Files.Count);
            Assert.Equal(new[] { 1234, 3 }, new[] { a.Size, a.DownloadCount });
            Assert.Equal(DateTime.MinValue, a.LastDownloadTime);
            Assert.Equal("kill-1-9", a.KillCode);
            Assert.Equal(DateTime.MinValue, b.LastDownloadTime);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), b.UploadTime);
        }

        [Fact]
        public void AccountFiguresAreCutOutOfThePage()
        {
            Config.Instance = null;
            // Each figure is cut out by the text around it: the valid-until date, the points, the
            // MB downloaded in 5 days, the used disk space in MB with decimals, the storage limit
            // in GB and the days before unused files are deleted. The storage sentence sets
            // IsXXLStorage.
            RSLogic.InternalParseStaticInfo("<p>Your Premium-Account is valid until 2027-03-04 If you want to extend your account</p>" +
                "You have collected <b>17</b> points. In the last 5 days you have downloaded <b>12 MB</b>. Used disk-space: <b>1500.25 MB</b>" +
                " Your account stores more than 1 GB. Files not being downloaded for more than 60 days will automatically be deleted");
            StaticInfo info = RSLogic.Ctx.Profile;
            Assert.Equal(new DateTime(2027, 3, 4), info.ValidUntil);
            Assert.Equal(new[] { 17, 12, 1, 60 }, new[] { info.Points, info.DownloadedLast5DaysMB, info.XXLStorageLimit, info.UnusedDeletedAfterDays });
            Assert.Equal(1500.25m, info.UsedDiskSpace);
            Assert.True(info.IsXXLStorage);

            // A page without these figures leaves the earlier values in place rather than setting
            // them to zero.
            RSLogic.InternalParseStaticInfo("<p>A page without the figures</p>");
            Assert.Equal(new[] { 17, 12 }, new[] { info.Points, info.DownloadedLast5DaysMB });
        }

        [Fact]
        public void CancelledHtmlLoopEndsWithTheWholePageOnce()
        {
            string html = "<p>a</p><b>b</b> tail";
            string last = null;
            // The handler cancels at the closing </p>. Even so, the last CurrentParsedHtml it
            // receives is the whole page, so a cancelled loop still ends with a call that carries
            // the full text.
            HtmlUtil.LoopHtml(html, (sender, e) =>
            {
                e.Cancel = e.Element == "</p>";
                last = e.CurrentParsedHtml;
            });
            Assert.Equal(html, last);
        }
    }
}
