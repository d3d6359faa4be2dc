/*
 * Shared constants for the admin client. They include file names, XPath queries for stored version
 * numbers, default limits, form field names, and composite-format templates for query strings and
 * POST bodies. There are also literal HTML fragments and text markers that are searched for in
 * server pages, and progress-step labels. The templates are meant for string.Format, so
 * placeholder order must match the argument order at every call site.
 */
using System;
using System.Globalization;

namespace RS.Admin.Code
{
    public static class Consts
    {
        public const string NA = "N/A";
        /// <summary>
        /// Version string kept beside the XPath queries below, which select the ProgramVersion
        /// element under a RootFolder root and under a Config root.
        /// </summary>
        public const string OFFLINETREE_FILE_MINVERSION = "1.0.0.5";
        public const string TREEFILE_VERSION_XPATH = "//RootFolder/ProgramVersion";
        public const string CONFIGFILE_VERSION_XPATH = "//Config/ProgramVersion";

        /// <summary>
        /// Day count and step counts. CREATEFOLDER_STEPS and CREATESUBFOLDER_STEPS equal the number
        /// of CREATE_FOLDER_STEPn and CREATE_SUBFOLDER_STEPn labels below, so adding a step label
        /// means raising the matching count.
        /// </summary>
        public const int DEFAULT_UNUSEDDELETEDAFTERDAYS = 90;
        public const int CREATEFOLDER_STEPS = 3;
        public const int CREATESUBFOLDER_STEPS = 3;
        public const string DONATE_URL = "http://project.example/donate";
        public const string IDENT_PREMIUN = "PREMIUM";
        public const string IDENT_COLLECTORS = "COLLECTOR'S";

        /// <summary>
        /// Numeric limits: 100000000 for an upload file size, 100 for a file name length and 30 for
        /// a shutdown timeout. No unit is stated here.
        /// </summary>
        public const int UPLOAD_FILEMAXSIZE = 100000000;
        public const int DEFAULT_MAX_FILENAME_LENGTH = 100;
        public const int SHUTDOWN_DEFAULT_TIMEOUT = 30;

        /// <summary>
        /// Field names and markers for the upload page. UPLOAD_LOGIN_COLLECTORS is the login field
        /// name paired with the COLLECTOR'S identity string above.
        /// </summary>
        public const string STARTTAG_DIVFILES = "<div id=\"files\">";
        public const string UPLOAD_MIRROR = "mirror";
        public const string UPLOAD_ONCLICK = "onclick";
        public const string UPLOAD_LOGIN = "login";
        public const string UPLOAD_LOGIN_COLLECTORS = "freeaccountid";
        public const string UPLOAD_PASSWORD = "password";
        public const string UPLOAD_FILECONTENT = "filecontent";

        /// <summary>
        /// Unlike its neighbours this is a static field, not a const, so it can be reassigned at
        /// run time. It formats dates as an abbreviated weekday, day, abbreviated month and
        /// four-digit year.
        /// </summary>
        public static string DEFAULT_DATEFORMAT = "ddd, d. MMM yyyy";
        /// <summary>
        /// A fixed en-US culture, so day and month names formatted with DEFAULT_DATEFORMAT do not
        /// change with the user's regional settings.
        /// </summary>
        public static readonly IFormatProvider DEFAULT_FORMATPROVIDER = CultureInfo.CreateSpecificCulture("en-US");
        
        /// <summary>
        /// Display name of the file host and the prefixes for file and folder links. A folder link
        /// is built as the folder prefix followed by owner and id.
        /// </summary>
        public const string RAPIDSHARE = "Rapidshare";
        public const string RAPIDSHARE_FILE_LINK = "http://rapidshare.com/files/";
        public const string RAPIDSHARE_FOLDER_LINK = "http://rapidshare.com/users/";
        /// <summary>
        /// The program configuration file name with extension.
        /// </summary>
        public const string CONFIG_FILENAME = "RSadmin.cfg";
        public const string ISSUES_FILENAME = "Issues.txt";
        public const string OFFLINETREE_FILENAME = "RSadmin.tree";
        /// <summary>
        /// The program uploads log file name with extension.
        /// </summary>
        public const string UPLOADSLOG_FILENAME = "uploads.log";

