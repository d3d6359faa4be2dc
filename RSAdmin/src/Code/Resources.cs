/*
 * Holds the program's user-facing texts as static read-only strings, grouped by use: status-bar
 * progress lines, validation messages, dialog captions, outcome words, confirmation prompts and
 * list labels. Entries containing {0} or {1} are composite format strings and need String.Format
 * with at least as many arguments; too few makes String.Format throw a FormatException. Because
 * these are static readonly fields and not constants, callers read their values from this class at
 * run time rather than having them copied into their own code.
 */
using System.IO;

namespace RS.Admin.Code
{
    public static class Resources
    {
        public static readonly string STATUS_TEXT_PARSING_TREE_STRUCTURE = "Parsing whole tree structure";
        public static readonly string STATUS_TEXT_AUTHENTICATING_USER = "Authentication user to Rapidshare network";
        public static readonly string STATUS_TEXT_READING_MAIN_CONTENT = "Reading main tree content data";
        public static readonly string STATUS_TEXT_PARSING_MAINFOLDERS_STRUCTURE = "Parsing main folders structure";
        /// <summary>
        /// Takes two arguments: {0} is quoted and {1} follows a slash after the closing quote, so
        /// "Docs" and 3 give "Downloading data for folder 'Docs'/3"; the parsing line below has the
        /// same shape.
        /// </summary>
        public static readonly string STATUS_TEXT_DOWNLOADING_DATA_FOLDER = "Downloading data for folder '{0}'/{1}";
        public static readonly string STATUS_TEXT_PARSING_FOLDER_DATA = "Parsing data for folder '{0}'/{1}";
        public static readonly string STATUS_TEXT_DOWNLOADING_DATA_SUBFOLDER = "Downloading data for sub-folder '{0}'";
        public static readonly string STATUS_TEXT_PARSING_SUBFOLDER_DATA = "Parsing data for sub-folder '{0}'";
        public static readonly string STATUS_TEXT_CREATING_SUBFOLDER = "Creating sub-folder '{0}'";
        public static readonly string STATUS_TEXT_PARSING_ADVANCED_INFORMATION = "Parsing advanced informations";
        public static readonly string STATUS_TEXT_PARSING_MAINFILES_STRUCTURE = "Parsing all files informations";
        public static readonly string STATUS_TEXT_LOADING_USER_PROFILE = "Loading user profile";
        /// <summary>
        /// {0} is the page, so 2 gives "Parsing main structure at page 2".
        /// </summary>
        public static readonly string STATUS_TEXT_PARSING_PAGE = "Parsing main structure at page {0}";

        public static readonly string NOT_SUPPLIED_SUBFOLDER_NAME = "Sub-folder name must be specified!";
        public static readonly string NOT_SUPPLIED_FILELINK_URL = "File link url must be specified!";

        public static readonly string CAPTION_UPDATE_SUBFOLDER = "Update sub-folder information";
        public static readonly string CAPTION_ADD_FILE_LINK = "Append file link";
        public static readonly string CAPTION_UPDATE_SUBFOLDER_PASSNUMBER = "Update sub-folder password number";

        /// <summary>
        /// These outcome words, like the TEXT_ phrases below, are lower-case with no end
        /// punctuation, unlike the full-sentence warnings and prompts.
        /// </summary>
        public static readonly string UPDATED_SUCCESSFULLY = "updated successfully";
        public static readonly string UPDATE_FAILED = "update failed";
        public static readonly string CREATED_SUCCESSFULLY = "created successfully";
        public static readonly string CREATION_FAILED = "creation failed";

        public static readonly string TEXT_SUBFOLDER_DETAILS = "sub-folder details";
        public static readonly string TEXT_FOLDER_DETAILS = "folder details";
        public static readonly string TEXT_NEW_SUBFOLDER = "new sub-folder";
        public static readonly string TEXT_FILE_DESCRIPTION = "file description";
        public static readonly string TEXT_NEW_FOLDER = "new folder";
        public static readonly string TEXT_FILE_LINK = "file link";
        public static readonly string TEXT_FAILED = "failed";
        public static readonly string TEXT_SUCCESSFUL = "successful";
        public static readonly string TEXT_SUBFOLDER_PASSNUMBER = "sub-folder password number";

