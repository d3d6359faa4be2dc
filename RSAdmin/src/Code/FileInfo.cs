/*
 * Represents one uploaded file as an entity, adding to BasicEntityInfo a url, a kill code,
 * download statistics, status text and colour, and a list of owner folder references. Each owner
 * reference is a string, either a folder id or "folderId/subfolderId", and is resolved on demand
 * against RSLogic.Ctx.RootFolder, so that context must be loaded before any owner lookup. A file
 * can be built from an AdvancedFileItem, which supplies the url, size and kill code. The kill link
 * and the file id are both derived from the stored url.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RS.Admin.Code
{
    [Serializable]
    public class FileInfo : BasicEntityInfo
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one, like the others,
        /// starts with an empty owner list so the owner methods don't begin with null.
        /// </summary>
        public FileInfo()
        {
            ownerFolders = new List<string>();
        }

        public FileInfo(string name, string description, string url)
            : base(name, description, 0)
        {
            ownerFolders = new List<string>();

            this.url = url;
        }

        public FileInfo(AdvancedFileItem fileItem)
        {
            ownerFolders = new List<string>();

            // The name is the text after the last '/': for "a/b/c.zip" pos is 3 and the substring
            // is "c.zip". With no '/', pos is -1 and the whole url is used.
            int pos = fileItem.Url.LastIndexOf("/");
            this.Name = fileItem.Url.Substring(pos + 1, fileItem.Url.Length - pos - 1);

            this.Url = fileItem.Url;
            this.Size = fileItem.Size;
            // BuildKillCode is called once here; the stored result is later joined into KillUrl.
            this.KillCode = fileItem.BuildKillCode();
        }

        public override bool SearchIdentity(string text)
        {
            // A match on the base fields wins; only when there is none is the url searched with
            // Util.StringContains.
            bool found = base.SearchIdentity(text);

            if (!found)
            {
                found = Util.StringContains(url, text, true);
            }
            return found;
        }

        public override void AssignFrom(BasicEntityInfo source)
        {
            base.AssignFrom(source);

            // File-specific fields are copied only when source is a FileInfo. The owner folder
            // list is never copied, so the target keeps its own owners.
            FileInfo fi = source as FileInfo;
            if (fi != null)
            {
                this.downloadCount = fi.downloadCount;
                this.killCode = fi.killCode;
                this.lastDownloadTime = fi.lastDownloadTime;
                this.status = fi.status;
                this.statusColor = fi.statusColor;
                this.url = fi.url;
            }
        }

        /// <summary>
        /// An owner entry is either a folder id or "folderId/subfolderId" naming a subfolder by its
        /// id. For "7/3" the result is folder 7's name, a slash, and the name of its subfolder with
        /// id 3.
        /// </summary>
        public string GetOwnerFolderPath(int ownerFolderIndex)
        {
            string folderOwner = ownerFolders[ownerFolderIndex];

            if (folderOwner.Contains("/"))
            {
                string[] ownerInfos = folderOwner.Split('/');

                System.Diagnostics.Debug.Assert(ownerInfos.Length == 2);
                string ownerFolderId = ownerInfos[0];

                FolderInfo ownerFolderInfo = RSLogic.Ctx.RootFolder.Folders[ownerFolderId];

                int subfolderId = Convert.ToInt32(ownerInfos[1]);

                System.Diagnostics.Debug.Assert(ownerFolderInfo.Subfolders.Count >= subfolderId);

                SubFolderInfo ownerSubFolderInfo = ownerFolderInfo.Subfolders[subfolderId];
                return string.Format("{0}/{1}", ownerFolderInfo.Name, ownerSubFolderInfo.Name);
            }
            else
            {
                return RSLogic.Ctx.RootFolder.Folders[folderOwner].Name;
            }
        }

        public List<IEntityInfo> GetOwnerFolders()
        {
            List<IEntityInfo> res = new List<IEntityInfo>();

            // Each entry goes through the string overload, whose membership check always passes
            // here, so the result has one item per entry, in list order.
            foreach (string folderOwner in ownerFolders)
            {
                res.Add(GetOwnerFolderEntityInfo(folderOwner));
            }

            return res;
        }

        public IEntityInfo GetOwnerFolderEntityInfo(int ownerFolderIndex)
        {
            return InternalGetOwnerFolderEntityInfo(ownerFolders[ownerFolderIndex]);
        }

        public IEntityInfo GetOwnerFolderEntityInfo(string ownerFolder)
        {
            // List.Contains uses default string equality, so this match is case-sensitive, unlike
            // FindOwnerFolderIndex; an unlisted entry gives null without any folder lookup.
            if (ownerFolders.Contains(ownerFolder))
            {
                return InternalGetOwnerFolderEntityInfo(ownerFolder);
            }

            return null;
        }

        /// <summary>
        /// Parses an entry the same way as GetOwnerFolderPath but returns the folder or subfolder
        /// entity itself; Convert.ToInt32 throws FormatException if the part after '/' is not a
        /// number.
        /// </summary>
        private IEntityInfo InternalGetOwnerFolderEntityInfo(string ownerFolder)
        {
            if (ownerFolder.Contains("/"))
            {
                // subfolder
                string[] ownerInfos = ownerFolder.Split('/');

                System.Diagnostics.Debug.Assert(ownerInfos.Length == 2);
                string ownerFolderId = ownerInfos[0];
                FolderInfo ownerFolderInfo = RSLogic.Ctx.RootFolder.Folders[ownerFolderId];
                int subfolderId = Convert.ToInt32(ownerInfos[1]);

                System.Diagnostics.Debug.Assert(ownerFolderInfo.Subfolders.Count >= subfolderId);

                return ownerFolderInfo.Subfolders[subfolderId];
            }
            else
            { // folder
                return RSLogic.Ctx.RootFolder.Folders[ownerFolder];
            }
        }

        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        private string statusColor;

        public string StatusColor
        {
            get { return statusColor; }
            set { statusColor = value; }
        }

        public string GetFileID()
        {
            // A null or empty url gives an empty id rather than an exception.
            if (Url == null || Url.Length == 0)
                return string.Empty;

            // The id is the text between the end of Consts.RAPIDSHARE_FILE_LINK and the last '/'.
            // endPos is the index just before that slash, so the length endPos - startPos + 1
            // leaves the slash out.
            int endPos = Url.LastIndexOf('/') - 1;
            int startPos = Url.IndexOf(Consts.RAPIDSHARE_FILE_LINK) + Consts.RAPIDSHARE_FILE_LINK.Length;

            return Url.Substring(startPos, endPos - startPos + 1);
        }

        private string killCode;

        public string KillCode
        {
            get { return killCode; }
            set { killCode = value; }
        }

        /// <summary>
        /// Built from url, Consts.QS_KILLCODE and killCode, so it is not written to XML and follows
        /// any change to either field.
        /// </summary>
        [XmlIgnore]
        public string KillUrl
        {
            get{ return url + Consts.QS_KILLCODE + killCode; }
        }

        private string url;

        override public string Url
        {
            get { return url; }
            set { url = value; }
        }

        private int downloadCount;

        public int DownloadCount
        {
            get { return downloadCount; }
            set { downloadCount = value; }
        }

        private DateTime lastDownloadTime;

        public DateTime LastDownloadTime
        {
            get { return lastDownloadTime; }
            set { lastDownloadTime = value; }
        }

        /// <summary>
        /// Entries use the reference format described at GetOwnerFolderPath, so one file can belong
        /// to several folders and subfolders.
        /// </summary>
        private List<string> ownerFolders;

        public List<string> OwnerFolders
        {
            get { return ownerFolders; }
            set { ownerFolders = value; }
        }

        protected override EntityInfoType GetEntityType()
        {
            return EntityInfoType.File;
        }

        public int FindOwnerFolderIndex(string ownerFolderId)
        {
            for (int i = 0; i < ownerFolders.Count; i++)
            {
                // The comparison ignores case; the index of the first matching entry is returned,
                // or -1 when none matches.
                if (string.Compare(ownerFolders[i], ownerFolderId, true) == 0)
                    return i;
            }

            return -1;
        }

        public bool RemoveOwnerFolder(string ownerFolder)
        {
            // Only the first equal entry is removed. The result is true whenever no owners remain,
            // which includes the case where the folder was not listed and the list was already
            // empty.
            if (OwnerFolders.Contains(ownerFolder))
                OwnerFolders.Remove(ownerFolder);

            return OwnerFolders.Count == 0;
        }
    }
}
