// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers (RSLogic.InternalParseStructure, ParseUploadPaths, InternalParseFolders,
// InternalParseFiles, InternalParseStaticInfo, InternalParseFolderDetail, InternalParseSubFolderDetail,
// ParseFolderDetailItem, ExportAdvancedFileList): every page is rendered from the state in the shape they read.
//
// Shape rules taken from those parsers:
// - tables never nest and never start the page; closing tags are exactly </table>, </tr>, </td>;
// - the first row of every table is a header row; header cell texts "Folder-ID" and
//   the files-table header text the client compares with mark the folder and files tables;
// - an <input> that a parser reads stands alone in its tag, and a cell holds the wanted input first;
// - dates are "yyyy-MM-dd HH:mm:ss" (invariant), numbers use '.' as decimal point;
// - in folder and sub-folder pages the name cell is "<link or browse button><br>description" and the
//   client takes part 1 of the <br> split as the description, so an empty description is shown as "-";
// - attribute values and cell texts are written as stored, only " < > are escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace RSService
{
    /// <summary>
    /// Renders the pages and lists in the shape the client's parsers read, and only what they read.
    /// </summary>
    public static class Pages
    {
        public const int PageSize = 500;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Upload networks offered on the account page; each gets its own upload URL.
        /// </summary>
        private static readonly string[] Networks = { "Main", "Backup", "Archive" };

        private static string E(string s)
        {
            return (s ?? "").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        private static string Date(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss", Inv);
        }

        private static StringBuilder Head(string title)
        {
            return new StringBuilder("<html>\n<head><title>").Append(E(title)).Append("</title></head>\n<body>\n<h2>")
                .Append(E(title)).Append("</h2>\n");
        }

        private static string End(StringBuilder sb)
        {
            return sb.Append("</body>\n</html>\n").ToString();
        }

        /// <summary>
        /// A page with a title and one paragraph.
        /// </summary>
        public static string Simple(string title, string text)
        {
            return End(Head(title).Append("<p>").Append(E(text)).Append("</p>\n"));
        }

        /// <summary>
        /// The zone page: upload form, account figures, folder table (premium), one page of the files table.
        /// </summary>
        public static string Account(Service svc, Account a, int skip)
        {
            StringBuilder sb = Head(a.Premium ? "Premium zone" : "Collector's zone");
            // Upload: Multi-Upload link, one "mirror" radio per network and no other input up to the files div;
            // after the div the login input comes first, then the password input, then the form ends.
            sb.Append("<form name=\"ul\" method=\"post\" action=\"").Append(svc.UploadUrl(1)).Append("\" enctype=\"multipart/form-data\">\n")
              .Append("<a href=\"#\" onclick=\"switchfiles()\">Multi-Upload</a><br>\n");
            for (int i = 0; i < Networks.Length; i++)
                sb.Append("<input type=\"radio\" name=\"mirror\"").Append(i == 0 ? " checked" : "")
                  .Append(" onclick=\"document.ul.action='").Append(svc.UploadUrl(i + 1))
                  .Append("';document.ul.u.value='Upload via ").Append(Networks[i]).Append("'\"> ").Append(Networks[i]).Append("<br>\n");
            sb.Append("<div id=\"files\"></div>\n")
              .Append("<input type=\"hidden\" name=\"").Append(a.Premium ? "login" : "freeaccountid").Append("\" value=\"").Append(E(a.Login)).Append("\">\n")
              .Append("<input type=\"hidden\" name=\"password\" value=\"").Append(E(a.Password)).Append("\">\n</form>\n");

            // Account figures, each value alone between its fixed texts.
            DateTime now = DateTime.Now;
            if (a.Premium)
                sb.Append("<p>Your Premium-Account is valid until ").Append(Date(a.ValidUntil))
                  .Append("\nIf you want to extend your account, renew it before that day.</p>\n");
            sb.Append("<p>You have collected <b>").Append(a.Points).Append("</b> points.</p>\n");
            if (a.Premium)
                sb.Append("<p>In the last 5 days you have downloaded <b>").Append(a.DownloadedBytesSince(now.AddDays(-5)) / 1000000)
                  .Append(" MB</b>.</p>\n");
            sb.Append("<p>Used disk-space: <b>").Append((a.UsedBytes / 1000000m).ToString("0.00", Inv)).Append(" MB</b></p>\n");
            if (a.OverXxlLimit)
                sb.Append("<p>Your account stores more than ").Append(a.XxlLimitGB).Append(" GB.\nFiles not being downloaded for more than ")
                  .Append(a.XxlDeleteDays).Append(" days will automatically be deleted.</p>\n");

            if (a.Premium)
            {
                sb.Append("<table border=\"1\">\n")
                  .Append("<tr><td>Folder-ID</td><td>Link</td><td>Name</td><td>Headline</td><td>Admin</td></tr>\n");
                foreach (Folder f in a.Folders)
                    sb.Append("<tr><td><u>").Append(f.Id).Append("</u></td><td><a href=\"").Append(f.Url).Append("\">").Append(f.Url)
                      .Append("</a></td><td>").Append(E(f.Name)).Append("</td><td>").Append(E(f.Headline)).Append("</td><td>")
                      .Append("<input type=\"hidden\" name=\"adminpassword\" value=\"").Append(E(f.AdminPassword)).Append("\"></td></tr>\n");
                sb.Append("</table>\n");
            }

            sb.Append("<table border=\"1\">\n<tr><td>RapidShare URL (Share as much as you want)</td>")
              .Append(a.Premium ? "<td>Filename</td>" : "").Append("<td>Size</td><td>Downloads</td><td>Last download</td><td>Delete</td></tr>\n");
            foreach (HostedFile f in a.Files.Skip(skip).Take(PageSize))
                sb.Append("<tr><td><a href=\"").Append(f.Url).Append("\">").Append(f.Name).Append("</a></td>")
                  .Append(a.Premium ? "<td>" + f.Name + "</td>" : "")
                  .Append("<td>").Append(f.SizeKB).Append(" KB</td><td>").Append(f.DownloadCount).Append("</td><td>")
                  .Append(f.LastDownload.HasValue ? Date(f.LastDownload.Value) : "*" + Date(f.Uploaded))
                  .Append("</td><td><input type=\"checkbox\" name=\"kill-").Append(f.Id).Append('-').Append(f.Killcode).Append("\"></td></tr>\n");
            return End(sb.Append("</table>\n"));
        }

        /// <summary>
        /// ?export=1: file URLs, one per line.
        /// </summary>
        public static string Export(List<HostedFile> files)
        {
            return string.Concat(files.Select(f => f.Url + "\n"));
        }

        /// <summary>
        /// ?export2=1: header labels at fixed offsets, each line cut at the same offsets.
        /// </summary>
        public static string Export2(List<HostedFile> files)
        {
            StringBuilder sb = new StringBuilder("Size".PadRight(12) + "MD5".PadRight(34) + "Killcode".PadRight(20) + "Filename\n");
            foreach (HostedFile f in files)
                sb.Append(f.Size.ToString(Inv).PadRight(12)).Append(f.Md5.PadRight(34)).Append(f.Killcode.PadRight(20)).Append(f.Url).Append('\n');
            return sb.ToString();
        }

        /// <summary>
        /// Folder admin page (sub == null) or sub-folder admin page: tables 0 and 1 hold the folder's
        /// inputs, table 2 a header row, the child rows, and last the row with the "reallydelete" box.
        /// </summary>
        public static string Folder(Folder f, SubFolder sub, string message)
        {
            StringBuilder sb = Head(sub == null ? "Folder admin" : "Sub-folder admin");
            if (message != null)
                sb.Append("<p>").Append(E(message)).Append("</p>\n");
            sb.Append("<table border=\"1\">\n")
              .Append("<tr><td>Nick</td><td><input type=\"text\" name=\"nick\" value=\"").Append(E(f.Nick)).Append("\"></td></tr>\n")
              .Append("<tr><td>Folder password</td><td><input type=\"text\" name=\"folderpassword\" value=\"").Append(E(f.Password)).Append("\"></td></tr>\n");
            if (sub != null)
                sb.Append("<tr><td>Sub-folder password (digits)</td><td><input type=\"text\" name=\"subfolderpassword\" value=\"").Append(E(sub.Password))
                  .Append("\"></td></tr>\n");
            sb.Append("</table>\n<table border=\"1\">\n")
              .Append("<tr><td>Folder name</td><td><input type=\"text\" name=\"foldername\" value=\"").Append(E(f.Name)).Append("\"></td></tr>\n")
              .Append("<tr><td>Headline</td><td><input type=\"text\" name=\"folderheadline\" value=\"").Append(E(f.Headline)).Append("\"></td></tr>\n</table>\n");

            sb.Append("<table border=\"1\">\n<tr><td>Mark</td><td>Entry</td><td>Added</td><td>Size / status</td></tr>\n");
            if (sub == null)
            {
                foreach (SubFolder s in f.SubFolders)
                    sb.Append("<tr><td><input type=\"checkbox\" name=\"check_").Append(s.Id).Append("\"></td>")
                      .Append("<td><input type=\"submit\" name=\"browse\" value=\"").Append(E(s.Name)).Append(" ID=").Append(s.Id).Append("\"><br>")
                      .Append(Desc(s.Description)).Append("</td><td>").Append(SplitDate(s.Created)).Append("</td><td>")
                      .Append(s.Links.Count).Append(s.Links.Count == 1 ? " file<br>" : " files<br>").Append(s.SizeKB).Append(" KB<br><font color=\"green\">")
                      .Append(s.Password.Length > 0 ? "Password " + s.Password : "OK").Append("</font></td></tr>\n");
            }
            foreach (FileLink l in sub == null ? f.Links : sub.Links)
                sb.Append("<tr><td><input type=\"checkbox\" name=\"check_").Append(l.File.Id).Append("\"></td>")
                  .Append("<td><a href=\"").Append(l.File.Url).Append("\">").Append(l.File.Name).Append("</a><br>").Append(Desc(l.Description))
                  .Append("</td><td>").Append(SplitDate(l.File.Uploaded)).Append("</td><td>").Append(l.File.SizeKB)
                  .Append(" KB<br><font color=\"green\">OK</font></td></tr>\n");
            return End(sb.Append("<tr><td colspan=\"4\"><input type=\"checkbox\" name=\"reallydelete\"></td></tr>\n</table>\n"));
        }

        private static string Desc(string d)
        {
            return string.IsNullOrWhiteSpace(d) ? "-" : E(d.Trim());
        }

        private static string SplitDate(DateTime t)
        {
            return t.ToString("yyyy-MM-dd", Inv) + "<br>" + t.ToString("HH:mm:ss", Inv);
        }
    }
}