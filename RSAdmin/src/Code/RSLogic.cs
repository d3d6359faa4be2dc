/*
 * Drives an account on a file-hosting web service by requesting its HTML pages and scraping them:
 * it logs in with credentials or a saved cookie, reads the account page, cuts out the folder and
 * files tables, and fills a tree of folders, subfolders and files. All state lives in one static
 * RSContext reached through Ctx. That state includes the login flag, cookies, the last account
 * page, the table snippets, the root folder, the upload paths and the filesHaveOwner set of file
 * URLs that some folder holds. Login must succeed first, since account-page requests reuse the
 * saved cookie and the account type it records; LoadProfile then parses the structure before
 * folders, files and later pages. Change methods post form data, mostly to the folder-admin
 * endpoint with the folder's admin password, then parse the returned page to confirm the change
 * and update the local tree.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;

namespace RS.Admin.Code
{
    /// <summary>
    /// This class manage all login, structure, links, data, ... informations from RapidShare
    /// </summary>
    public static class RSLogic
    {
        #region Static Methods
        /// <summary>
        /// The single context shared by every method; it is created once at type load and never
        /// replaced in this class, so values such as the root folder and cookies carry over between
        /// calls and between logins (Login resets only the login flag, the page content and the
        /// user info).
        /// </summary>
        private static RSContext context = new RSContext();

        /// <summary>
        /// Hands out the shared instance itself, so callers that set fields on it change the state
        /// every method here sees.
        /// </summary>
        public static RSContext Ctx
        {
            get
            {
                return context;
            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// Folder deletes, child removal, link creation, subfolder creation and updates, folder
        /// updates and folder or subfolder detail fetches are posted here without the session
        /// cookie; those requests identify the folder by its id and admin password in the form body
        /// instead.
        /// </summary>
        private const string RS_FOLDER_CHANGES_URI = "https://ssl.rapidshare.com/cgi-bin/folderadmin.cgi";
        /// <summary>
        /// Progress text for multi-step operations; step 2 of CreateNewFolder formats as "step
        /// 2/&lt;CREATEFOLDER_STEPS&gt; : &lt;step text&gt;".
        /// </summary>
        private const string INFO_TEXT_COMPLETE = "step {0}/{1} : {2}";
        /// <summary>
        /// DeleteFolder counts a delete as done only if the reply contains this text with the
        /// folder id filled in, so id 123 must produce "Folder /users/123 deleted!" somewhere in
        /// the page.
        /// </summary>
        private const string INFO_TEXT_DELETE_OK = "Folder /users/{0} deleted!";
        /// <summary>
        /// CreateFileLink treats a reply containing this text as a refused link for that target.
        /// </summary>
        private const string INFO_TEXT_INVALID_FILE_URL = "File not found.";
        /// <summary>
        /// Appended to the account-page URL and formatted with DEFAULT_SKIP_COUNT times the page
        /// index, so page 0 asks for skip=0 and page 3 for three times DEFAULT_SKIP_COUNT.
        /// </summary>
        private const string RS_STRING_URL_SKIP_PARAM = "?skip={0}";
        /// <summary>
        /// Header-cell texts that mark which table on the account page is the folder table and
        /// which is the files table; InternalParseStructure compares them with each element's
        /// content, ignoring case.
        /// </summary>
        private const string RS_STRING_TD_FOLDER_ID = "Folder-ID";
        private const string RS_STRING_TD_FILES_URL = "RapidShare URL (Share as much as you want)";
        /// <summary>
        /// RemoveChildEntities sends one "check_&lt;id&gt;=on" field per file or subfolder to
        /// remove.
        /// </summary>
        private const string RS_STRING_CHECKBOX_PREFIX = "check_";
        /// <summary>
        /// A first cell holding an input with this name makes the detail parsers stop reading the
        /// child table.
        /// </summary>
        private const string RS_STRING_CHECKBOX_SPECIAL = "name=\"reallydelete\"";

        /// <summary>
        /// Opening tags are matched with StartsWith so attributes are allowed ("&lt;table" also
        /// matches "&lt;table width=...&gt;"), while closing tags and &lt;u&gt; are compared as
        /// whole elements.
        /// </summary>
        private const string RS_STRING_HTML_TAG_TABLE = "<table";
        private const string RS_STRING_HTML_TAG_TABLE_CLOSE = "</table>";
        private const string RS_STRING_HTML_TAG_TABLE_ROW = "<tr";
        private const string RS_STRING_HTML_TAG_TABLE_ROW_CLOSE = "</tr>";
        private const string RS_STRING_HTML_TAG_TABLE_COL = "<td";
        private const string RS_STRING_HTML_TAG_TABLE_COL_CLOSE = "</td>";
        private const string RS_STRING_HTML_TAG_UNDERLINE = "<u>";
        private const string RS_STRING_HTML_CLOSE_TAG_UNDERLINE = "</u>";
        /// <summary>
        /// Used both as a prefix test and as a length: the character right after these eight
        /// characters is taken as the opening quote of the href value.
        /// </summary>
        private const string RS_STRING_HTML_TAG_A_HREF = "<a href=";
        private const string RS_STRING_HTML_CLOSE_TAG_A_HREF = "</a>";
        private const string RS_STRING_HTML_TAG_BR = "<br>";
        private const string RS_STRING_HTML_CLOSE_FONT_TAG = "</font>";
        private const string RS_STRING_QUOTE = "\"";

        /// <summary>
        /// A subfolder row carries an input named "browse" whose value holds the subfolder name
        /// followed by "ID=" and its number.
        /// </summary>
        private const string RS_SUBFOLDER_BROWSE_TAG = "browse";
        private const string RS_SUBFOLDER_BROWSE_ID = "ID=";
        /// <summary>
        /// Input names read from the folder pages: the admin password from the folder list, nick
        /// and folder password from the first detail table, name and headline from the second, and
        /// the subfolder password from a subfolder page.
        /// </summary>
        private const string RS_FOLDER_ADMIN_PASSWORD_TAG = "adminpassword";
        private const string RS_FOLDER_CHANGES_NICK_TAG = "nick";
        private const string RS_FOLDER_CHANGES_FOLDER_PASSWORD_TAG = "folderpassword";
        private const string RS_FOLDER_CHANGES_FOLDER_NAME_TAG = "foldername";
        private const string RS_FOLDER_CHANGES_FOLDER_HEADLINE_TAG = "folderheadline";
        private const string RS_SUBFOLDER_CHANGES_SUB_FOLDERPASSWORD_TAG = "subfolderpassword";
        /// <summary>
        /// ParseFolderDetailItem reads the status color from between this prefix and the next
        /// quote, and the status text from two characters after that quote up to &lt;/font&gt;.
        /// </summary>
        private const string RS_FOLDER_DETAIL_STATUS_COLOR_START = "<font color=\"";
        private const string RS_FOLDER_DETAIL_STATUS_PASSWORD = "Password";

        /// <summary>
        /// Start and end markers around each value in the account page footer;
        /// InternalParseStaticInfo takes the text between the end of a start marker and the first
        /// end marker after it.
        /// </summary>
        private const string RS_STATIC_DATA_PREMIUM_START_TEXT = "Your Premium-Account is valid until";
        private const string RS_STATIC_DATA_PREMIUM_END_TEXT = "If you want to extend your";
        private const string RS_STATIC_DATA_DL_LAST_5DAYS_START_TEXT = "In the last 5 days you have downloaded <b>";
        private const string RS_STATIC_DATA_DL_LAST_5DAYS_END_TEXT = "</b>";
        private const string RS_STATIC_DATA_POINTS_START_TEXT = "You have collected <b>";
        private const string RS_STATIC_DATA_POINTS_END_TEXT = "</b>";
        private const string RS_STATIC_DATA_USED_DISK_SPACE_START_TEXT = "Used disk-space: <b>";
        private const string RS_STATIC_DATA_USED_DISK_SPACE_END_TEXT = "</b>";
        private const string RS_STATIC_DATA_XXL_STORAGE_LIMIT_START_TEXT = "Your account stores more than";
        private const string RS_STATIC_DATA_XXL_STORAGE_LIMIT_END_TEXT = "GB";
        private const string RS_STATIC_DATA_XXL_UNUSED_DELETED_AFTER_DAYS_START_TEXT = "Files not being downloaded for more than";
        private const string RS_STATIC_DATA_XXL_UNUSED_DELETED_AFTER_DAYS_END_TEXT = "days will automatically be deleted";
        #endregion

        #region Login Methods

        /// <summary>
        /// Premium accounts use LOGIN_URL and every other account type LOGIN_URL_CA; the same
        /// address serves as login target, account page, list export base, page-skip base and
        /// target of the new-folder and kill-code posts.
        /// </summary>
        private static string GetLoginUrl(AccountType accountType)
        {
            if (accountType == AccountType.Premium)
                return Consts.LOGIN_URL;
            else
                return Consts.LOGIN_URL_CA;
        }

        /// <summary>
        /// Premium and collector logins use different field names for the user. Values are inserted
        /// URL-encoded.
        /// </summary>
        private static string GetLoginPost(AccountType accountType)
        {
            // The returned format string takes the escaped login name as {0} and the escaped
            // password as {1} when Login fills it.
            if (accountType == AccountType.Premium)
                return Consts.LOGIN_POST;
            else
                return Consts.LOGIN_POST_CA;
        }

        /// <summary>
        /// Login to rapidshare with either account (premium or collector)
        /// </summary>
        public static bool Login(LoginInfo loginInfo)
        {
            // State is reset before any request so a failed attempt leaves loggedOk false and
            // loggedContent null; the user info is stored first because GetLoginUrl and later
            // requests read the account type and cookie from it.
            Ctx.loggedOk = false;
            Ctx.loggedContent = null;
            Ctx.userLoggedInfo = loginInfo;

            // The cookie path is taken only when it is asked for and the stored cookie is
            // non-empty; otherwise the credentials are posted, even if UseSavedCookie is set.
            if (loginInfo.UseSavedCookie && loginInfo.SavedCookie != null && loginInfo.SavedCookie.Length > 0)
            {
                //-just reload the content of the profile uri using the saved authentication cookie
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetLoginUrl(loginInfo.AccountType));
                // With redirects off, a redirect reply comes back as its own response, whose
                // status is not OK, so LoginUsingCookie returns false instead of reading the page
                // the redirect points to.
                request.AllowAutoRedirect = false;
                Ctx.loggedOk = LoginUsingCookie(request, loginInfo.SavedCookie);
            }
            else
            {
                //-get authentication cookie using the user credentials to access the users profile
                string loginPost = string.Format(GetLoginPost(loginInfo.AccountType), Uri.EscapeDataString(loginInfo.Login), Uri.EscapeDataString(loginInfo.Password));
                HttpWebRequest request;
                // The request built for the post is handed back through the out parameter and
                // passed on to LoginUsingCookie, which adds the cookie header to it and reads the
                // account page.
                HttpWebResponse postResponse = HtmlUtil.HttpPostRequestData(GetLoginUrl(loginInfo.AccountType), loginPost, out request);
                Ctx.loggedOk = postResponse.StatusCode == HttpStatusCode.OK;
                if (Ctx.loggedOk)
                {
                    // The cookie set by the credential post is sent back on the second request; it
                    // is stored as SavedCookie only if that request also passes, so a later Login
                    // can skip the credentials.
                    string saveCookie = postResponse.GetResponseHeader("Set-Cookie");
                    Ctx.loggedOk = LoginUsingCookie(request, saveCookie);
                    if (Ctx.loggedOk)
                    {
                        Ctx.userLoggedInfo.SavedCookie = saveCookie;
                    }
                }
                else
                {
                    HtmlUtil.CloseResponse(postResponse);
                }
            }

            return Ctx.loggedOk;
        }

        /// <summary>
        /// Sends a cookie and accepts the login only if the status is OK, the reply sets a
        /// non-empty cookie, the first pair of that cookie still has text once its first
        /// COOKIE_USER_TAG.Length characters are dropped, and the body can be read. The body
        /// becomes Ctx.loggedContent, the page ParseStructure later splits. The finally block
        /// closes the response on every path after GetResponse returns.
        /// </summary>
        private static bool LoginUsingCookie(HttpWebRequest request, string savedCookieString)
        {
            UIContext.UpdateStatusText(Resources.STATUS_TEXT_AUTHENTICATING_USER);
            request.Headers.Add(HttpRequestHeader.Cookie, savedCookieString);
            // GetResponse raises a WebException for error statuses instead of returning them; it
            // is not caught here or in Login, so it reaches Login's caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            bool isOk = response.StatusCode == HttpStatusCode.OK;
            try
            {
                if (isOk)
                {
                    string replyCookie = response.GetResponseHeader("Set-Cookie");
                    isOk = replyCookie != null && replyCookie.Length > 0;
                    if (isOk)
                    {
                        // Only the first name=value pair before ';' is checked: a reply "k=abc;
                        // path=/" with a two-character tag leaves "abc" and passes, while a first
                        // pair shorter than the tag makes Remove throw.
                        string[] parts = replyCookie.Split(';');
                        isOk = parts[0].Remove(0, Consts.COOKIE_USER_TAG.Length).Length > 0;
                        if (isOk)
                        {
                            // lastAuthCookie keeps the cookie the server set in reply, while
                            // SavedCookie keeps the one that was sent.
                            Ctx.lastAuthCookie = replyCookie;
                            UIContext.UpdateStatusText(Resources.STATUS_TEXT_READING_MAIN_CONTENT);
                            try
                            {
                                // Any failure while reading the body turns into false rather than
                                // an exception, and loggedContent keeps the null that Login set.
                                System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());
                                Ctx.loggedContent = sr.ReadToEnd();
                                sr.Close();
                            }
                            catch (Exception)
                            {
                                isOk = false;
                            }
                        }
                    }
                }
            }
            finally
            {
                HtmlUtil.CloseResponse(response);
            }

            return isOk;
        }

        #endregion

        #region Parse Methods

        /// <summary>
        /// Splits the page stored by Login or RefreshStaticInfo into Ctx.folderTableHtml and
        /// Ctx.filesTableHtml. Passing isOffline as onlyUploadInfo makes an offline load stop at
        /// the end of the upload form, since the offline tree already holds folders and files.
        /// </summary>
        private static void ParseStructure()
        {
            Ctx.folderTableHtml = null;
            Ctx.filesTableHtml = null;

            // The context fields are passed as out arguments, so they are set to null at the start
            // of the call and to the found snippets when it ends.
            InternalParseStructure(Ctx.loggedContent, out Ctx.folderTableHtml, out Ctx.filesTableHtml, false, Ctx.isOffline);
        }

        /// <summary>
        /// Walks the page tag by tag through HtmlUtil.LoopHtml, with local variables shared by the
        /// callback. When an element's content matches a header text, the table opened most
        /// recently is marked, and its closing tag cuts the snippet from that &lt;table through
        /// &lt;/table&gt;; two captured tables end the walk. The same walk reads the upload form:
        /// the files div triggers ParseUploadPaths, and the text after its last closing div up to
        /// &lt;/form&gt; gives the upload login and password. Returns false only for null or empty
        /// input; otherwise true, with a missing table left null.
        /// </summary>
        private static bool InternalParseStructure(string htmlContent, out string tableHtmlFolders, out string tableHtmlFiles, bool onlyFolders, bool onlyUploadInfo)
        {
            tableHtmlFolders = null;
            tableHtmlFiles = null;

            if (htmlContent == null || htmlContent.Length == 0)
                return false;

            // Zero doubles as "no table yet": header checks run only once a table has started past
            // offset 0, and nesting is not tracked, so a snippet always starts at the latest
            // <table.
            int lastTableStartIndex = 0;
            bool currentIsFolderTable = false;
            bool currentIsFilesTable = false;
            // Counts captured tables; the walk is cancelled once it reaches 2.
            int complete = 0;

            string folderHTML = null;
            string filesHTML = null;

            int uploadInfoStartIndex = 0;
            int uploadPathsStartIndex = 0;

            UIContext.UpdateStatusText(Resources.STATUS_TEXT_PARSING_TREE_STRUCTURE);

            HtmlUtil.LoopHtml(htmlContent,
                (sender, e) =>
                {
                    if (e.RegexMatch != null)
                    {
                        string element = e.Element;
                        if (element.StartsWith(RS_STRING_HTML_TAG_TABLE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            lastTableStartIndex = e.RegexMatch.Index;
                        }
                        else if (element == RS_STRING_HTML_TAG_TABLE_CLOSE)
                        {
                            // The length covers the close tag too: a table opened at 100 with
                            // </table> at 500 gives 500 - 100 + 8 = 408 characters, positions 100
                            // through 507.
                            string tableHtml = htmlContent.Substring(lastTableStartIndex, e.RegexMatch.Index - lastTableStartIndex + e.Element.Length);
                            if (currentIsFolderTable)
                            {
                                folderHTML = tableHtml;
                                currentIsFolderTable = false;
                                complete++;
                                // CreateNewFolder passes onlyFolders, so the walk ends right after
                                // the folder table.
                                if (onlyFolders)
                                {
                                    e.Cancel = true;
                                }
                            }
                            else if (currentIsFilesTable)
                            {
                                filesHTML = tableHtml;
                                currentIsFilesTable = false;
                                complete++;
                            }
                        }
                        else if (element == Consts.STARTTAG_DIVFILES)
                        {
                            // Remembers where the files div starts so later closing-div and
                            // </form> tags know the upload form has begun; the upload-path block
                            // is read here when IDENT_UPLOAD_PATHS occurs in e.CurrentParsedHtml
                            // after offset 0.
                            uploadInfoStartIndex = e.RegexMatch.Index;
                            uploadPathsStartIndex = e.CurrentParsedHtml.IndexOf(Consts.IDENT_UPLOAD_PATHS);
                            if (uploadPathsStartIndex > 0)
                            {
                                // The slice runs from the IDENT_UPLOAD_PATHS position through the
                                // end of this tag, and the index is set back to 0 after use.
                                string uploadPathsHtml = htmlContent.Substring(uploadPathsStartIndex, e.RegexMatch.Index - uploadPathsStartIndex + e.Element.Length);
                                ParseUploadPaths(uploadPathsHtml);
                                uploadPathsStartIndex = 0;
                            }
                        }
                        else if (element == Consts.ENDTAG_DIV && uploadInfoStartIndex > 0)
                        {
                            // Each closing div after the files div moves the start to just past
                            // itself, so the upload slice begins after the last closing div before
                            // </form>.
                            uploadInfoStartIndex = e.RegexMatch.Index + e.Element.Length;
                        }
                        else if (element == "</form>" && uploadInfoStartIndex > 0)
                        {
                            string uploadInfoHtml = htmlContent.Substring(uploadInfoStartIndex, e.RegexMatch.Index - uploadInfoStartIndex + e.Element.Length);
                            string temp;
                            int startIndex;
                            // The login input name depends on Config.Instance.IsPremium rather
                            // than on the logged account type; once found, the slice is cut at the
                            // position HtmlUtil returns so the password search begins after the
                            // login field.
                            if (HtmlUtil.ParseInputValue(uploadInfoHtml, Config.Instance.IsPremium ? Consts.UPLOAD_LOGIN : Consts.UPLOAD_LOGIN_COLLECTORS, out temp, out startIndex))
                            {
                                Ctx.upload_Login = temp;
                                uploadInfoHtml = uploadInfoHtml.Substring(startIndex, uploadInfoHtml.Length - startIndex);
                            }
                            if (HtmlUtil.ParseInputValue(uploadInfoHtml, Consts.UPLOAD_PASSWORD, out temp))
                            {
                                Ctx.upload_Password = temp;
                            }
                            // Reset to 0 so closing-div and </form> tags after the upload form no
                            // longer count.
                            uploadInfoStartIndex = 0;

                            // With onlyUploadInfo the walk ends here, after the upload data; any
                            // table that closed earlier is still returned.
                            if (onlyUploadInfo)
                            {
                                e.Cancel = true;
                            }
                        }

                        // Header texts are checked on every element while a table is open; the
                        // flag stays set until that table closes and its snippet is taken.
                        if (lastTableStartIndex > 0)
                        {
                            if (string.Compare(e.ContentHtml, RS_STRING_TD_FOLDER_ID, true) == 0)
                            {
                                currentIsFolderTable = true;
                            }
                            else if (string.Compare(e.ContentHtml, RS_STRING_TD_FILES_URL, true) == 0)
                            {
                                currentIsFilesTable = true;
                            }
                        }

                        // Checked on every tag, so the walk stops right after the second captured
                        // table closes, whichever of the two came first.
                        if (complete == 2)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            //------------------------------
            );

            // Written only after the walk, so a marked table whose close tag never came yields
            // null.
            tableHtmlFolders = folderHTML;
            tableHtmlFiles = filesHTML;

            return true;
        }

        /// <summary>
        /// Rebuilds Ctx.uploadPaths from the upload block. Each loop asks HtmlUtil for the onclick
        /// value of the next UPLOAD_MIRROR input; the text between document.ul.action=' and the
        /// next quote is the URL, and the text between document.ul.u.value=' and its quote, minus
        /// "Upload via ", is the name. For onclick
        /// "document.ul.action='u1';document.ul.u.value='Upload via m1'" the entry m1 with URL u1
        /// is added. An input lacking either part adds nothing.
        /// </summary>
        private static void ParseUploadPaths(string html)
        {
            Ctx.uploadPaths.Clear();
            int startIndex;
            string element;
            while (HtmlUtil.ParseInputAttributeValue(html, Consts.UPLOAD_MIRROR, Consts.UPLOAD_ONCLICK, out element, out startIndex))
            {
                string startUrl = "document.ul.action='";
                int index = element.IndexOf(startUrl);
                if (index > -1)
                {
                    index += startUrl.Length;
                    int endIndex = element.IndexOf("'", index);
                    if (endIndex > -1)
                    {
                        var url = element.Substring(index, endIndex - index);
                        string startName = "document.ul.u.value='";
                        // The name is searched only after the end of the URL, so the action must
                        // come first in the onclick text.
                        int nameIndex = element.IndexOf(startName, endIndex);
                        if (nameIndex > -1)
                        {
                            index = nameIndex + startName.Length;
                            endIndex = element.IndexOf("'", index);
                            if (endIndex > -1)
                            {
                                string name = element.Substring(index, endIndex - index);
                                name = name.Replace("Upload via ", string.Empty);
                                Ctx.uploadPaths.Add(name, url);
                            }
                        }
                    }
                }

                // html is cut at the position HtmlUtil returned, so the next search starts after
                // this input; the loop ends when no further input is found.
                html = html.Substring(startIndex, html.Length - startIndex);
            }
        }

        #region Miscellaneous Methods
        /// <summary>
        /// Touch the file (check if file exists) on RS. Request only file headers with status code
        /// </summary>
        /// <param name="file">Specified file which will be checked</param>
        /// <returns>Return true if file was found on RS.</returns>
        public static bool TouchFile(FileInfo file)
        {
            // Checks the file's URL with the saved login cookie; HtmlUtil.TouchFile decides what
            // counts as found.
            return HtmlUtil.TouchFile(file.Url, Ctx.UserLoggedInfo.SavedCookie);
        }

        /// <summary>
        /// Export file list and return in raw format (content of export file). If (md5 = true) function will add extra informations for all files (Size, MD5, KillCode, ...)
        /// </summary>
        /// <param name="md5">Specified if md5 info (and all others) will be extracted/exported</param>
        /// <returns>Content of exported file</returns>
        public static string ExportFileList(bool md5)
        {
            // An empty string, not null, comes back when the status is not OK; otherwise the whole
            // body. The query suffix chooses the plain list or the one with sizes, MD5s and kill
            // codes.
            string content = string.Empty;
            UIContext.UpdateStatusText(Resources.STATUS_TEXT_DOWNLOAD_LIST_MD5);
            HttpWebRequest request;
            HttpWebResponse response = HtmlUtil.HttpGetRequestData(GetLoginUrl(Ctx.UserLoggedInfo.AccountType) + (md5 ? Consts.QS_LOGIN_URL_LIST_MD5 : Consts.QS_LOGIN_URL_LIST), Ctx.UserLoggedInfo.SavedCookie, out request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                content = HtmlUtil.GetStringFromWebResponse(response, true);
            }
            else
            {
                HtmlUtil.CloseResponse(response);
            }

            return content;
        }
        /// <summary>
        /// The plain export split into lines on '\n'; DeleteFiles compares these whole lines with
        /// file URLs to see which files are still on the account. An empty or failed export gives
        /// an empty list, so every URL then counts as gone.
        /// </summary>
        private static List<string> ExportSimpleFileList()
        {
            List<string> list;
            string strList = ExportFileList(false);
            if (strList != null && strList.Length > 0)
            {
                string[] fileUrls = strList.Split('\n');
                list = new List<string>(fileUrls);
            }
            else
            {
                list = new List<string>();
            }
            return list;
        }

        /// <summary>
        /// Export file list with MD5s, Killcodes and extra informations
        /// </summary>
        public static AdvancedFileItemList ExportAdvancedFileList()
        {
            // The first line is a header whose words MD5, Killcode and Filename give fixed column
            // offsets, and each later line is sliced at them. With MD5 at 7, Killcode at 13 and
            // Filename at 24, size is characters 0 to 6, MD5 7 to 12, kill code 13 to 23 and the
            // URL the rest, each trimmed. A line that fails to slice or has a non-integer size is
            // logged and skipped; a failure of the whole export returns the items gathered so far.
            AdvancedFileItemList downloadHelperFileList = new AdvancedFileItemList();

            try
            {
                string list = ExportFileList(true);
                if (list != null && list.Length > 0)
                {
                    List<string> downloadHelperStrList = new List<string>(list.Split('\n'));
                    string descriptions = downloadHelperStrList[0];
                    int md5StartIndex = descriptions.IndexOf("MD5");
                    int killCodeStartIndex = descriptions.IndexOf("Killcode");
                    int fileNameStartIndex = descriptions.IndexOf("Filename");
                    // Dropping the header leaves only data lines; the empty piece after a final
                    // '\n' is skipped below.
                    downloadHelperStrList.RemoveAt(0);
                    foreach (string entry in downloadHelperStrList)
                    {
                        if (entry == string.Empty)
                            continue;
                        try
                        {
                            string fileSizeStr = entry.Substring(0, md5StartIndex).Trim();
                            string md5Str = entry.Substring(md5StartIndex, killCodeStartIndex - md5StartIndex).Trim();
                            string killCodeStr = entry.Substring(killCodeStartIndex, fileNameStartIndex - killCodeStartIndex).Trim();
                            string fileUrl = entry.Substring(fileNameStartIndex).Trim();
                            downloadHelperFileList.Add(new AdvancedFileItem(Convert.ToInt32(fileSizeStr), md5Str, killCodeStr, fileUrl));
                        }
                        catch (Exception ex)
                        {
                            Util.DebugWrite("ExportAdvancedFileList-0", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.DebugWrite("ExportAdvancedFileList", ex);
            }

            return downloadHelperFileList;
        }

        /// <summary>
        /// Fetches the pages after the first one, whose files ParseFiles already read from the
        /// logged page, into the context root folder.
        /// </summary>
        private static void ParseNextPages()
        {
            InternalParseNextPages(Ctx.rootFolder);
        }

        /// <summary>
        /// Starts at page 1 because page 0 is the account page already parsed. Each page is
        /// requested with the saved cookie and skip set to DEFAULT_SKIP_COUNT times the index, its
        /// files table is merged into ownerRootFolder, and the loop goes on only while a page added
        /// exactly DEFAULT_SKIP_COUNT new files. A short last page, a non-OK status or a page of
        /// already known files ends it.
        /// </summary>
        private static void InternalParseNextPages(RootFolder ownerRootFolder)
        {
            int index = 1;
            bool ok;
            UIContext.UpdateStatusText(Resources.STATUS_TEXT_PARSING_MAINFILES_STRUCTURE);
            do
            {
                UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_PARSING_PAGE, index));
                HttpWebRequest request;
                string pageUrl = GetLoginUrl(Ctx.UserLoggedInfo.AccountType) + RS_STRING_URL_SKIP_PARAM;
                HttpWebResponse currResponse = HtmlUtil.HttpGetRequestData(string.Format(pageUrl, Consts.DEFAULT_SKIP_COUNT * index), Ctx.UserLoggedInfo.SavedCookie, out request);

                ok = currResponse.StatusCode == HttpStatusCode.OK;
                if (ok)
                {
                    string currHtml = HtmlUtil.GetStringFromWebResponse(currResponse, true);
                    string folderTableHtml;
                    string filesTableHtml;
                    InternalParseStructure(currHtml, out folderTableHtml, out filesTableHtml, false, false);
                    int filesOldCount = ownerRootFolder.Files.Count;
                    InternalParseFiles(filesTableHtml, ownerRootFolder);
                    int filesNewCount = ownerRootFolder.Files.Count;
                    // Only new URLs raise the count, since InternalParseFiles updates known files
                    // in place; a full page of repeated files therefore stops paging.
                    ok = (filesNewCount - filesOldCount) == Consts.DEFAULT_SKIP_COUNT;
                }
                else
                {
                    HtmlUtil.CloseResponse(currResponse);
                }
                index++;
            } while (ok);
        }
        #endregion

        #region Manage Methods

        /// <summary>
        /// Delete folder and all childs googies on RapidShare
        /// </summary>
        /// <param name="folder">Specified folder info to be deleted on RapidShare</param>
        /// <returns>Return true if successfully deleted</returns>
        public static bool DeleteFolder(FolderInfo folder)
        {
            // One post deletes the folder; success is read from the reply text, not the status
            // alone, and only then is the folder dropped from the local tree.
            bool ok = false;

            UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 1, 1, Consts.DELETE_FOLDER_STEP1));

            //-create http request
            HttpWebRequest request;
            // 0 fills the subfolder-id slot, the value RemoveChildEntities also sends when acting
            // on a top-level folder; the folder id fills both the first and the last slot.
            string postData = string.Format(Consts.DELETE_FOLDER_POST,
                folder.Id, folder.AdminPassword, 0, folder.Nick, folder.Password, folder.Name, folder.Description, folder.Id);
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                ok = Util.StringContains(responseHtml, string.Format(INFO_TEXT_DELETE_OK, folder.Id), true);
                if (ok)
                {
                    Ctx.RootFolder.RemoveFolder(folder.Id);
                }
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Create a new folder on RapidShare
        /// </summary>
        /// <param name="newFolder">Specified folder name and all other informations (we must pass new folder Name for right operation)</param>
        /// <returns>Return true if successfully created</returns>
        public static bool CreateNewFolder(FolderInfo newFolder)
        {
            // Learns the new folder's id by comparison: it notes which folders already bear the
            // requested name, posts the create, parses the folder table of the reply into a
            // scratch root, and takes the first same-name folder whose id was not there before. If
            // two "Docs" folders existed and three come back, the third id is the new one. Id,
            // admin password and URL are copied into newFolder, then UpdateFolder sends its nick,
            // password and description; the new folder is not added to Ctx.rootFolder here.
            bool ok = false;

            UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 1, Consts.CREATEFOLDER_STEPS, Consts.CREATE_FOLDER_STEP1));

            //-store current folders info
            var oldFolders = Ctx.rootFolder.FindFolder(newFolder.Name);

            HttpWebRequest request;
            string postData = string.Format(Consts.NEW_FOLDER_POST, newFolder.Name);

            //-create http request
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(GetLoginUrl(Ctx.UserLoggedInfo.AccountType), postData, Ctx.UserLoggedInfo.SavedCookie, out request);
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 2, Consts.CREATEFOLDER_STEPS, Consts.CREATE_FOLDER_STEP2));
                //-simulate window reload {try find new created folder for ident}
                string folderTableHtml;
                string filesTableHtml;
                // onlyFolders ends the walk after the folder table, the only part needed here.
                InternalParseStructure(responseHtml, out folderTableHtml, out filesTableHtml, true, false);
                RootFolder tmpRootfolder = new RootFolder();
                // temporary keeps InternalParseFolders from clearing filesHaveOwner and from
                // fetching every folder's detail page.
                InternalParseFolders(folderTableHtml, tmpRootfolder, true);

                //-find current folders info
                var res = tmpRootfolder.FindFolder(newFolder.Name);

                // Strictly more same-name folders than before means the create worked; an equal
                // count returns false and skips the update.
                ok = res.Count > oldFolders.Count;
                if (ok)
                {
                    foreach (KeyValuePair<string, FolderInfo> data in res)
                    {
                        if (!oldFolders.ContainsKey(data.Key))
                        {
                            // Name, nick, password and description stay as the caller set them;
                            // only the values the server assigned are copied.
                            newFolder.Id = data.Key;
                            newFolder.AdminPassword = data.Value.AdminPassword;
                            newFolder.Url = data.Value.Url;
                            break;
                        }
                    }

                    UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 3, Consts.CREATEFOLDER_STEPS, Consts.CREATE_FOLDER_STEP3));
                    // The overall result is that of UpdateFolder, so a folder created on the
                    // server but not updated still returns false.
                    ok = UpdateFolder(newFolder);
                }
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Remove all child entities 
        /// </summary>
        /// <param name="entityInfo">FolderInfo or SubFolderInfo which childEntities will be removed</param>
        /// <param name="childEntity">Files or Subfolders to remove</param>
        /// <returns>Return true if all child entities were removed</returns>
        public static bool RemoveChildEntities(IEntityInfo entityInfo, IEntityInfo childEntity)
        {
            // Wraps the single child so both overloads share one request and one check.
            return RemoveChildEntities(entityInfo, new List<IEntityInfo>(new IEntityInfo[] { childEntity }));
        }

        /// <summary>
        /// Remove all child entities 
        /// </summary>
        /// <param name="entityInfo">FolderInfo or SubFolderInfo which childEntities will be removed</param>
        /// <param name="childEntities">Files or Subfolders to remove</param>
        /// <returns>Return true if all child entities were removed</returns>
        public static bool RemoveChildEntities(IEntityInfo entityInfo, List<IEntityInfo> childEntities)
        {
            // A folder target sends its own id and credentials with subfolder id 0; a subfolder
            // target sends its parent's credentials, looked up by OwnerFolder, plus its own id and
            // password. One post removes all children. If a folder reply warns that a subfolder is
            // not empty, each listed subfolder is emptied and the post repeated. The reply is then
            // parsed again and each child checked gone, its owner link removed; the result is that
            // of the last child checked, and the first child still present stops the checks.
            bool ok = false;

            //-entity discover
            FolderInfo folderEntity = entityInfo as FolderInfo;
            SubFolderInfo subfolderEntity = entityInfo as SubFolderInfo;

            string rootFolderId;
            string rootFolderAdminPassword;
            int subfolderId;

            string rootFolderNick;
            string rootFolderPassword;
            string rootFolderName;
            string rootFolderDescription;

            string subfolderPassword;

            if (folderEntity != null)
            {
                rootFolderId = folderEntity.Id;
                rootFolderAdminPassword = folderEntity.AdminPassword;
                subfolderId = 0;

                rootFolderNick = folderEntity.Nick;
                rootFolderPassword = folderEntity.Password;
                rootFolderName = folderEntity.Name;
                rootFolderDescription = folderEntity.Description;

                subfolderPassword = string.Empty;
            }
            else
            {
                // The parent is looked up in Ctx.rootFolder.Folders by the subfolder's OwnerFolder
                // id; its id, admin password and details authenticate the post.
                FolderInfo rootFolderInfo = Ctx.rootFolder.Folders[subfolderEntity.OwnerFolder];

                rootFolderId = rootFolderInfo.Id;
                rootFolderAdminPassword = rootFolderInfo.AdminPassword;
                subfolderId = subfolderEntity.Id;

                rootFolderNick = rootFolderInfo.Nick;
                rootFolderPassword = rootFolderInfo.Password;
                rootFolderName = rootFolderInfo.Name;
                rootFolderDescription = rootFolderInfo.Description;

                subfolderPassword = subfolderEntity.Password;
            }

            StringBuilder sb = new StringBuilder();
            foreach (IEntityInfo child in childEntities)
            {
                string childKey;
                if (child is FileInfo)
                {
                    // Files are keyed by GetFileID and subfolders by their numeric id; any child
                    // that is not a FileInfo is treated as a SubFolderInfo.
                    childKey = (child as FileInfo).GetFileID();
                }
                else
                {
                    var subfolder = child as SubFolderInfo;
                    childKey = subfolder.Id.ToString();
                }
                // A file with id 111 and subfolder 7 give "check_111=on&check_7=on&" before the
                // trailing '&' is cut.
                sb.AppendFormat("{0}{1}=on&", RS_STRING_CHECKBOX_PREFIX, childKey);
            }
            // An empty child list leaves the builder empty, and reading index -1 then throws, so
            // callers pass at least one child.
            if (sb[sb.Length - 1] == '&')
            {
                sb = sb.Remove(sb.Length - 1, 1);
            }

            //-create http request
            HttpWebRequest request;
            // Same slot order as the other folder posts, with the checkbox fields last.
            string postData = string.Format(Consts.REMOVE_CHILDENTITY_POST,
                rootFolderId, rootFolderAdminPassword, subfolderId, rootFolderNick, rootFolderPassword, rootFolderName, rootFolderDescription, subfolderPassword, sb.ToString());
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                if (folderEntity != null)
                {
                    // Only the folder branch checks for the non-empty-subfolder warning; the
                    // subfolder branch handles file children only.
                    bool deleteNotOk = Util.StringContains(responseHtml, Consts.WARNING_CANDELETE_NONEMPTYSUBFOLDER, true);
                    if (deleteNotOk)
                    {
                        //- List files of all subfolders first, then delete subfolder again
                        foreach (IEntityInfo child in childEntities)
                        {
                            if (child is SubFolderInfo)
                            {
                                SubFolderInfo subfolder = child as SubFolderInfo;
                                // Force loading subfolder data if needed
                                subfolder.Files.Clear();
                                // Files was cleared just before this fetch, so the list handed to
                                // the recursive call comes from the server's current page, not the
                                // cached tree.
                                ParseSubFolderDetail(subfolder);
                                // The recursive call removes the subfolder's files through the
                                // subfolder branch; its result is not checked, and the repost
                                // below decides.
                                if (subfolder.Files.Count > 0)
                                    RemoveChildEntities(subfolder, subfolder.GetChildFiles());
                            }
                        }

                        // The same form data is posted again once the subfolders are emptied; if
                        // the warning is still there, or the status is not OK, the method returns
                        // false at once without touching the local tree.
                        htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
                        ok = htmlResponse.StatusCode == HttpStatusCode.OK;
                        if (ok)
                        {
                            responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);
                            ok = !Util.StringContains(responseHtml, Consts.WARNING_CANDELETE_NONEMPTYSUBFOLDER, true);
                        }
                        else
                        {
                            HtmlUtil.CloseResponse(htmlResponse);
                        }
                        // This is last effort (retry before/delete all data)
                        if (!ok)
                            return ok;
                    }

                    // The folder's local children are rebuilt from the reply; with
                    // parseSubfolderDetails set this costs one more request per listed subfolder.
                    folderEntity.Subfolders.Clear();
                    folderEntity.Files.Clear();
                    InternalParseFolderDetail(folderEntity, responseHtml, true, true);

                    foreach (IEntityInfo child in childEntities)
                    {
                        if (child is FileInfo)
                        {
                            FileInfo file = child as FileInfo;
                            // A file counts as removed when its URL is no longer in the folder's
                            // list; the folder id then comes off the file's owners, and when
                            // RemoveOwnerFolder returns true the URL leaves filesHaveOwner.
                            ok = !folderEntity.Files.Contains(file.Url);
                            if (ok)
                            {
                                if (file.RemoveOwnerFolder(folderEntity.Id))
                                {
                                    if (Ctx.HaveFileOwner(file.Url))
                                        Ctx.filesHaveOwner.Remove(file.Url);
                                }
                            }
                        }
                        else
                        {
                            SubFolderInfo subfolder = child as SubFolderInfo;
                            ok = !folderEntity.Subfolders.ContainsKey(subfolder.Id);
                            if (ok)
                            {
                                // Top-level folders are recorded on files by id and subfolders by
                                // FullPath, matching what the detail parsers add, so each file the
                                // removed subfolder listed loses that FullPath in the root file
                                // map.
                                var rootFolderFiles = Ctx.RootFolder.Files;
                                foreach (string file_url in subfolder.Files)
                                {
                                    if (rootFolderFiles.ContainsKey(file_url))
                                    {
                                        FileInfo file = rootFolderFiles[file_url];
                                        if (file.RemoveOwnerFolder(subfolder.FullPath))
                                        {
                                            if (Ctx.HaveFileOwner(file.Url))
                                                Ctx.filesHaveOwner.Remove(file.Url);
                                        }
                                    }
                                }
                            }
                        }

                        // The first child still present ends the loop with false; children checked
                        // before it keep their local updates.
                        if (!ok)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Only the subfolder's file list is rebuilt, from the reply to the post.
                    subfolderEntity.Files.Clear();
                    InternalParseSubFolderDetail(subfolderEntity, responseHtml, false);

                    foreach (IEntityInfo child in childEntities)
                    {
                        if (child is FileInfo)
                        {
                            FileInfo file = child as FileInfo;
                            ok = !subfolderEntity.Files.Contains(file.Url);
                            if (ok)
                            {
                                if (file.RemoveOwnerFolder(subfolderEntity.FullPath))
                                {
                                    if (Ctx.HaveFileOwner(file.Url))
                                        Ctx.filesHaveOwner.Remove(file.Url);
                                }
                            }
                        }

                        if (!ok)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Create a new file link in folder specified
        /// </summary>
        /// <param name="file">Specified file to create new link</param>
        /// <param name="folder">Specified folder to add file link</param>
        /// <returns>Return true if successfully completed</returns>
        public static bool CreateFileLink(FileInfo file, IEntityInfo folder)
        {
            // Wraps the single target in a list for the overload below.
            return CreateFileLink(file, new List<IEntityInfo>(new IEntityInfo[] { folder }));
        }

        /// <summary>
        /// Create a new file link in folder specified (only into classic folders and subfolders ! not in root folder)
        /// </summary>
        /// <param name="file">Specified file to create new link</param>
        /// <param name="folderList">Specified folders to add file link (only FolderInfo and SubFolderInfo pointers are accepted)</param>
        /// <returns>Return true if successfully completed</returns>
        public static bool CreateFileLink(FileInfo file, List<IEntityInfo> folderList)
        {
            // First drops targets that already list the file URL, so only the others get a
            // request; then posts one link request per remaining folder or subfolder,
            // authenticated as in RemoveChildEntities. The result is that of the last request
            // only, and it is false when every target already holds the file, since no request is
            // made then. Each accepted reply is parsed back into the target's file list, where the
            // URL must appear.
            bool ok = false;

            // This list holds the targets that do not yet hold the file. Only
            // those get a request, so duplicate links are not created.
            var foldersMissingFile = new List<IEntityInfo>();
            foreach (IEntityInfo entity in folderList)
            {
                FolderInfo folderInfo = entity as FolderInfo;
                SubFolderInfo subfolderInfo = entity as SubFolderInfo;

                bool alreadyAdded;
                if (folderInfo != null)
                {
                    // The URL is the key in both FolderInfo and SubFolderInfo file lists; any
                    // target that is not a FolderInfo is treated as a SubFolderInfo.
                    alreadyAdded = folderInfo.Files.Contains(file.Url);
                }
                else
                {
                    alreadyAdded = subfolderInfo.Files.Contains(file.Url);
                }

                if (!alreadyAdded)
                {
                    foldersMissingFile.Add(entity);
                }
            }

            foreach (IEntityInfo entity in foldersMissingFile)
            {
                FolderInfo folderInfo = entity as FolderInfo;
                SubFolderInfo subfolderInfo = entity as SubFolderInfo;

                string rootFolderId;
                string rootFolderAdminPassword;
                int subfolderId;
                string rootFolderNick;
                string rootFolderPassword;
                string rootFolderName;
                string rootFolderDescription;
                string subfolderPassword;

                if (folderInfo != null)
                {
                    rootFolderId = folderInfo.Id;
                    rootFolderAdminPassword = folderInfo.AdminPassword;
                    subfolderId = 0;
                    rootFolderNick = folderInfo.Nick;
                    rootFolderPassword = folderInfo.Password;
                    rootFolderName = folderInfo.Name;
                    rootFolderDescription = folderInfo.Description;
                    subfolderPassword = string.Empty;
                }
                else
                {
                    FolderInfo parent = Ctx.rootFolder.Folders[subfolderInfo.OwnerFolder];
                    rootFolderId = parent.Id;
                    rootFolderAdminPassword = parent.AdminPassword;
                    subfolderId = subfolderInfo.Id;
                    rootFolderNick = parent.Nick;
                    rootFolderPassword = parent.Password;
                    rootFolderName = parent.Name;
                    rootFolderDescription = parent.Description;
                    subfolderPassword = subfolderInfo.Password;
                }

                //-create http request
                HttpWebRequest request;
                // The file's URL is sent as it is, while its description is escaped, null becoming
                // empty.
                string postData = string.Format(Consts.CREATE_FILE_LINK_TOFOLDER_POST,
                    rootFolderId, rootFolderAdminPassword, subfolderId, rootFolderNick, rootFolderPassword, rootFolderName, rootFolderDescription, subfolderPassword, file.Url, Uri.EscapeDataString(file.Description ?? string.Empty));
                HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
                if (htmlResponse.StatusCode == HttpStatusCode.OK)
                {
                    //-just extract html-content from response
                    string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                    // A reply reporting an unknown file fails this target; otherwise the target is
                    // refreshed from the same reply.
                    ok = !Util.StringContains(responseHtml, INFO_TEXT_INVALID_FILE_URL, true);
                    if (ok)
                    {
                        if (folderInfo != null)
                        {
                            // try to update folder content
                            folderInfo.Subfolders.Clear();
                            // For a folder, both lists are rebuilt and each subfolder's detail
                            // page fetched again before checking for the URL.
                            folderInfo.Files.Clear();
                            InternalParseFolderDetail(folderInfo, responseHtml, true, true);
                            ok = folderInfo.Files.Contains(file.Url);
                        }
                        else
                        {
                            subfolderInfo.Files.Clear();
                            InternalParseSubFolderDetail(subfolderInfo, responseHtml, false);
                            ok = subfolderInfo.Files.Contains(file.Url);
                        }
                    }
                }
                else
                {
                    HtmlUtil.CloseResponse(htmlResponse);
                }
            }

            return ok;
        }

        /// <summary>
        /// Simple create/add sub folder (can only create a new SubFolder)
        /// </summary>
        /// <param name="parentFolder">Parent folder info, owner of new subfolder</param>
        /// <param name="subFolderInfo">Final sub folder info</param>
        /// <returns>True if done ok</returns>
        public static bool SimpleCreateSubFolder(FolderInfo parentFolder, SubFolderInfo subFolderInfo)
        {
            //-create http request
            HttpWebRequest request;
            // Posts a subfolder create and reports success for any OK reply with a non-empty body;
            // it neither checks that the subfolder appeared nor learns its id or updates the local
            // tree. CreateSubFolder sends the same form and then verifies the result.
            string postData = string.Format(Consts.CREATE_SUBFOLDER_POST,
                parentFolder.Id, parentFolder.AdminPassword, 0, parentFolder.Nick, parentFolder.Password, parentFolder.Name, parentFolder.Description, subFolderInfo.Name, subFolderInfo.Description);
            UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_CREATING_SUBFOLDER, subFolderInfo.Name));
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            bool ok = htmlResponse.StatusCode == HttpStatusCode.OK;
            if (ok)
            {
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);
                ok = !string.IsNullOrEmpty(responseHtml);
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Create new subfolder into parent folder
        /// </summary>
        /// <param name="parentFolder">Parent folder info, owner of new subfolder</param>
        /// <param name="subFolderInfo">Final sub folder info</param>
        /// <returns>Return true if successfully completed</returns>
        public static bool CreateSubFolder(FolderInfo parentFolder, SubFolderInfo subFolderInfo)
        {
            // Uses the same before-and-after comparison as CreateNewFolder, keyed by subfolder id:
            // it notes the same-name subfolders, posts the create, rebuilds the parent from the
            // reply, and adopts the first same-name subfolder whose id is new. The password then
            // goes out in a separate request through UpdateSubfolderPassword and, on success, is
            // copied to the parent's entry.
            bool ok = false;

            //-store current subfolders info to search later by name for new folder
            var oldSubfolders = parentFolder.FindSubFolder(subFolderInfo.Name);

            UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 1, Consts.CREATESUBFOLDER_STEPS, Consts.CREATE_SUBFOLDER_STEP1));

            HttpWebRequest request;
            string postData = string.Format(Consts.CREATE_SUBFOLDER_POST,
                parentFolder.Id, parentFolder.AdminPassword, 0, parentFolder.Nick, parentFolder.Password, parentFolder.Name, parentFolder.Description, subFolderInfo.Name, subFolderInfo.Description);

            //-create http request
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 2, Consts.CREATESUBFOLDER_STEPS, Consts.CREATE_SUBFOLDER_STEP2));
                //-simulate window reload
                parentFolder.Files.Clear();
                // The parent's cached lists are replaced by the reply, with one detail request per
                // subfolder, so the search below sees the server's current subfolders.
                parentFolder.Subfolders.Clear();
                InternalParseFolderDetail(parentFolder, responseHtml, true, true);

                //-find current subfolders info
                var res = parentFolder.FindSubFolder(subFolderInfo.Name);

                // Strictly more same-name subfolders than before means one was created; otherwise
                // false and no password update.
                ok = res.Count > oldSubfolders.Count;
                if (ok)
                {
                    foreach (KeyValuePair<int, SubFolderInfo> data in res)
                    {
                        if (!oldSubfolders.ContainsKey(data.Key))
                        {
                            // The caller's chosen password is saved around AssignFrom and put
                            // back, so step 3 sends that value whatever AssignFrom copies.
                            string tmpPass = subFolderInfo.Password;
                            subFolderInfo.AssignFrom(data.Value);
                            subFolderInfo.Password = tmpPass;
                            break;
                        }
                    }

                    UIContext.UpdateStatusText(string.Format(INFO_TEXT_COMPLETE, 3, Consts.CREATESUBFOLDER_STEPS, Consts.CREATE_SUBFOLDER_STEP3));
                    ok = UpdateSubfolderPassword(parentFolder, subFolderInfo);
                    if (ok)
                    {
                        // The parent's entry parsed from the reply gets the password too, keeping
                        // the tree in step with the server.
                        parentFolder.Subfolders[subFolderInfo.Id].Password = subFolderInfo.Password;
                    }
                }
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Update only the password of a subfolder (SubfolderInfo). Password must be assigned before call this method.
        /// </summary>
        /// <param name="parentFolder">Parent folder</param>
        /// <param name="subFolderInfo">SubFolderInfo which information (password) will be updated onto RapidShare</param>
        /// <returns>Return true if password for subfolder was updated</returns>
        public static bool UpdateSubfolderPassword(FolderInfo parentFolder, SubFolderInfo subFolderInfo)
        {
            // Posts the subfolder's id and new password with the parent's credentials, then parses
            // only the first subfolderpassword input of the reply into a scratch SubFolderInfo.
            // Success means that parsed value equals the requested one exactly, so the caller must
            // set Password before calling.
            bool ok;
            //-create http request
            HttpWebRequest request;
            // Here the subfolder id fills the third slot that folder-level posts fill with 0.
            string postData = string.Format(Consts.UPDATE_SUBFOLDER_PASSNUMBER_POST,
                parentFolder.Id, parentFolder.AdminPassword, subFolderInfo.Id, parentFolder.Nick, parentFolder.Password, parentFolder.Name, parentFolder.Description, subFolderInfo.Password);
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            ok = htmlResponse.StatusCode == HttpStatusCode.OK;
            if (ok)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                SubFolderInfo tempSubFolder = new SubFolderInfo();
                InternalParseSubFolderDetail(tempSubFolder, responseHtml, true);

                ok = tempSubFolder.Password == subFolderInfo.Password;
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Update file description into its folder and internally into file data from root folder
        /// </summary>
        /// <param name="parentEntity">Root folder or SubFolder where we must call update</param>
        /// <param name="file">FileInfo to be updated on RapidShare</param>
        /// <param name="newDescription">New file description</param>
        /// <returns>If ok, return true</returns>
        public static bool UpdateFileDescription(IEntityInfo parentEntity, FileInfo file, string newDescription)
        {
            // Authenticates as RemoveChildEntities does, posts the file's id with the escaped new
            // description, and parses the reply. For a folder the reply goes into a scratch
            // FolderInfo carrying only the real id, so the real folder's lists stay as they are
            // while the shared root file entry still gets the new description and the right owner
            // id; for a subfolder its file list is rebuilt. Success needs the URL in the parsed
            // list and the root file map, with the root entry's description equal to
            // newDescription.
            bool ok;

            //-entity discover
            FolderInfo folderEntity = parentEntity as FolderInfo;
            SubFolderInfo subfolderEntity = parentEntity as SubFolderInfo;

            string rootFolderId;
            string rootFolderAdminPassword;
            int subfolderId;

            string rootFolderNick;
            string rootFolderPassword;
            string rootFolderName;
            string rootFolderDescription;

            string subfolderPassword;

            if (folderEntity != null)
            {
                rootFolderId = folderEntity.Id;
                rootFolderAdminPassword = folderEntity.AdminPassword;
                subfolderId = 0;

                rootFolderNick = folderEntity.Nick;
                rootFolderPassword = folderEntity.Password;
                rootFolderName = folderEntity.Name;
                rootFolderDescription = folderEntity.Description;

                subfolderPassword = string.Empty;
            }
            else
            {
                FolderInfo rootFolderInfo = Ctx.rootFolder.Folders[subfolderEntity.OwnerFolder];

                rootFolderId = rootFolderInfo.Id;
                rootFolderAdminPassword = rootFolderInfo.AdminPassword;
                subfolderId = subfolderEntity.Id;

                rootFolderNick = rootFolderInfo.Nick;
                rootFolderPassword = rootFolderInfo.Password;
                rootFolderName = rootFolderInfo.Name;
                rootFolderDescription = rootFolderInfo.Description;

                subfolderPassword = subfolderEntity.Password;
            }

            //-create http request
            HttpWebRequest request;
            // The file is identified by GetFileID, the same key RemoveChildEntities puts in its
            // checkbox fields.
            string postData = string.Format(Consts.UPDATE_FILE_DESCRIPTION_POST,
                rootFolderId, rootFolderAdminPassword, subfolderId, rootFolderNick, rootFolderPassword, rootFolderName, rootFolderDescription, subfolderPassword, file.GetFileID(), Uri.EscapeDataString(newDescription));
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            ok = htmlResponse.StatusCode == HttpStatusCode.OK;
            if (ok)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                if (folderEntity != null)
                {
                    FolderInfo folderInfo = new FolderInfo();
                    folderInfo.Id = rootFolderId;
                    // parseChilds updates the shared root file entry from the reply; subfolder
                    // detail pages are not fetched.
                    InternalParseFolderDetail(folderInfo, responseHtml, true, false);

                    ok = folderInfo.Files.Contains(file.Url) && Ctx.RootFolder.Files.ContainsKey(file.Url);
                    if (ok)
                    {
                        // Exact, case-sensitive comparison of the stored description with the
                        // requested one.
                        ok = Ctx.RootFolder.Files[file.Url].Description == newDescription;
                    }
                }
                else
                {
                    subfolderEntity.Files.Clear();
                    InternalParseSubFolderDetail(subfolderEntity, responseHtml, false);

                    ok = subfolderEntity.Files.Contains(file.Url) && Ctx.RootFolder.Files.ContainsKey(file.Url);
                    if (ok)
                    {
                        ok = Ctx.RootFolder.Files[file.Url].Description == newDescription;
                    }
                }
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Upadate subfolder info into parent folder specified
        /// </summary>
        /// <param name="parentFolder">Parent folder info (owner of subfolder)</param>
        /// <param name="subFolderInfo">Folder to update</param>
        /// <returns>Return true if successfully updated</returns>
        public static bool UpdateSubFolder(FolderInfo parentFolder, SubFolderInfo subFolderInfo)
        {
            // Posts the parent's credentials with the subfolder's password, id, name and
            // description, then fetches the subfolder page again through ParseSubFolderDetail, a
            // second request that needs the parent in Ctx.rootFolder.Folders. The name and
            // description held before that fetch are compared with the object's values after it.
            bool ok;

            //-create http request
            HttpWebRequest request;
            // The third slot stays 0 here; the subfolder id is sent after its password instead.
            string postData = string.Format(Consts.UPDATE_SUBFOLDER_DETAILS_POST,
                parentFolder.Id, parentFolder.AdminPassword, 0, parentFolder.Nick, parentFolder.Password, parentFolder.Name, parentFolder.Description, subFolderInfo.Password, subFolderInfo.Id, subFolderInfo.Name, subFolderInfo.Description);
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            ok = htmlResponse.StatusCode == HttpStatusCode.OK;
            if (ok)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                string bkpName = subFolderInfo.Name;
                string bkpDesc = subFolderInfo.Description;

                subFolderInfo.Files.Clear();
                ParseSubFolderDetail(subFolderInfo);

                ok = bkpName == subFolderInfo.Name && bkpDesc == subFolderInfo.Description;
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Update folder info from RapidShare
        /// </summary>
        /// <param name="folderInfo">FolderInfo data for update</param>
        /// <returns>Return true if updated OK</returns>
        public static bool UpdateFolder(FolderInfo folderInfo)
        {
            // Posts the folder's nick, password, name and description with its admin password,
            // then parses only the first two tables of the reply into a scratch folder. Nick, name
            // and password must match exactly; the description is compared after ToLower, so a
            // reply "my files" matches "My Files" for the description only.
            bool ok;

            HttpWebRequest request;
            string postData = string.Format(Consts.UPDATE_FOLDER_DETAILS_POST,
                folderInfo.Id, folderInfo.AdminPassword, 0, folderInfo.Nick, folderInfo.Password, folderInfo.Name, folderInfo.Description);
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            ok = htmlResponse.StatusCode == HttpStatusCode.OK;
            if (ok)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                FolderInfo tempFolder = new FolderInfo();
                InternalParseFolderDetail(tempFolder, responseHtml, false, false);
                ok = tempFolder.Nick == folderInfo.Nick && tempFolder.Name == folderInfo.Name && tempFolder.Password == folderInfo.Password
                    && tempFolder.Description.ToLower() == folderInfo.Description.ToLower();
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }

            return ok;
        }

        /// <summary>
        /// Delete file into root folder
        /// </summary>
        /// <param name="file">File with killcode to delete</param>
        /// <returns>Return true if file was deleted</returns>
        public static bool DeleteFile(FileInfo file)
        {
            // Wraps the single file for DeleteFiles.
            return DeleteFiles(new List<FileInfo>(new FileInfo[] { file }));
        }

        /// <summary>
        /// First assign all killcodes, then send files to server with remove on rapidshare
        /// Files without killcodes will be removed safely from any folder/subfolder
        /// </summary>
        /// <param name="files">All files which killcodes must be removed</param>
        /// <returns>Return true if all files successfully defined into server to be killed</returns>
        public static bool DeleteFiles(List<FileInfo> files)
        {
            // Files are split by kill code. Those without one are unlinked from every owner folder
            // and dropped locally. Those with one are deleted together in one post to the account
            // page with the saved cookie, checked against a fresh plain export, and dropped
            // locally. ok starts true and is ANDed per file; the kill-code post runs only if every
            // file without a code lost all its owners.
            bool ok = true;

            List<IEntityInfo> killcodeLessFiles = new List<IEntityInfo>();
            List<IEntityInfo> killcodeFiles = new List<IEntityInfo>();

            //-we dont have killcode? only for file stuffs
            foreach (FileInfo file in files)
            {
                // A null kill code selects the unlinking path; an empty string still counts as a
                // code.
                if (file.KillCode == null)
                {
                    killcodeLessFiles.Add(file);
                }
                else
                {
                    killcodeFiles.Add(file);
                }
            }

            // Remove all killcodeless files first (one by one)
            if (killcodeLessFiles.Count > 0)
            {
                foreach (FileInfo file in killcodeLessFiles)
                {
                    // The pass count is fixed at the starting number of owners and each pass reads
                    // owner 0, so progress depends on RemoveChildEntities taking that owner off
                    // the file through RemoveOwnerFolder; an owner that stays is tried again on
                    // the next pass.
                    for (int i = 0, j = file.OwnerFolders.Count; i < j; i++)
                    {
                        IEntityInfo parentEntity = file.GetOwnerFolderEntityInfo(0);
                        // An owner that does not resolve to an entity is skipped and so stays on
                        // the list.
                        if (parentEntity != null)
                            RemoveChildEntities(parentEntity, file);
                    }

                    // A file counts as unlinked only when no owner remains; one failure makes ok
                    // false for the whole call and blocks the kill-code step.
                    bool removed = file.OwnerFolders.Count == 0; // if all owner removed => ok
                    ok &= removed;
                    if (removed)
                    {
                        // file was not deleted on RS (will be reported on offline tree as dead link)
                        if (Ctx.rootFolder.ContainFile(file.Url))
                        {
                            Ctx.rootFolder.RemoveFile(file.Url);
                        }
                        if (Ctx.HaveFileOwner(file.Url))
                            Ctx.filesHaveOwner.Remove(file.Url);
                    }
                }
            }

            //-remove files with killcodes from server
            if (ok && killcodeFiles.Count > 0)
            {
                // Kill codes become form fields: codes A and B give "A=on&B=on" once the last '&'
                // is cut.
                StringBuilder killcodes = new StringBuilder();
                foreach (FileInfo file in killcodeFiles)
                {
                    killcodes.AppendFormat("{0}=on&", file.KillCode);
                }

                //-remove last ampersand char
                if (killcodes[killcodes.Length - 1] == '&')
                {
                    killcodes = killcodes.Remove(killcodes.Length - 1, 1);
                }

                //-create http request
                HttpWebRequest request;
                string postData = string.Format(Consts.DELETE_FILE_POST, killcodes.ToString());
                // Unlike the folder posts this goes to the account page and carries the saved
                // login cookie.
                HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(GetLoginUrl(Ctx.UserLoggedInfo.AccountType), postData, Ctx.UserLoggedInfo.SavedCookie, out request);
                ok = htmlResponse.StatusCode == HttpStatusCode.OK;
                if (ok)
                {
                    //-just extract html-content from response
                    string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                    // Verify if files are really removed
                    if (killcodeFiles.Count > 0)
                    {
                        // A second request exports the plain list; a file counts as deleted when
                        // its URL is no longer a line of it.
                        List<string> fileList = ExportSimpleFileList(); // Export list with simple file informations to examine

                        // Clear childs from parents
                        foreach (FileInfo file in killcodeFiles)
                        {
                            // Once one URL is still listed, ok stays false, and the files after it
                            // are left in the local tree even if they are gone.
                            ok &= !fileList.Contains(file.Url);
                            if (ok)
                            {
                                for (int i = 0; i < file.OwnerFolders.Count; i++)
                                {
                                    // Owners resolve by index; only those that are IFolderInfo
                                    // lose the URL from their Files list.
                                    IFolderInfo parentFolder = file.GetOwnerFolderEntityInfo(i) as IFolderInfo;
                                    if(parentFolder != null)
                                        parentFolder.Files.Remove(file.Url);
                                }

                                if (Ctx.rootFolder.ContainFile(file.Url))
                                {
                                    Ctx.rootFolder.RemoveFile(file.Url);
                                }
                                if (Ctx.HaveFileOwner(file.Url))
                                    Ctx.filesHaveOwner.Remove(file.Url);
                            }
                        }
                    }

                    // The reply is an account page, so its footer refreshes the static account
                    // data.
                    InternalParseStaticInfo(responseHtml); // Parse user account information
                }
                else
                {
                    HtmlUtil.CloseResponse(htmlResponse);
                }
            }

            return ok;
        }
        #endregion

        #region Folders
        /// <summary>
        /// Non-temporary parse: it clears filesHaveOwner and fetches each folder's detail page,
        /// which refills it.
        /// </summary>
        private static void ParseFolders()
        {
            InternalParseFolders(Ctx.folderTableHtml, Ctx.rootFolder, false);
        }

        /// <summary>
        /// Row 0 is the header and is skipped; each later row becomes a FolderInfo from five
        /// columns: 0 the id inside &lt;u&gt;, 1 the link text of the &lt;a&gt; (not its href), 2
        /// the name and 3 the description as raw cell text, 4 the adminpassword input value. At
        /// &lt;/tr&gt; the folder is added under its id, and unless temporary its detail page is
        /// fetched at once, one request per folder.
        /// </summary>
        private static void InternalParseFolders(string tableHtmlFolders, RootFolder topLevelFolder, bool temporary)
        {
            if (tableHtmlFolders == null || tableHtmlFolders.Length == 0)
                return;

            if (!temporary)
            {
                // Cleared here because the detail fetches below add every file URL they meet back
                // into it.
                Ctx.filesHaveOwner.Clear();
            }

            int row = 0;
            bool isInRow = false;
            // -1 until the first <td of a row; col is raised on each <td, so the first cell is
            // column 0.
            int col = -1;
            int identStartIndex = 0;
            int startTDindex = 0;
            FolderInfo folderInfo = null;

            UIContext.UpdateStatusText(Resources.STATUS_TEXT_PARSING_MAINFOLDERS_STRUCTURE);

            HtmlUtil.LoopHtml(tableHtmlFolders,
                (sender, e) =>
                {
                    if (e.RegexMatch != null)
                    {
                        string element = e.Element;
                        if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_ROW, StringComparison.CurrentCultureIgnoreCase))
                        {
                            isInRow = true;
                            col = -1;
                        }
                        else if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_ROW_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            if (row > 0 && isInRow)
                            {
                                topLevelFolder.Folders.Add(folderInfo.Id, folderInfo);

                                if (!temporary)
                                {
                                    ParseFolderDetail(folderInfo);
                                }

                                folderInfo = null;
                            }
                            row++;
                            isInRow = false;
                        }

                        if (row > 0 && isInRow)
                        {
                            // Created at the first tag inside a data row and handed over at </tr>,
                            // after which it is set back to null.
                            if (folderInfo == null)
                            {
                                folderInfo = new FolderInfo();
                            }

                            if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_COL, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Points just past the opening td tag; columns 2 and 3 take
                                // everything from here to </td>, inner markup included.
                                startTDindex = e.RegexMatch.Index + e.Element.Length;
                                col++;
                            }

                            if (col == 0)
                            {
                                if (string.Compare(element, RS_STRING_HTML_TAG_UNDERLINE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    // For "<td><u> 12345 </u></td>" the id becomes "12345" after
                                    // trimming.
                                    identStartIndex = e.RegexMatch.Index + e.Element.Length;
                                }
                                else if (string.Compare(element, RS_STRING_HTML_CLOSE_TAG_UNDERLINE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    folderInfo.Id = tableHtmlFolders.Substring(identStartIndex, e.RegexMatch.Index - identStartIndex).Trim();
                                }
                            }
                            else if (col == 1)
                            {
                                if (element.StartsWith(RS_STRING_HTML_TAG_A_HREF, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    identStartIndex = e.RegexMatch.Index + e.Element.Length;
                                }
                                else if (string.Compare(element, RS_STRING_HTML_CLOSE_TAG_A_HREF, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    folderInfo.Url = tableHtmlFolders.Substring(identStartIndex, e.RegexMatch.Index - identStartIndex).Trim();
                                }
                            }
                            else if (col == 2)
                            {
                                if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_COL_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    folderInfo.Name = tableHtmlFolders.Substring(startTDindex, e.RegexMatch.Index - startTDindex).Trim();
                                }
                            }
                            else if (col == 3)
                            {
                                if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_COL_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    folderInfo.Description = tableHtmlFolders.Substring(startTDindex, e.RegexMatch.Index - startTDindex).Trim();
                                }
                            }
                            else if (col == 4)
                            {
                                string temp;
                                // Each tag in column 4 is tried as an input named adminpassword; a
                                // later match overwrites an earlier one.
                                if (HtmlUtil.ParseInputValue(element, RS_FOLDER_ADMIN_PASSWORD_TAG, out temp))
                                {
                                    folderInfo.AdminPassword = temp;
                                }
                            }
                        }
                    }
                }
            //-------------------------------
            );
        }

        /// <summary>
        /// Parse folder details, parse childs too
        /// </summary>
        /// <param name="folderInfo">FolderInfo to parse</param>
        public static void ParseFolderDetail(FolderInfo folderInfo)
        {
            // Posts the folder id and admin password and parses the reply with children and
            // subfolder details, so one call costs one request plus one per subfolder. A non-OK
            // reply leaves the folder unchanged, and existing Files and Subfolders entries are not
            // cleared first.
            UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_DOWNLOADING_DATA_FOLDER, folderInfo.Name, folderInfo.Id));

            //-create http request
            HttpWebRequest request;
            string postData = string.Format(Consts.FOLDER_ADMIN_POST, folderInfo.Id, folderInfo.AdminPassword);
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);

                InternalParseFolderDetail(folderInfo, responseHtml, true, true);
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }
        }

        /// <summary>
        /// Counts &lt;table openings to know which part of the page a tag belongs to: table 0 holds
        /// the nick and folder password inputs, table 1 the name and headline, table 2 the child
        /// list, whose first &lt;/table&gt; ends the walk. Child rows after the header row are read
        /// cell by cell into a FileInfo or SubFolderInfo and committed at &lt;/tr&gt;: files join
        /// the shared root file map with this folder's id as owner, subfolders go in under their
        /// id. Without parseChilds the walk stops at the first tag of table 2.
        /// </summary>
        private static void InternalParseFolderDetail(FolderInfo folderInfo, string folderDetailHtml, bool parseChilds, bool parseSubfolderDetails)
        {
            int tableIdx = -1;
            int row = 0;
            bool isInRow = false;
            int col = -1;
            int startTDindex = 0;
            string TDcontent = null;
            IEntityInfo currentEntity = null;
            bool exit = false;

            UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_PARSING_FOLDER_DATA, folderInfo.Name, folderInfo.Id));

            HtmlUtil.LoopHtml(folderDetailHtml,
                (sender, e) =>
                {
                    if (e.RegexMatch != null)
                    {
                        string element = e.Element;
                        if (element.StartsWith(RS_STRING_HTML_TAG_TABLE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            tableIdx++;
                        }

                        if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            if (tableIdx == 2)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (tableIdx == 0)
                        {
                            string temp;
                            // Each tag sets at most one field and returns, so the later checks are
                            // skipped for it.
                            if (HtmlUtil.ParseInputValue(element, RS_FOLDER_CHANGES_NICK_TAG, out temp))
                            {
                                folderInfo.Nick = temp;
                                return;
                            }
                            if (HtmlUtil.ParseInputValue(element, RS_FOLDER_CHANGES_FOLDER_PASSWORD_TAG, out temp))
                            {
                                folderInfo.Password = temp;
                                return;
                            }
                        }
                        else if (tableIdx == 1)
                        {
                            string temp;
                            if (HtmlUtil.ParseInputValue(element, RS_FOLDER_CHANGES_FOLDER_NAME_TAG, out temp))
                            {
                                folderInfo.Name = temp;
                                return;
                            }
                            if (HtmlUtil.ParseInputValue(element, RS_FOLDER_CHANGES_FOLDER_HEADLINE_TAG, out temp))
                            {
                                folderInfo.Description = temp;
                                return;
                            }
                        }
                        else if (tableIdx == 2)
                        {
                            if (parseChilds)
                            {
                                if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_ROW, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    isInRow = true;
                                    col = -1;
                                }
                                else if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_ROW_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    if (row > 0 && isInRow)
                                    {
                                        // When no entity has been built by the end of a data row,
                                        // the walk stops and exit blocks any further cell
                                        // handling.
                                        if (currentEntity == null)
                                        {
                                            exit = true;
                                            e.Cancel = true;
                                        }
                                        else
                                        {
                                            switch (currentEntity.EntityType)
                                            {
                                                case EntityInfoType.File:
                                                    FileInfo file = (FileInfo)currentEntity;
                                                    // A URL already in the root map keeps its single
                                                    // FileInfo: the row's upload time, status, color,
                                                    // size and description are copied onto it and this
                                                    // folder id is added once as owner. A new URL makes
                                                    // this row's object the shared root entry. Either
                                                    // way the URL joins filesHaveOwner.
                                                    if (Ctx.rootFolder.ContainFile(file.Url))
                                                    {
                                                        FileInfo rootFolderFile = Ctx.rootFolder.Files[file.Url];
                                                        rootFolderFile.UploadTime = file.UploadTime;
                                                        rootFolderFile.Status = file.Status;
                                                        rootFolderFile.StatusColor = file.StatusColor;
                                                        rootFolderFile.Size = file.Size;
                                                        rootFolderFile.Description = file.Description;

                                                        if (!rootFolderFile.OwnerFolders.Contains(folderInfo.Id))
                                                        {
                                                            rootFolderFile.OwnerFolders.Add(folderInfo.Id);
                                                        }

                                                        folderInfo.Files.Add(rootFolderFile.Url);
                                                    }
                                                    else
                                                    {
                                                        if (!file.OwnerFolders.Contains(folderInfo.Id))
                                                        {
                                                            file.OwnerFolders.Add(folderInfo.Id);
                                                        }

                                                        folderInfo.Files.Add(file.Url);
                                                        Ctx.rootFolder.AddFile(file.Url, file);
                                                    }
                                                    if (!Ctx.filesHaveOwner.Contains(file.Url))
                                                    {
                                                        Ctx.filesHaveOwner.Add(file.Url);
                                                    }
                                                    break;
                                                case EntityInfoType.Subfolder:
                                                    SubFolderInfo subFolder = (SubFolderInfo)currentEntity;
                                                    // Subfolders are keyed by their numeric id.
                                                    folderInfo.Subfolders.Add(subFolder.Id, subFolder);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }

                                    }
                                    row++;
                                    isInRow = false;
                                }

                                if (row > 0 && isInRow && !exit)
                                {
                                    if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_COL, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        startTDindex = e.RegexMatch.Index + e.Element.Length;
                                    }

                                    if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_COL_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                    {
                                        // Unlike InternalParseFolders, col rises at </td>, so
                                        // right after the first </td> col is 0 and TDcontent holds
                                        // that first cell.
                                        TDcontent = e.CurrentParsedHtml.Substring(startTDindex, e.RegexMatch.Index - startTDindex).Trim();
                                        col++;
                                    }

                                    // TDcontent is set only at a </td> and cleared after use, so
                                    // each cell is handled once and every other tag returns here.
                                    if (TDcontent == null)
                                    {
                                        return;
                                    }

                                    //  (v1.2) Lock refreshing tree when we work on folder with delete/create checkboxes
                                    if (col == 0)
                                    {
                                        // A delete-confirmation checkbox in the first cell stops
                                        // the walk before this row is committed.
                                        if (Util.StringContains(TDcontent, RS_STRING_CHECKBOX_SPECIAL, true))
                                        {
                                            e.Cancel = true;
                                        }
                                    }
                                    else if (col == 1)
                                    {
                                        string[] preNameSplitted = TDcontent.Split(new string[] { RS_STRING_HTML_TAG_BR }, StringSplitOptions.RemoveEmptyEntries);
                                        // Index 1 of the <br>-split cell is taken as the description. A
                                        // cell with fewer than two parts throws.
                                        string description = preNameSplitted[1];

                                        string url;
                                        // A browse input means a subfolder row; otherwise a cell
                                        // starting with "<a href=" is a file row, and any other
                                        // cell builds nothing.
                                        if (HtmlUtil.ParseInputValue(TDcontent, RS_SUBFOLDER_BROWSE_TAG, out url))
                                        {
                                            int lastIndex = url.LastIndexOf(RS_SUBFOLDER_BROWSE_ID, StringComparison.CurrentCultureIgnoreCase);
                                            string subFolderName = url.Substring(0, lastIndex).Trim();
                                            int startIndex = RS_SUBFOLDER_BROWSE_ID.Length;
                                            // The subfolder ID is the text after the last "ID=" in
                                            // the browse value. The text before it is kept as the
                                            // subfolder name.
                                            string id = url.Substring(lastIndex + startIndex, url.Length - lastIndex - startIndex);
                                            // For browse value "Docs ID=42", "ID=" is at 5, the
                                            // name is "Docs" and the id text "42" starts at 5 + 3
                                            // = 8; a value without "ID=" or with non-digit id text
                                            // throws.
                                            currentEntity = new SubFolderInfo(subFolderName, description, Convert.ToInt32(id), url);
                                            (currentEntity as SubFolderInfo).OwnerFolder = folderInfo.Id;

                                            // Each subfolder found this way costs one detail
                                            // request, which fills its file list.
                                            if (parseSubfolderDetails)
                                                ParseSubFolderDetail(currentEntity as SubFolderInfo);
                                        }
                                        else if (TDcontent.StartsWith(RS_STRING_HTML_TAG_A_HREF, StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            // The URL is taken from after the quote that follows
                                            // "<a href=": for <a href="a/b/file.zip"> the quotes
                                            // sit at 8 and 21, the URL is the 12 characters from
                                            // 9, "a/b/file.zip", and the file name is "file.zip".
                                            int startIndex = RS_STRING_HTML_TAG_A_HREF.Length;
                                            int endIndex = TDcontent.IndexOf(RS_STRING_QUOTE, startIndex + 1, StringComparison.CurrentCultureIgnoreCase);
                                            url = TDcontent.Substring(startIndex + 1, endIndex - startIndex - 1);
                                            int lastParamIndex = url.LastIndexOf("/", StringComparison.CurrentCultureIgnoreCase);
                                            // The file name is the last segment of the URL after the
                                            // final '/'.
                                            string fileName = url.Substring(lastParamIndex + 1, url.Length - lastParamIndex - 1);
                                            currentEntity = new FileInfo(fileName, description, url);
                                        }
                                    }
                                    else if (col == 2)
                                    {
                                        // A date split across lines is rejoined with spaces, so
                                        // "<day><br><time>" becomes "<day> <time>", then parsed
                                        // with the current culture; unparseable text gives
                                        // DateTime.MinValue.
                                        string[] dateSplitted = TDcontent.Split(new string[] { RS_STRING_HTML_TAG_BR }, StringSplitOptions.RemoveEmptyEntries);
                                        string dateStr = string.Join(" ", dateSplitted);

                                        var baseEntity = (BasicEntityInfo)currentEntity;

                                        try
                                        {
                                            baseEntity.UploadTime = Convert.ToDateTime(dateStr);
                                        }
                                        catch (Exception)
                                        {
                                            baseEntity.UploadTime = DateTime.MinValue;
                                        }
                                    }
                                    else if (col == 3)
                                    {
                                        if (currentEntity.EntityType == EntityInfoType.Subfolder)
                                        {
                                            int fileSize, fileCount;
                                            string statusColor, status, password;
                                            // Subfolder cells start with a file count, so they are
                                            // parsed with supportFileCount; only subfolders take a
                                            // password from the status text.
                                            ParseFolderDetailItem(TDcontent, true, out fileSize, out fileCount, out statusColor, out status, out password);
                                            SubFolderInfo subFolder = (SubFolderInfo)currentEntity;
                                            subFolder.Status = status;
                                            subFolder.StatusColor = statusColor;
                                            subFolder.Size = fileSize;
                                            subFolder.Password = password;
                                        }
                                        else
                                        {
                                            int fileSize, fileCount;
                                            string statusColor, status, password;
                                            ParseFolderDetailItem(TDcontent, false, out fileSize, out fileCount, out statusColor, out status, out password);
                                            FileInfo file = (FileInfo)currentEntity;
                                            file.Status = status;
                                            file.StatusColor = statusColor;
                                            file.Size = fileSize;
                                        }
                                    }

                                    // Cleared so tags up to the next </td> do nothing.
                                    TDcontent = null;

                                    return;
                                }
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                }
            //-------------------------------
            );
        }

        /// <summary>
        /// Splits a size and status cell at &lt;br&gt;: with supportFileCount the parts are file
        /// count, size and status, otherwise size and status. For the status "&lt;font
        /// color="red"&gt;Password abc&lt;/font&gt;" the color is "red", the status text starts two
        /// characters after the closing quote and ends at &lt;/font&gt;, giving "Password abc", and
        /// text containing "Password" is split at its first space into status "Password" and
        /// password "abc". Fewer parts than expected, or a count with no space, throws.
        /// </summary>
        private static void ParseFolderDetailItem(string TDcontent, bool supportFileCount, out int size, out int fileCount, out string statusColor, out string status, out string password)
        {
            UIContext.UpdateStatusText(Resources.STATUS_TEXT_PARSING_ADVANCED_INFORMATION);

            string[] contentSplitted = TDcontent.Split(new string[] { RS_STRING_HTML_TAG_BR }, StringSplitOptions.RemoveEmptyEntries);
            fileCount = 0;
            string filesStr = string.Empty;
            password = string.Empty;
            string statusContent;

            if (supportFileCount)
            {
                filesStr = contentSplitted[0];
                // The KB suffix is removed before Util.StrToInt, so the size stays in the
                // kilobytes the page shows; "2048 KB" becomes "2048 " before conversion.
                size = Util.StrToInt(contentSplitted[1].Replace("KB", string.Empty));
                statusContent = contentSplitted[2];
            }
            else
            {
                size = Util.StrToInt(contentSplitted[0].Replace("KB", string.Empty));
                statusContent = contentSplitted[1];
            }

            if (supportFileCount)
            {
                // The count is the text before the first space, 3 for "3 files".
                fileCount = Convert.ToInt32(filesStr.Substring(0, filesStr.IndexOf(" ")));
            }
            int lastIndex = statusContent.IndexOf(RS_FOLDER_DETAIL_STATUS_COLOR_START, StringComparison.CurrentCultureIgnoreCase) + RS_FOLDER_DETAIL_STATUS_COLOR_START.Length;
            int lastQuotes = statusContent.IndexOf(RS_STRING_QUOTE, lastIndex);
            statusColor = statusContent.Substring(lastIndex, lastQuotes - lastIndex);
            int lastTagBrackets = statusContent.IndexOf(RS_STRING_HTML_CLOSE_FONT_TAG, StringComparison.CurrentCultureIgnoreCase);
            status = statusContent.Substring(lastQuotes + 2, lastTagBrackets - lastQuotes - 2);
            if (Util.StringContains(status, RS_FOLDER_DETAIL_STATUS_PASSWORD, true))
            {
                lastIndex = status.IndexOf(" ");
                password = status.Substring(lastIndex + 1, status.Length - lastIndex - 1);
                status = status.Substring(0, lastIndex);
            }
        }

        /// <summary>
        /// Parse subfolder details
        /// </summary>
        /// <param name="subFolderInfo">Subfolder to parse detailed informations</param>
        public static void ParseSubFolderDetail(SubFolderInfo subFolderInfo)
        {
            // Posts the parent's id and admin password with the subfolder's id and FullIdent, then
            // reads the reply's file list into subFolderInfo. The parent must already sit in
            // Ctx.rootFolder.Folders under OwnerFolder. Files is not cleared here;
            // RemoveChildEntities and UpdateSubFolder clear it before calling.
            UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_DOWNLOADING_DATA_SUBFOLDER, subFolderInfo.FullIdent));

            //-create http request
            HttpWebRequest request;
            FolderInfo parentFolder = Ctx.rootFolder.Folders[subFolderInfo.OwnerFolder];
            string postData = string.Format(Consts.SUBFOLDER_ADMIN_POST, parentFolder.Id, parentFolder.AdminPassword, subFolderInfo.Id, subFolderInfo.FullIdent);
            HttpWebResponse htmlResponse = HtmlUtil.HttpPostRequestData(RS_FOLDER_CHANGES_URI, postData, out request);
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);
                InternalParseSubFolderDetail(subFolderInfo, responseHtml, false);
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }
        }

        /// <summary>
        /// Takes the subfolder password from the first subfolderpassword input anywhere in the
        /// page, stopping there when parseOnlyPassword is set. Tags of tables 0 and 1 are otherwise
        /// ignored; in table 2 each data row with a link becomes a FileInfo merged into the root
        /// file map with the subfolder's FullPath as owner, and the first &lt;/table&gt; met there
        /// ends the walk.
        /// </summary>
        private static void InternalParseSubFolderDetail(SubFolderInfo subFolderInfo, string folderDetailHtml, bool parseOnlyPassword)
        {
            int tableIdx = -1;
            int row = 0;
            bool isInRow = false;
            int col = -1;
            int startTDindex = 0;
            string TDcontent = null;
            FileInfo currentFile = null;
            bool breakLoop = false;
            bool passwordParsed = false;

            UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_PARSING_SUBFOLDER_DATA, subFolderInfo.FullIdent));

            HtmlUtil.LoopHtml(folderDetailHtml,
                (sender, e) =>
                {
                    if (e.RegexMatch != null)
                    {
                        string element = e.Element;
                        if (element.StartsWith(RS_STRING_HTML_TAG_TABLE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            tableIdx++;
                        }
                        string temp;
                        // passwordParsed keeps later inputs with the same name from overwriting
                        // the first value.
                        if (!passwordParsed && HtmlUtil.ParseInputValue(element, RS_SUBFOLDER_CHANGES_SUB_FOLDERPASSWORD_TAG, out temp))
                        {
                            subFolderInfo.Password = temp;
                            passwordParsed = true;
                            if (parseOnlyPassword)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }

                        if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            if (tableIdx == 2)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else
                        {
                            if (tableIdx == 0)
                            {
                                return;
                            }
                            else if (tableIdx == 1)
                            {
                                return;
                            }
                            else if (tableIdx == 2)
                            {
                                if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_ROW, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    isInRow = true;
                                    col = -1;
                                }
                                else if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_ROW_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    if (row > 0 && isInRow)
                                    {
                                        // Same merge as the folder parser, but owners are recorded
                                        // by FullPath, the key RemoveChildEntities takes off
                                        // again.
                                        if (currentFile != null)
                                        {
                                            if (Ctx.rootFolder.ContainFile(currentFile.Url))
                                            {
                                                FileInfo rootFolderFile = Ctx.rootFolder.Files[currentFile.Url];
                                                rootFolderFile.UploadTime = currentFile.UploadTime;
                                                rootFolderFile.Status = currentFile.Status;
                                                rootFolderFile.StatusColor = currentFile.StatusColor;
                                                rootFolderFile.Size = currentFile.Size;
                                                rootFolderFile.Description = currentFile.Description;

                                                if (!rootFolderFile.OwnerFolders.Contains(subFolderInfo.FullPath))
                                                {
                                                    rootFolderFile.OwnerFolders.Add(subFolderInfo.FullPath);
                                                }

                                                subFolderInfo.Files.Add(rootFolderFile.Url);
                                            }
                                            else
                                            {
                                                if (!currentFile.OwnerFolders.Contains(subFolderInfo.FullPath))
                                                {
                                                    currentFile.OwnerFolders.Add(subFolderInfo.FullPath);
                                                }

                                                subFolderInfo.Files.Add(currentFile.Url);
                                                Ctx.rootFolder.AddFile(currentFile.Url, currentFile);
                                            }
                                            if (!Ctx.filesHaveOwner.Contains(currentFile.Url))
                                            {
                                                Ctx.filesHaveOwner.Add(currentFile.Url);
                                            }
                                        }
                                        else
                                        {
                                            // A data row that ends before any file has been built
                                            // stops the walk; breakLoop keeps later tags out of
                                            // cell handling.
                                            e.Cancel = true;
                                            breakLoop = true;
                                        }
                                    }
                                    row++;
                                    isInRow = false;
                                }

                                if (row > 0 && isInRow && !breakLoop)
                                {
                                    if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_COL, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        startTDindex = e.RegexMatch.Index + e.Element.Length;
                                    }

                                    if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_COL_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                                    {
                                        TDcontent = e.CurrentParsedHtml.Substring(startTDindex, e.RegexMatch.Index - startTDindex).Trim();
                                        col++;
                                    }

                                    if (TDcontent == null)
                                    {
                                        return;
                                    }

                                    // v1.2 Lock refreshing tree when we work on folder with delete/create checkboxes
                                    if (col == 0)
                                    {
                                        if (Util.StringContains(TDcontent, RS_STRING_CHECKBOX_SPECIAL, true))
                                        {
                                            e.Cancel = true;
                                        }
                                    }
                                    else if (col == 1)
                                    {
                                        string[] preNameSplitted = TDcontent.Split(new string[] { RS_STRING_HTML_TAG_BR }, StringSplitOptions.RemoveEmptyEntries);
                                        string description = preNameSplitted[1];

                                        // Only a cell starting with a link builds a file;
                                        // subfolder pages are read for files alone.
                                        if (TDcontent.StartsWith(RS_STRING_HTML_TAG_A_HREF, StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            int startIndex = RS_STRING_HTML_TAG_A_HREF.Length;
                                            int endIndex = TDcontent.IndexOf(RS_STRING_QUOTE, startIndex + 1);
                                            string url = TDcontent.Substring(startIndex + 1, endIndex - startIndex - 1);
                                            int lastParamIndex = url.LastIndexOf("/");
                                            string fileName = url.Substring(lastParamIndex + 1, url.Length - lastParamIndex - 1);
                                            currentFile = new FileInfo(fileName, description, url);
                                        }
                                    } 
                                    else if (col == 2)
                                    {
                                        string[] dateSplitted = TDcontent.Split(new string[] { RS_STRING_HTML_TAG_BR }, StringSplitOptions.RemoveEmptyEntries);
                                        string dateStr = string.Join(" ", dateSplitted);
                                        try
                                        {
                                            currentFile.UploadTime = Convert.ToDateTime(dateStr);
                                        }
                                        catch (Exception)
                                        {
                                            currentFile.UploadTime = DateTime.MinValue;
                                        }
                                    }
                                    else if (col == 3)
                                    {
                                        int fileSize, fileCount;
                                        string statusColor, status, password;
                                        // File cells have no count part, so supportFileCount is
                                        // false and the password output is ignored.
                                        ParseFolderDetailItem(TDcontent, false, out fileSize, out fileCount, out statusColor, out status, out password);
                                        currentFile.Status = status;
                                        currentFile.StatusColor = statusColor;
                                        currentFile.Size = fileSize;
                                    }

                                    TDcontent = null;
                                }
                            }
                        }
                    }
                }
            //-------------------------------
            );
        }
        #endregion

        #region File
        /// <summary>
        /// Refresh all tree
        /// </summary>
        public static void RefreshAllFiles()
        {
            // Parses every page into a scratch root and merges only file data into the context
            // tree; folders and subfolders are not touched.
            RootFolder tmpRootFolder = new RootFolder();
            InternalRefreshAllFiles(null, tmpRootFolder);
            Ctx.rootFolder.MergeFilesData(tmpRootFolder);
        }

        /// <summary>
        /// Load all files from engine; Don't affect current tree
        /// </summary>
        /// <returns>Return list of all files</returns>
        public static List<FileInfo> LoadAllFiles()
        {
            return LoadAllFiles(null);
        }

        /// <summary>
        /// Load all files from engine using optional html content; Don't affect current tree
        /// </summary>
        /// <param name="responseHtml">Optional parameter; Html content to be parsed instead make new request</param>
        /// <returns>Return list of all files</returns>
        public static List<FileInfo> LoadAllFiles(string responseHtml)
        {
            // The scratch root keeps the context tree unchanged; the list holds the FileInfo
            // objects parsed into it.
            RootFolder tmpRootFolder = new RootFolder();
            InternalRefreshAllFiles(responseHtml, tmpRootFolder);
            return new List<FileInfo>(tmpRootFolder.Files.Values);
        }

        /// <summary>
        /// With no HTML given, the account page is fetched with the saved cookie and its body used
        /// as page 0 for the paging loop.
        /// </summary>
        private static void InternalRefreshAllFiles(string responseHtml, RootFolder ownerRootFolder)
        {
            if (responseHtml == null || responseHtml.Length == 0)
            {
                //-create http request
                HttpWebRequest request;
                HttpWebResponse htmlResponse = HtmlUtil.HttpGetRequestData(GetLoginUrl(Ctx.UserLoggedInfo.AccountType), Ctx.UserLoggedInfo.SavedCookie, out request);
                responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);
            }

            ParseFilesFromAllPages(responseHtml, ownerRootFolder, null);
        }

        /// <summary>
        /// Refresh only one file info
        /// </summary>
        /// <param name="fileUrl">Specified file url (key into dictionary)</param>
        /// <returns>Return file info parsed or null</returns>
        public static FileInfo RefreshFileInfo(string fileUrl)
        {
            return RefreshFileInfo(fileUrl, null);
        }

        /// <summary>
        /// Refresh only one file info
        /// </summary>
        /// <param name="fileUrl">Specified file url (key into dictionary)</param>
        /// <param name="responseHtml">Optional parameter; Html content to be parsed instead make new request</param>
        /// <returns>Return file info parsed or null</returns>
        public static FileInfo RefreshFileInfo(string fileUrl, string responseHtml)
        {
            // Parses pages into a scratch root until the callback reports the URL found, so the
            // search can end before the last page; null means the URL never appeared.
            if (responseHtml == null || responseHtml.Length == 0)
            {
                //-create http request
                HttpWebRequest request;
                HttpWebResponse htmlResponse = HtmlUtil.HttpGetRequestData(GetLoginUrl(Ctx.UserLoggedInfo.AccountType), Ctx.UserLoggedInfo.SavedCookie, out request);
                responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);
            }

            RootFolder tmpRoot = new RootFolder();
            ParseFilesFromAllPages(responseHtml, tmpRoot,
                () =>
                {
                    // Called after each page; true makes ParseFilesFromAllPages return at once.
                    return tmpRoot.ContainFile(fileUrl);
                });

            if (!tmpRoot.ContainFile(fileUrl))
            {
                return null;
            }
            else
            {
                return tmpRoot.Files[fileUrl];
            }
        }

        /// <summary>
        /// Supplied HTML is used as page 0 without a request and existData is then cleared, so
        /// later pages are fetched with skip DEFAULT_SKIP_COUNT times the index; with no HTML, page
        /// 0 is requested with skip 0. Paging goes on while a page adds exactly DEFAULT_SKIP_COUNT
        /// new files, and ends on a non-OK status, an empty page, or a callback returning true.
        /// </summary>
        private static void ParseFilesFromAllPages(string responseHtml, RootFolder ownerRootFolder, ParsedFilesPageEvent onParsePage)
        {
            int index = 0;
            bool ok;
            bool existData = !Util.IsNullOrEmpty(responseHtml);
            bool exitNow = false;
            UIContext.UpdateStatusText(Resources.STATUS_TEXT_PARSING_MAINFILES_STRUCTURE);
            do
            {
                if (!existData)
                {
                    UIContext.UpdateStatusText(string.Format(Resources.STATUS_TEXT_PARSING_PAGE, index));
                    HttpWebRequest request;
                    string pageUrl = GetLoginUrl(Ctx.UserLoggedInfo.AccountType) + RS_STRING_URL_SKIP_PARAM;
                    HttpWebResponse currResponse = HtmlUtil.HttpGetRequestData(string.Format(pageUrl, Consts.DEFAULT_SKIP_COUNT * index), Ctx.UserLoggedInfo.SavedCookie, out request);

                    ok = currResponse.StatusCode == HttpStatusCode.OK;
                    if (ok)
                    {
                        responseHtml = HtmlUtil.GetStringFromWebResponse(currResponse, true);
                    }
                    else
                    {
                        HtmlUtil.CloseResponse(currResponse);
                    }
                }
                else
                {
                    existData = false;
                    ok = true;
                }

                string filesTableHtml = string.Empty;
                if (ok)
                {
                    string folderTableHtml;
                    ok = InternalParseStructure(responseHtml, out folderTableHtml, out filesTableHtml, false, false);
                }
                if (ok)
                {
                    int filesOldCount = ownerRootFolder.Files.Count;
                    InternalParseFiles(filesTableHtml, ownerRootFolder);
                    int filesNewCount = ownerRootFolder.Files.Count;
                    if (onParsePage != null)
                    {
                        try
                        {
                            // A throwing callback is logged and leaves exitNow unchanged, so
                            // paging goes on.
                            exitNow = onParsePage();
                        }
                        catch (Exception ex)
                        {
                            Util.DebugWrite("ParseFilesFromAllPages", ex);
                        }
                    }
                    // Counts only new URLs, since known files are updated in place.
                    ok = (filesNewCount - filesOldCount) == Consts.DEFAULT_SKIP_COUNT;
                }

                if (exitNow)
                    return;

                index++;
            } while (ok);
        }

        /// <summary>
        /// Parses the files table of the logged page, page 0, into the context root; ParseNextPages
        /// reads the rest.
        /// </summary>
        private static void ParseFiles()
        {
            InternalParseFiles(Ctx.filesTableHtml, Ctx.rootFolder);
        }

        /// <summary>
        /// Parse all files from files table into root folder (we dont touch here any folders/subfolders)
        /// </summary>
        /// <param name="filesHtml">Html table representation of all files</param>
        /// <param name="topRootFolder">Owner folder of all files parsed here, usually only the context root folder</param>
        public static void InternalParseFiles(string filesHtml, RootFolder topRootFolder)
        {
            // Row 0 is the header. In each data row the first cell's link gives a FileInfo with an
            // empty description, and size, download count, a date and the kill-code checkbox
            // follow from fileSizeColumnIndex on. At </tr> a known URL has only size, download
            // count, last-download time and kill code copied onto the existing entry; a new one is
            // added. The walk stops when a data row ends before any file has been built.
            if (filesHtml == null || filesHtml.Length == 0)
            {
                return;
            }

            int row = 0;
            bool isInRow = false;
            int col = -1;
            int startTDindex = 0;
            string TDcontent = null;
            bool exitNow = false;

            // premium account tables have an extra column before file size
            int fileSizeColumnIndex = Config.Instance.IsPremium ? 2 : 1;
            // Premium columns: 0 link, 1 skipped, 2 size, 3 downloads, 4 date, 5 checkbox; others:
            // 0 link, 1 size, 2 downloads, 3 date, 4 checkbox.
            FileInfo currentFile = null;

            UIContext.UpdateStatusText(Resources.STATUS_TEXT_PARSING_MAINFILES_STRUCTURE);
            HtmlUtil.LoopHtml(filesHtml,
                (sender, e) =>
                {
                    if (e.RegexMatch != null)
                    {
                        string element = e.Element;

                        if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_ROW, StringComparison.CurrentCultureIgnoreCase))
                        {
                            isInRow = true;
                            col = -1;
                        }
                        else if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_ROW_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            if (row > 0 && isInRow)
                            {
                                if (currentFile == null)
                                {
                                    exitNow = true;
                                    e.Cancel = true;
                                }
                                else if (topRootFolder.ContainFile(currentFile.Url))
                                {
                                    FileInfo existingFile = topRootFolder.Files[currentFile.Url];
                                    existingFile.Size = currentFile.Size;
                                    existingFile.DownloadCount = currentFile.DownloadCount;
                                    existingFile.LastDownloadTime = currentFile.LastDownloadTime;
                                    existingFile.KillCode = currentFile.KillCode;
                                }
                                else
                                {
                                    topRootFolder.AddFile(currentFile.Url, currentFile);
                                }
                            }
                            row++;
                            isInRow = false;
                        }

                        if (row > 0 && isInRow && !exitNow)
                        {
                            if (element.StartsWith(RS_STRING_HTML_TAG_TABLE_COL, StringComparison.CurrentCultureIgnoreCase))
                            {
                                startTDindex = e.RegexMatch.Index + e.Element.Length;
                            }

                            if (string.Compare(element, RS_STRING_HTML_TAG_TABLE_COL_CLOSE, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                TDcontent = e.CurrentParsedHtml.Substring(startTDindex, e.RegexMatch.Index - startTDindex).Trim();
                                // col rises at each </td>, so the first cell is handled as column
                                // 0 right after it closes.
                                col++;
                            }

                            if (TDcontent == null)
                            {
                                return;
                            }

                            if (col == 0)
                            {
                                //-ok, files data detail comes here, just extract it
                                string url;
                                string filename;
                                // ParseAhrefValue supplies both the URL and the link text; the
                                // link text becomes the file name.
                                if (HtmlUtil.ParseAhrefValue(TDcontent, out url, out filename))
                                {
                                    currentFile = new FileInfo(filename, string.Empty, url);
                                }
                            }
                            else if (col == fileSizeColumnIndex)
                            {
                                // The KB suffix is dropped and the rest converted by
                                // Util.StrToInt, keeping the page's kilobyte figure.
                                currentFile.Size = Util.StrToInt(TDcontent.Replace("KB", string.Empty));
                            }
                            else if (col == fileSizeColumnIndex + 1)
                            {
                                int downloadTotal;
                                // Non-numeric text leaves DownloadCount as it was.
                                if (int.TryParse(TDcontent.Trim(), out downloadTotal))
                                {
                                    currentFile.DownloadCount = downloadTotal;
                                }
                            }
                            else if (col == fileSizeColumnIndex + 2)
                            {
                                string data = TDcontent.Trim();
                                // Three forms: Consts.NA, compared upper-cased, means never
                                // downloaded; a value with '*' is the upload time with no download
                                // yet; anything else is the last download time. Dates are parsed
                                // with the current culture.
                                if (data.ToUpper() == Consts.NA)
                                {
                                    currentFile.LastDownloadTime = DateTime.MinValue;
                                }
                                else if (data.Contains("*"))
                                {
                                    currentFile.UploadTime = Convert.ToDateTime(data.Replace("*", string.Empty));
                                    currentFile.LastDownloadTime = DateTime.MinValue;
                                }
                                else
                                {
                                    currentFile.LastDownloadTime = Convert.ToDateTime(data);
                                }
                            }
                            else if (col == fileSizeColumnIndex + 3)
                            {
                                //-parse kill code from checkbox input
                                string killCode;
                                // The kill code is the name attribute of the checkbox input, the
                                // same name DeleteFiles later posts as "<code>=on".
                                if (HtmlUtil.ParseInputName(TDcontent, "checkbox", out killCode))
                                {
                                    currentFile.KillCode = killCode;
                                }
                            }

                            TDcontent = null;
                        }
                    }
                }
            //-----------------------------
            );
        }
        #endregion

        #region Generic
        /// <summary>
        /// Load all informations connecting RapidShare (or the saved offline tree if argument is true)
        /// </summary>
        /// <param name="offlineTree">Offline tree flag; True will disable online tree loading</param>
        public static void LoadProfile(bool offlineTree)
        {
            // Clears the context tree and chooses the source. Offline loads the saved tree and, if
            // one exists, parses only upload info from the page stored at login; if none exists,
            // the load falls back to online. Online refreshes the account page, parses both
            // tables, fetches each folder's detail page, reads page 0 and later file pages, and
            // saves the tree to file.
            Ctx.rootFolder.Files.Clear();
            Ctx.rootFolder.Folders.Clear();

            Ctx.isOffline = offlineTree;
            UIContext.UpdateStatusText(Resources.STATUS_TEXT_LOADING_USER_PROFILE);

            if (offlineTree)
            {
                RootFolder data = RootFolder.LoadFromFile();
                // No saved tree turns the load into an online one.
                offlineTree = data != null;
                if (offlineTree)
                {
                    // The loaded object replaces the context root, so references to the old root
                    // no longer follow the context.
                    Ctx.rootFolder = data;
                    Ctx.rootFolder.Name = Consts.RAPIDSHARE;
                    ParseOfflineTree();
                }
            }
            // Set again because offlineTree may have turned false above; ParseStructure reads this
            // flag.
            Ctx.isOffline = offlineTree;

            // An online load reads the account page afresh, so it shows what the service holds now.
            if (!offlineTree)
                RefreshStaticInfo();

            // Online, this parses the page RefreshStaticInfo just stored; offline, the page Login
            // stored, read only up to the upload form.
            ParseStructure();

            if (!offlineTree)
            {
                // Order matters: ParseFolders clears filesHaveOwner and refills it from detail
                // pages, ParseFiles fills the root with page 0, ParseNextPages adds later pages,
                // and SaveToFile then stores the whole tree for offline use.
                ParseFolders();
                ParseFiles();
                ParseNextPages();
                Ctx.rootFolder.SaveToFile();
            }
        }

        /// <summary>
        /// Make simple request and only parse static informations (it's located into footer of html response);
        /// the page is kept as the logged-in page that LoadProfile parses.
        /// </summary>
        public static void RefreshStaticInfo()
        {
            //-create http request
            HttpWebRequest request;
            HttpWebResponse htmlResponse = HtmlUtil.HttpGetRequestData(GetLoginUrl(Ctx.UserLoggedInfo.AccountType), Ctx.UserLoggedInfo.SavedCookie, out request);
            // A non-OK reply leaves loggedContent and the static data unchanged.
            if (htmlResponse.StatusCode == HttpStatusCode.OK)
            {
                //-just extract html-content from response
                string responseHtml = HtmlUtil.GetStringFromWebResponse(htmlResponse, true);
                Ctx.loggedContent = responseHtml;

                InternalParseStaticInfo(responseHtml);
            }
            else
            {
                HtmlUtil.CloseResponse(htmlResponse);
            }
        }

        /// <summary>
        /// Each value is the text between a start marker and the first end marker after it,
        /// converted to a number or date. Expiry and downloads of the last five days are parsed
        /// only when Config.Instance.IsPremium, and set to MinValue and 0 otherwise. Points and
        /// used space are parsed for every account; the storage limit is reset to 0 on each call,
        /// and the auto-delete days are parsed only when a limit was found. Values whose markers
        /// are absent keep their previous setting.
        /// </summary>
        internal static void InternalParseStaticInfo(string content)
        {
            int startTextIdx, lastTextIdx;

            // Premium account date?
            if (Config.Instance.IsPremium)
            {
                startTextIdx = content.IndexOf(RS_STATIC_DATA_PREMIUM_START_TEXT);
                // If the start text is missing, startTextIdx and lastTextIdx are -1 and the
                // positive gap check skips the value.
                lastTextIdx = startTextIdx < 0 ? -1 : content.IndexOf(RS_STATIC_DATA_PREMIUM_END_TEXT, startTextIdx);
                // The gap check also fails when the end marker is missing after a found start,
                // IndexOf then giving -1.
                if (lastTextIdx - startTextIdx > 0)
                {
                    // With the start marker at 200 and the end marker at 260, the value is the
                    // text from 200 plus the marker length up to 260.
                    int index = startTextIdx + RS_STATIC_DATA_PREMIUM_START_TEXT.Length;
                    string tempStr = content.Substring(index, lastTextIdx - index);
                    try
                    {
                        // A date that does not parse with DEFAULT_FORMATPROVIDER sets MinValue
                        // instead of failing.
                        Ctx.rootFolder.StaticInfo.ValidUntil = Convert.ToDateTime(tempStr, Consts.DEFAULT_FORMATPROVIDER);
                    }
                    catch (Exception)
                    {
                        Ctx.rootFolder.StaticInfo.ValidUntil = DateTime.MinValue;
                    }
                }

                // Premium account past-dl-5days
                startTextIdx = content.IndexOf(RS_STATIC_DATA_DL_LAST_5DAYS_START_TEXT);
                lastTextIdx = startTextIdx < 0 ? -1 : content.IndexOf(RS_STATIC_DATA_DL_LAST_5DAYS_END_TEXT, startTextIdx);
                if (lastTextIdx - startTextIdx > 0)
                {
                    int index = startTextIdx + RS_STATIC_DATA_DL_LAST_5DAYS_START_TEXT.Length;
                    string tempStr = content.Substring(index, lastTextIdx - index);
                    if (tempStr != null)
                    {
                        tempStr = tempStr.Replace("MB", string.Empty);
                        tempStr.Trim();
                        // The MB suffix is removed, so "350 MB" becomes "350 ", which
                        // Convert.ToInt32 accepts with its trailing space.
                        Ctx.rootFolder.StaticInfo.DownloadedLast5DaysMB = Convert.ToInt32(tempStr);
                    }
                }
            }
            else
            {
                // Non-premium accounts get these reset so values from an earlier premium load do
                // not linger.
                Ctx.rootFolder.StaticInfo.ValidUntil = DateTime.MinValue;
                Ctx.rootFolder.StaticInfo.DownloadedLast5DaysMB = 0;
            }

            // Points
            startTextIdx = content.IndexOf(RS_STATIC_DATA_POINTS_START_TEXT);
            lastTextIdx = startTextIdx < 0 ? -1 : content.IndexOf(RS_STATIC_DATA_POINTS_END_TEXT, startTextIdx);
            if (lastTextIdx - startTextIdx > 0)
            {
                int index = startTextIdx + RS_STATIC_DATA_POINTS_START_TEXT.Length;
                string tempStr = content.Substring(index, lastTextIdx - index);
                if (tempStr != null)
                {
                    tempStr.Trim();
                    // Points is the text between the marker's "<b>" and the next "</b>", converted
                    // directly.
                    Ctx.rootFolder.StaticInfo.Points = Convert.ToInt32(tempStr);
                }
            }

            // Used-disk-space
            startTextIdx = content.IndexOf(RS_STATIC_DATA_USED_DISK_SPACE_START_TEXT);
            lastTextIdx = startTextIdx < 0 ? -1 : content.IndexOf(RS_STATIC_DATA_USED_DISK_SPACE_END_TEXT, startTextIdx);
            if (lastTextIdx - startTextIdx > 0)
            {
                int index = startTextIdx + RS_STATIC_DATA_USED_DISK_SPACE_START_TEXT.Length;
                string tempStr = content.Substring(index, lastTextIdx - index);
                if (tempStr != null)
                {
                    tempStr = tempStr.Replace("MB", string.Empty);
                    tempStr.Trim();
                    // Used space is a decimal parsed with DEFAULT_FORMATPROVIDER rather than the
                    // current culture, after the MB suffix is removed.
                    Ctx.rootFolder.StaticInfo.UsedDiskSpace = Convert.ToDecimal(tempStr, Consts.DEFAULT_FORMATPROVIDER);
                }
            }

            // XXL (Your account stores more than 25GB. It will NOT be deleted.
            Ctx.rootFolder.StaticInfo.XXLStorageLimit = 0;
            // Reset before the search so a page without the sentence reads as no limit, which also
            // skips the auto-delete days below.
            startTextIdx = content.IndexOf(RS_STATIC_DATA_XXL_STORAGE_LIMIT_START_TEXT);
            if (startTextIdx > -1)
            {
                lastTextIdx = content.IndexOf(RS_STATIC_DATA_XXL_STORAGE_LIMIT_END_TEXT, startTextIdx);
                if (lastTextIdx - startTextIdx > 0)
                {
                    int index = startTextIdx + RS_STATIC_DATA_XXL_STORAGE_LIMIT_START_TEXT.Length;
                    string tempStr = content.Substring(index, lastTextIdx - index);
                    if (tempStr != null)
                    {
                        tempStr = tempStr.Trim();
                        // For "...stores more than 30GB..." the text between the marker and "GB"
                        // is " 30", trimmed to 30.
                        Ctx.rootFolder.StaticInfo.XXLStorageLimit = Convert.ToInt32(tempStr);
                    }
                }
            }

            // XXL  (Files not being downloaded for more than 120 days will automatically be deleted if your total account size exceeds 25 GB)
            if (Ctx.rootFolder.StaticInfo.XXLStorageLimit > 0)
            {
                // Parsed only when a storage limit was found above; the days are the text between
                // the two sentence parts, " 90 " giving 90.
                startTextIdx = content.IndexOf(RS_STATIC_DATA_XXL_UNUSED_DELETED_AFTER_DAYS_START_TEXT);
                lastTextIdx = startTextIdx < 0 ? -1 : content.IndexOf(RS_STATIC_DATA_XXL_UNUSED_DELETED_AFTER_DAYS_END_TEXT, startTextIdx);
                if (lastTextIdx - startTextIdx > 0)
                {
                    int index = startTextIdx + RS_STATIC_DATA_XXL_UNUSED_DELETED_AFTER_DAYS_START_TEXT.Length;
                    string tempStr = content.Substring(index, lastTextIdx - index);
                    if (tempStr != null)
                    {
                        tempStr = tempStr.Trim();
                        Ctx.rootFolder.StaticInfo.UnusedDeletedAfterDays = Convert.ToInt32(tempStr);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds filesHaveOwner from the owner lists saved with the tree: a file URL goes in
        /// when its FileInfo lists at least one owner. A null root leaves the set as it was.
        /// </summary>
        private static void ParseOfflineTree()
        {
            if (Ctx.rootFolder == null)            
                return;
            
            Ctx.filesHaveOwner.Clear();
            foreach (KeyValuePair<string, FileInfo> item in Ctx.rootFolder.Files)
            {
                if (item.Value.OwnerFolders.Count > 0)
                {
                    Ctx.filesHaveOwner.Add(item.Value.Url);
                }
            }
        }

        #endregion

        #endregion
    }
}
