/*
 * Record for a sub-folder that belongs to an owning folder. It stores its numeric id, password,
 * status text and colour, owner key, full identifier and the keys of its child files. Child file
 * records are not held here: GetChildFiles and GetChildFile look the keys up in
 * RSLogic.Ctx.RootFolder.Files, and GetFullPathName reads the owner's name from
 * RootFolder.Folders. That shared root must therefore be loaded before these methods are called.
 * The URL and full path are always derived from the owner key and id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RS.Admin.Code
{
    [Serializable]
    public class SubFolderInfo : BasicEntityInfo, IFolderInfo
    {
        private int id;
        private string password;
        private string status;
        private string statusColor;
        private string ownerFolder;
        private string fullIdent;
        
        //contains keys of child files
        private List<string> files;

        /// <summary>
        /// Every constructor creates the files list, so Files is never null unless it is assigned
        /// null later.
        /// </summary>
        public SubFolderInfo()
        {
            this.files = new List<string>();
        }

        public SubFolderInfo(string name, string description, string password)
            : base(name, description, 0)
        {
            this.files = new List<string>();
            this.password = password;
        }

        /// <summary>
        /// Builds a sub-folder from parsed values. The size is fixed at 0, and password and owner
        /// folder are left unset.
        /// </summary>
        public SubFolderInfo(string name, string description, int id, string fullIdent)
            : base(name, description, 0)
        {
            this.files = new List<string>();
            this.id = id;
            this.fullIdent = fullIdent;
        }

        /// <summary>
        /// Checks the base name and description match first, and searches the full identifier only
        /// when that fails.
        /// </summary>
        public override bool SearchIdentity(string text)
        {
            bool fnd = base.SearchIdentity(text);
            if (!fnd)
            {
                fnd = Util.StringContains(this.fullIdent,text,true);
            }
            return fnd;
        }

        /// <summary>
        /// After the base copy, sub-folder fields are copied only when the source is a
        /// SubFolderInfo. The files list is assigned by reference, so both objects share one list
        /// afterwards and adding a key through either one affects both.
        /// </summary>
        public override void AssignFrom(BasicEntityInfo source)
        {
            base.AssignFrom(source);
            if (source != null && source is SubFolderInfo)
            {
                SubFolderInfo asFolder = source as SubFolderInfo;

                this.id = asFolder.id;
                this.password = asFolder.password;
                this.status = asFolder.status;
                this.statusColor = asFolder.statusColor;
                this.ownerFolder = asFolder.ownerFolder;
                this.fullIdent = asFolder.fullIdent;
                this.files = asFolder.files;
            }
        }

        public string FullIdent
        {
            get { return fullIdent; }
            set { fullIdent = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string StatusColor
        {
            get { return statusColor; }
            set { statusColor = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Derived from OwnerFolder and Id, for example owner "abc" and id 7 give "abc/7". It has
        /// no setter and is therefore excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        public string FullPath
        {
            get{ return string.Format("{0}/{1}",OwnerFolder,Id);}
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string OwnerFolder
        {
            get { return ownerFolder; }
            set { ownerFolder = value; }
        }

        public List<string> Files
        {
            get { return files; }
            set { files = value; }
        }

        /// <summary>
        /// Produces "/OwnerName/SubName" when the owner key is found in the root's Folders
        /// dictionary, otherwise just "/SubName".
        /// </summary>
        public string GetFullPathName()
        {
            if (RSLogic.Ctx.RootFolder.Folders.ContainsKey(OwnerFolder))
            {
                return string.Format("/{0}/{1}", RSLogic.Ctx.RootFolder.Folders[OwnerFolder].Name, Name);
            }
            return string.Format("/{0}", Name);
        }

        public string OwnerFolderIdent
        {
            get { return FullPath; }
        }

        /// <summary>
        /// Appends the owner key, a slash and the id to the folder link prefix from Consts.
        /// </summary>
        private string GetFolderUrl()
        {
            return string.Format("{0}{1}/{2}", Consts.RAPIDSHARE_FOLDER_LINK, OwnerFolder,id);
        }

        /// <summary>
        /// The setter discards its value, so a stored URL read back from XML has no effect and the
        /// derived URL always wins.
        /// </summary>
        public override string Url
        {
            get { return GetFolderUrl(); }
            set { }
        }


        /// <summary>
        /// Resolves each stored key against the root's file dictionary and keeps list order. Keys
        /// with no matching file are skipped, so the result can be shorter than Files.
        /// </summary>
        public List<IEntityInfo> GetChildFiles()
        {
            List<IEntityInfo> childFiles = new List<IEntityInfo>();
            SerializableDictionary<string, FileInfo> allFiles = RSLogic.Ctx.RootFolder.Files;
            foreach (string file_url in this.files)
            {
                if (allFiles.ContainsKey(file_url))
                {
                    childFiles.Add(allFiles[file_url]);
                }
            }
            return childFiles;
        }

        protected override EntityInfoType GetEntityType()
        {
            return EntityInfoType.Subfolder;
        }

        /// <summary>
        /// Returns null when the key is not in the root's file dictionary.
        /// </summary>
        public IEntityInfo GetChildFile(string file_url)
        {
            SerializableDictionary<string, FileInfo> allFiles = RSLogic.Ctx.RootFolder.Files;
            if (allFiles.ContainsKey(file_url))
            {
                return allFiles[file_url];
            }
            return null;
        }
    }
}