        /// <summary>
        /// Login texts and endpoints. Each format string takes the user name as {0}, and the _CA
        /// variants pair with the COLLECTOR'S account type.
        /// </summary>
        public const string COOKIE_USER_TAG = "user=";
        public const string LOGGED_AS = "You are logged as: {0}";
        public const string LOGIN_FAILED = "Login failed for user: {0}";
        public const string LOGIN_URL = "https://ssl.rapidshare.com/cgi-bin/premiumzone.cgi";
        public const string LOGIN_URL_CA = "https://ssl.rapidshare.com/cgi-bin/collectorszone.cgi";
        /// <summary>
        /// Query-string suffixes appended to the login endpoint. QS_LOGIN_URL_SKIP takes a count as
        /// {0}, for example 500 from DEFAULT_SKIP_COUNT gives ?skip=500.
        /// </summary>
        public const string QS_LOGIN_URL_SKIP = "?skip={0}";
        public const string QS_LOGIN_URL_LIST = "?export=1";
        public const string QS_LOGIN_URL_LIST_MD5 = "?export2=1";
        public const int DEFAULT_SKIP_COUNT = 500;
        /// <summary>
        /// Login POST bodies. Both take the login as {0} and the password as {1}; the _CA form
        /// names the first field username instead of login.
        /// </summary>
        public const string LOGIN_POST = "login={0}&password={1}";
        public const string LOGIN_POST_CA = "username={0}&password={1}";
        /// <summary>
        /// Matches a whole HTML tag: an optional leading slash, a tag name, zero or more
        /// attributes, and an optional self-closing slash. An attribute value may be double-quoted,
        /// single-quoted or a bare run without quotes, whitespace or '&gt;', and spaces, newlines
        /// or commas may separate parts. For example, &lt;a href="x"&gt; and &lt;/td&gt; both
        /// match.
        /// </summary>
        public const string HTMLTAG_REGEX = @"</?\w+(((\s|\n|,)+\w+((\s|\n|,)*=(\s|\n|,)*(?:"".*?""|'.*?'|[^'"">\s]+))?)+(\s|\n|,)*|(\s|\n|,)*)/?>";

        public const string FOLDER_ID = "Folder-ID";
        public const string RAPIDSHARE_URL_LIST = "RapidShare URL (Share as much as you want)";

        /// <summary>
        /// Literal tag fragments searched for in server HTML. Start tags are left open, like
        /// "&lt;td", so they also match tags that carry attributes.
        /// </summary>
        public const string STARTTAG_TD = "<td";
        public const string ENDTAG_TD = "</td>";
        public const string STARTTAG_TR = "<tr";
        public const string ENDTAG_TR = "</tr>";
        public const string TAG_BR = "<br>";
        public const string STARTTAG_A = "<a>";
        public const string STARTTAG_A2 = "<a href=\"#\">";
        public const string STARTTAG_A_HREF = "<a href=";
        public const string ENDTAG_A = "</a>";
        public const string ENDTAG_DIV = "</div>";
        public const string STARTTAG_TABLE = "<table";
        public const string ENDTAG_TABLE = "</table>";
        public const string STARTTAG_U = "<u>";
        public const string ENDTAG_U = "</u>";
        public const string STARTTAG_INPUT = "<input";
        public const string INPUT_NAMEBEGIN = "name=\"";
        public const string TEXT_IDBEGIN = "ID=";

        /// <summary>
        /// HTML input names on the folder administration page. They match the field names inside
        /// the POST templates below.
        /// </summary>
        public const string INPUT_NAME_ADMINPASS = "adminpassword";
        public const string INPUT_NAME_FOLDERNICK = "nick";
        public const string INPUT_NAME_FOLDERPASS = "folderpassword";
        public const string INPUT_NAME_FOLDERNAME = "foldername";
        public const string INPUT_NAME_FOLDERDESC = "folderheadline";
        public const string INPUT_NAME_BROWSE = "browse";
        public const string INPUT_NAME_SUBFOLDERPASS = "subfolderpassword";

        public const string ATTR_NAME = "name=\"{0}\"";
        public const string ATTR_TYPE = "type=\"{0}\"";
        public const string ATTR_INPUT_VALUE = "value=\"";
        public const string ATTR_INPUT_NAME = "name=\"";
        public const string ATTR_INPUT_NAME_REALLYDELETE = "name=\"reallydelete\"";
        public const string SINGLE_QUOTE = "\"";
        public const string BACKSLASH = "/";
        public const string STARTTAG_FONT_COLOR = "<font color=\"";
        public const string ENDTAG_FONT = "</font>";
        public const string WHITE_SPACE = " ";
        /// <summary>
        /// QS_KILLCODE is a query-string suffix. KILLCODE_PART takes two values, so for example 12
        /// and abc give kill-12-abc.
        /// </summary>
        public const string QS_KILLCODE = "?killcode=";
        public const string KILLCODE_PART = "kill-{0}-{1}";

