using System; 
using System.IO; 
using System.Collections.Generic; 
using System.Windows.Forms;
using System.Xml; 
using System.Xml.Serialization; 

namespace RS.Admin.Code
{
	/// <summary>
	/// Root Folder of database context.
	/// You will have to create one instance to manipulate entities in database.
	/// </summary>
	[Serializable]
	public class RootFolder : IEntityInfo
	{
		private string name;
		private string description;
		private SerializableDictionary<string, FolderInfo> folders;
		private SerializableDictionary<string, FileInfo> files;
		private StaticInfo staticInfo = new StaticInfo();
		/// <summary>
		/// Stamped with the running build's version on creation; LoadFromFile discards a saved tree
		/// whose stamp differs from the running version.
		/// </summary>
		private string programVersion = Application.ProductVersion;

		#region Constructor and Initializer

		/// <summary>
		/// Subtypes the XML serializer must know to read and write the tree; a new entity type
		/// stored in the tree must be added here or saving and loading fail.
		/// </summary>
		private static readonly Type[] extraTypes = new Type[] { typeof(FileInfo), typeof(FolderInfo), typeof(SubFolderInfo) };

		/// <summary>
		/// Initializes a new instance of the <see cref="RootFolder"/> class.
		/// </summary>
		public RootFolder()
		{
			Init();
		}