        /// <summary>
        /// {0} is the rejected entry, shown back in quotes.
        /// </summary>
        public static readonly string WARNING_SUBFOLDER_PASS_WRONG = "Specified password number '{0}' is wrong, password must be numeric value!";
        public static readonly string WARNING_CANTCHANGE_FILE_DESC = "Cannot change description of file '{0}', file must be linked at least to one (sub)folder.";
        public static readonly string CONFIRM_DELETE_FILE_FROM_PROFILE = "Do you really want to delete file '{0}' from your profile?";

        public static readonly string CAPTION_DELETE_FILE = "Delete file";
        public static readonly string CAPTION_DELETE_SUBFOLDER = "Delete sub-folder";
        public static readonly string CONFIRM_DELETE_SUBFOLDER = "Do you really want to delete sub-folder '{0}' ?";

        public static readonly string TEXT_COPY = "Copy";
        public static readonly string TEXT_MOVE = "Move";
        public static readonly string TEXT_FILES = "files";
        public static readonly string TEXT_FOLDERS = "folders";
        public static readonly string TEXT_SUBFOLDERS = "sub-folders";
        public static readonly string TEXT_SECONDS = "seconds";
        public static readonly string TEXT_SECOND = "second";
        /// <summary>
        /// {0} is the file count and {1} the (sub)folder count, so 4 and 2 give "delete 4 files and
        /// 2 (sub)folders ?".
        /// </summary>
        public static readonly string CONFIRM_DELETE_SELECTION = "Do you really want to delete {0} files and {1} (sub)folders ?";
        /// <summary>
        /// {0} is the number of links and {1} the folder name, in that order.
        /// </summary>
        public static readonly string CONFIRM_REMOVE_LINKS = "Do you really want to remove {0} file(s) links from current (sub)folder '{1}' ?";

        public static readonly string CAPTION_DELETE_SELECTION = "Delete selection";
        public static readonly string CAPTION_REMOVE_LINKS = "Remove files links";
        public static readonly string STATUS_RESULT_DELETING = "Deleting {0}";

        public static readonly string TEXT_CLICK_TO_SELECT_DESTINATION = "click to select destination";
        public static readonly string TEXT_CREATE_MULTIPLE_FOLDERS = "Create multiple";
        /// <summary>
        /// {0} is inserted mid-sentence, so "sub-folders" gives "Create multiple sub-folders in".
        /// </summary>
        public static readonly string TEXT_CREATE_MULTIPLE_FOLDERS_IN = "Create multiple {0} in";
        public static readonly string TEXT_ROOT_FOLDER = "Root";
        public static readonly string TEXT_LIST_OF_FOLDER_TOBE_CREATED = "List of {0} to be created";
        public static readonly string TEXT_NEW = "new";
        public static readonly string INPUT_ENTER_NAME = "enter name";

        public static readonly string STATUS_TEXT_DOWNLOAD_LIST_MD5 = "Downloading MD5 list";

        /// <summary>
        /// {0} is a number of gigabytes, so 100 gives "which means your account stores more than
        /// 100 GB"; it starts lower-case with no stop, as a clause that follows other text.
        /// </summary>
        public static readonly string TEXT_XXL_STORAGE_REASON = "which means your account stores more than {0} GB";

        /// <summary>
        /// ControlSearch.UpdateFileCountStatus fills {0} with the row count of the filtered list
        /// and {1} with the selected row count, for example "Filtered files: 12, selected: 3". This
        /// replaces the one-argument text the label starts with.
        /// </summary>
        public static readonly string TEXT_FILTERED_FILECOUNT = "Filtered files: {0}, selected: {1}";
    }
}