        /// <summary>
        /// POST templates for folder administration. Most begin with
        /// login={0}&amp;adminpassword={1}&amp;subfolder={2}, then repeat the folder nick,
        /// password, name and headline, so one argument list can feed several templates. Argument
        /// values are inserted as given, so callers must URL-encode them.
        /// </summary>
        public const string FOLDER_ADMIN_URL = "https://ssl.rapidshare.com/cgi-bin/folderadmin.cgi";
        public const string FOLDER_ADMIN_POST = "login={0}&adminpassword={1}";
        public const string SUBFOLDER_ADMIN_POST = "login={0}&adminpassword={1}&subfolder={2}&browse={3}";
        public const string NEW_FOLDER_POST = "newfoldername={0}&newfolder=Create+new+folder";
        public const string UPDATE_FOLDER_DETAILS_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&save=Save&folderpassword={4}&foldername={5}&folderheadline={6}";
        public const string CREATE_SUBFOLDER_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&createtype=folder&nameorurl={7}&description={8}&newentry=Add+sub-folder+or+RapidShare-file";
        public const string CREATE_FILE_LINK_TOFOLDER_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&subfolderpassword={7}&createtype=file&nameorurl={8}&description={9}&newentry=Add+sub-folder+or+RapidShare-file";
        public const string SUBFOLDERPASS_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&subfolderpassword={7}";
        public const string UPDATE_SUBFOLDER_PASSNUMBER_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&subfolderpassword={7}&savesubfolderpassword=Save";
        /// <summary>
        /// {8} appears twice to build both edit field names. For example, 8=5 yields
        /// edit_filename_5={9}&amp;edit_description_5={10}.
        /// </summary>
        public const string UPDATE_SUBFOLDER_DETAILS_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&subfolderpassword={7}&edit_filename_{8}={9}&edit_description_{8}={10}&saveedit=Save+changes";
        public const string UPDATE_FILE_DESCRIPTION_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&subfolderpassword={7}&edit_description_{8}={9}&saveedit=Save+changes";
        /// <summary>
        /// The %2Fusers%2F{7} part is URL-encoded "/users/" followed by the folder id in {7}.
        /// </summary>
        public const string DELETE_FOLDER_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&createtype=folder&nameorurl=&description=&del1=on&delall=Delete+whole+folder+%2Fusers%2F{7}&del2=on";
        /// <summary>
        /// {8} is a ready-made fragment of selected entries inserted as is, presumably built from
        /// the DELETE_CHECK prefix below.
        /// </summary>
        public const string REMOVE_CHILDENTITY_POST = "login={0}&adminpassword={1}&subfolder={2}&nick={3}&folderpassword={4}&foldername={5}&folderheadline={6}&subfolderpassword={7}&{8}&reallydelete=on&delete=Delete+marked+entries";
        public const string DELETE_FILE_POST = "killfiles=Delete&{0}";

        public const string PASSWORD = "Password";
        public const string DELETE_CHECK = "check_";

        /// <summary>
        /// Begin/end marker pairs that bracket values in account pages; the text between each pair
        /// is what gets extracted. Pairs 2 to 4 share "&lt;/b&gt;" as the end marker, so a search
        /// for the end has to start after its own begin marker.
        /// </summary>
        public const string IDENT_STATIC1_BEGIN = "Your Premium-Account is valid until";
        public const string IDENT_STATIC1_END = "If you want to extend your";
        public const string IDENT_STATIC2_BEGIN = "You have collected <b>";
        public const string IDENT_STATIC2_END = "</b>";
        public const string IDENT_STATIC3_BEGIN = "In the last 5 days you have downloaded <b>";
        public const string IDENT_STATIC3_END = "</b>";
        public const string IDENT_STATIC4_BEGIN = "Used disk-space: <b>";
        public const string IDENT_STATIC4_END = "</b>";
        public const string IDENT_STATIC5_START = "Your account stores more than";
        public const string IDENT_STATIC5_END = "GB";
        public const string IDENT_STATIC6_START = "Files not being downloaded for more than";
        public const string IDENT_STATIC6_END = "days will automatically be deleted";
        public const string IDENT_UPLOAD_PATHS = "<a href=\"#\" onclick=\"switchfiles()\">Multi-Upload</a>";
        public const string IDENT_DESCRIPTION = "description";


        public const string CREATE_FOLDER_DEFAULT_HEADLINE = "My folder";
        /// <summary>
        /// Progress line template. For example, 2, CREATESUBFOLDER_STEPS (3) and
        /// CREATE_SUBFOLDER_STEP2 give "step 2/3 : Parsing sub folder informations".
        /// </summary>
        public const string STATUS_CURRENT_STEP = "step {0}/{1} : {2}";
        public const string DELETE_FOLDER_STEP1 = "Deleting whole folder";
        public const string CREATE_FOLDER_STEP1 = "Creating basic folder structure";
        public const string CREATE_FOLDER_STEP2 = "Parsing folder informations";
        public const string CREATE_FOLDER_STEP3 = "Updating advanced folder informations";
        public const string CREATE_SUBFOLDER_STEP1 = "Creating sub folder structure";
        public const string CREATE_SUBFOLDER_STEP2 = "Parsing sub folder informations";
        public const string CREATE_SUBFOLDER_STEP3 = "Updating advanced sub folder informations";

        /// <summary>
        /// Page text that confirms a folder deletion, with the folder id as {0}. The two warnings
        /// that follow are matched against server replies in the same way.
        /// </summary>
        public const string FOLDER_DELETED_HTML = "Folder /users/{0} deleted!";

        public const string WARNING_CANDELETE_NONEMPTYSUBFOLDER = "You can only delete empty sub-folders.";
        public const string WARNING_ADDFILELINK_FILENOTFOUNT = "File not found.";
    }
}