		private void Init()
		{
			folders = new SerializableDictionary<string, FolderInfo>();
			files = new SerializableDictionary<string, FileInfo>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RootFolder"/> class.
		/// </summary>
		/// <param name="name">The name of this instance.</param>
		public RootFolder(string name)
		{
			this.name = name;
			Init();
		}

		#endregion

		#region File Functions
		/// <summary>
		/// Gets whether the file is in this folder.
		/// </summary>
		/// <param name="fileUrl">Url of the file to check.</param>
		/// <returns>True is the file is in this folder.</returns>
		public bool ContainFile(string fileUrl)
		{
			// Keys are file URLs, so the match is exact and case-sensitive.
			return files.ContainsKey(fileUrl);
		}

		/// <summary>
		/// Add file info to files collection.
		/// </summary>
		/// <param name="fileUrl">The file url.</param>
		/// <param name="fileInfo">The FileInfo.</param>
		public void AddFile(string fileUrl, FileInfo fileInfo)
		{
			// A duplicate URL is ignored and the first FileInfo is kept; use ReplaceFile to
			// overwrite it.
			if (!files.ContainsKey(fileUrl))
			{
				files.Add(fileUrl, fileInfo); 
			}
		}

		/// <summary>
		/// Find a folder in this instance and its children folders.
		/// </summary>
		/// <param name="folderName">Name of folder to search.</param>
		/// <returns></returns>
		public Dictionary<string, FolderInfo> FindFolder(string folderName)
		{
			Dictionary<string, FolderInfo> result = new Dictionary<string, FolderInfo>(); 
			// Only top-level folders are searched, not subfolders. Several folders may share a
			// name, so all matches are returned, keyed by folder id.
			foreach(KeyValuePair<string, FolderInfo> pair in folders)
			{
				if (pair.Value.Name == folderName)
				{
					result.Add(pair.Key, pair.Value); 
				}
			}
			return result;
		}

		/// <summary>
		/// Retrieve files data from other RootFolder(other RootFolder variable) to this RootFolder.
		/// </summary>
		/// <param name="source">The source rootfolder to retrieve files information.</param>
		public void MergeFilesData(RootFolder source)
		{
			string file_url;
			foreach(KeyValuePair<string, FileInfo> pair in source.Files)
			{
				file_url = pair.Key; 
				// Only files already present here are updated; files found only in the source are
				// not added.
				if (ContainFile(file_url))
				{
					Files[file_url].AssignFrom(pair.Value); 
				}
			}
		}

		/// <summary>
		/// Removes the specified file from database.
		/// </summary>
		/// <param name="file_url">The file_url</param>
		public void RemoveFile(string file_url)
		{
			if (ContainFile(file_url))
			{
				files.Remove(file_url); 
			}
		}

		#endregion

		#region Folder Functions
		/// <summary>
		/// Gets whether the specified folder is in this root folder.
		/// </summary>
		/// <param name="folder">The folder to check.</param>
		/// <returns></returns>
		public bool ContainFolder(FolderInfo folder)
		{
			// Matches by reference, so an equal but separate FolderInfo instance is not found.
			foreach(KeyValuePair<string, FolderInfo> pair in folders)
			{
				if (ReferenceEquals(pair.Value, folder))
				{
					return true; 
				}
			}
			return false; 
		}

		/// <summary>
		/// Remove the specified folder from the folders collection.
		/// </summary>
		/// <param name="folderId">The id of the folder to delete.</param>
		public void RemoveFolder(string folderId)
		{
			// A missing id does nothing; Dictionary.Remove returns false instead of throwing.
			folders.Remove(folderId); 
		}
		#endregion

		#region Entity Functions
		/// <summary>
		/// Replaces entity with the same Url with new FileInfo.
		/// </summary>
		/// <param name="newFile">The new file that replaces the current file with the same url key.</param>
		public void ReplaceFile(FileInfo newFile)
		{
			// Keyed by newFile.Url; a null Url makes the dictionary lookup throw.
			if (ContainFile(newFile.Url))
			{
				files[newFile.Url] = newFile; 
			}
			else
			{
				AddFile(newFile.Url, newFile); 
			}
		}

		#endregion
		/// <summary>
		/// Save this class instance to the tree file.
		/// </summary>
		public void SaveToFile()
		{
			try
			{
				// Errors are only written to the console, so a failed save leaves the old file in
				// place without telling the user.
				string data = Util.SerializeObjectToXml(typeof (RootFolder), extraTypes, this);
				File.WriteAllText(Config.TreeFileName, data);
			}
			catch (Exception exp)
			{
				Console.WriteLine(exp);
			}
		}

		/// <summary>
		/// Loads RootFolder from the tree file.
		/// </summary>
		/// <returns></returns>
		public static RootFolder LoadFromFile()
		{
			RootFolder folder = null;
			if (File.Exists(Config.TreeFileName))
			{
				try
				{
					string xml = File.ReadAllText(Config.TreeFileName);
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(xml);
					// A file with no ProgramVersion node is treated as incompatible and deleted
					// below.
					XmlNode node_version = doc.SelectSingleNode(Consts.TREEFILE_VERSION_XPATH);
					bool compatibleVersion = node_version != null;
					if (compatibleVersion)
					{
						compatibleVersion = Util.IsVersionEqual(node_version.InnerText, Application.ProductVersion);
						// Flags a version change for the UI before the stale file is deleted.
						UIContext.newVersionUpgrade = !compatibleVersion;
					}
					if (compatibleVersion)
					{
						folder = Util.DeserializeObjectFromXml(typeof (RootFolder), extraTypes, xml) as RootFolder;
						// Second check after deserializing, in case the XPath text and the
						// deserialized value disagree; the load is dropped but the file is kept.
						if (folder != null && (folder.ProgramVersion != Application.ProductVersion))
						{
							UIContext.newVersionUpgrade = true;
							folder = null;
						}
					}
					else
					{
						// An incompatible tree is deleted, so the next save starts from an empty
						// tree.
						File.Delete(Config.TreeFileName);
					}
				}
				catch(Exception exp)
				{
					// Unreadable or malformed XML is logged and null is returned; the file is left
					// on disk.
					Util.DebugWrite("RootFolder.LoadFromFile", exp); 
				}
			}
			// Null means no file, an incompatible version or a load error, so callers must build a
			// new tree.
			return folder;
		}

		#region Properties

		/// <summary>
		/// Gets or sets the name for this RootFolder instance.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets or sets the Description for this instance.
		/// </summary>
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Gets the entity type.
		/// </summary>
		[XmlIgnore]
		public EntityInfoType EntityType
		{
			get { return EntityInfoType.Root; }
		}

		/// <summary>
		/// Always returns empty string.
		/// </summary>
		public string Url
		{
			get { return string.Empty; }
			// The setter discards input so the root has no URL yet still satisfies IEntityInfo and
			// XML serialization.
			set { }
		}

		/// <summary>
		/// Always get false result.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool SearchIdentity(string text)
		{
			return false; 
		}

		/// <summary>
		/// Get/Set the program version in a Admin tree file.
		/// </summary>
		public string ProgramVersion
		{
			get { return programVersion; }
			set { programVersion = value; }
		}

		/// <summary>
		/// Gets or sets the StaticInfo of this instance.
		/// </summary>
		public StaticInfo StaticInfo
		{
			get { return staticInfo; }
			set { staticInfo = value; }
		}

		/// <summary>
		/// Gets or sets folders to the current profile(StaticInfo variable).
		/// </summary>
		public SerializableDictionary<string, FolderInfo> Folders
		{
			get { return folders; }
			set { folders = value; }
		}

		/// <summary>
		/// Gets or sets files to the current profile(StaticInfo variable).
		/// </summary>
		public SerializableDictionary<string, FileInfo> Files
		{
			get { return files; }
			set { files = value; }
		}
		#endregion
	}
}
