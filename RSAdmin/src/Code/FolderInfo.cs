using System; 
using System.Collections.Generic; 
using System.Xml.Serialization;

namespace RS.Admin.Code
{
	/// <summary>
	/// Represents the folder on Rapidshare.com
	/// </summary>
	[Serializable]
	public class FolderInfo : IFolderInfo
	{
		private string id;
		private string nick;
		private string password;
		private string url;
		private string name;
		private string description;
		private List<string> files;
		private string adminPassword;
		private SerializableDictionary<int, SubFolderInfo> subfolders;

		#region Constructor and init
		/// <summary>
		/// Creates a new instance of FolderInfo.
		/// </summary>
		public FolderInfo()
		{
			Init();
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		private void Init()
		{
			subfolders = new SerializableDictionary<int, SubFolderInfo>();
			files = new List<string>();
		}

		/// <summary>
		/// Creates a new instance of FolderInfo with some instance values.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="nick"></param>
		/// <param name="password"></param>
		/// <param name="url"></param>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="adminPassword"></param>
		public FolderInfo(string id, string nick, string password, string url, string name, string description, string adminPassword)
		{
			Init();
			this.id = id;
			this.adminPassword = adminPassword;
			this.nick = nick;
			this.password = password;
			this.url = url;
			this.name = name;
			this.description = description;
		}

		/// <summary>
		/// Creates a new instance of FolderInfo with some instance values.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="nick"></param>
		/// <param name="password"></param>
		/// <param name="description"></param>
		public FolderInfo(string name, string nick, string password, string description)
		{
			Init();
			this.name = name;
			this.nick = nick;
			this.password = password;
			this.description = description;
		}
		#endregion

		#region Method Declares

		/// <summary>
		/// Find subfolder info with specified name.
		/// </summary>
		/// <param name="subfolderName"></param>
		/// <returns></returns>
		public Dictionary<int, SubFolderInfo> FindSubFolder(string subfolderName)
		{
			Dictionary<int, SubFolderInfo> result = new Dictionary<int, SubFolderInfo>();
			foreach (KeyValuePair<int, SubFolderInfo> pair in subfolders)
			{
				if (pair.Value.Name == subfolderName)
				{
					result.Add(pair.Key, pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// It return child entities that contain in this instance.
		/// </summary>
		/// <param name="getSubFolders"></param>
		/// <param name="getFiles"></param>
		/// <returns></returns>
		public List<IEntityInfo> GetChildEntities(bool getSubFolders, bool getFiles)
		{
			List<IEntityInfo> result = new List<IEntityInfo>();

			//append subfolders to result
			if (getSubFolders)
			{
				foreach(SubFolderInfo subfolder in this.Subfolders.Values)
				{
					result.Add(subfolder); 
				}
			}
			//append files to result
			if (getFiles)
			{
				// File URLs are resolved against the shared context root, not an owner passed in,
				// so this only works for folders in RSLogic.Ctx's tree.
				SerializableDictionary<string, FileInfo> fileDictionary = RSLogic.Ctx.RootFolder.Files;
				FileInfo tempFile; 
				foreach (string file_url in this.Files)
				{
					tempFile = null; 
					// URLs with no matching FileInfo in the root are skipped, so the result can be
					// shorter than Files.
					if (fileDictionary.ContainsKey(file_url))
					{
						tempFile = fileDictionary[file_url]; 
					}
					if (tempFile != null)
					{
						result.Add(tempFile); 
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gets whether the specified subfolder is in this folder.
		/// </summary>
		/// <param name="subFolder">The subfolder to check.</param>
		/// <returns></returns>
		public bool ContainSubFolder(SubFolderInfo subFolder)
		{
			foreach (KeyValuePair<int, SubFolderInfo> pair in subfolders)
			{
				// Reference match, like RootFolder.ContainFolder.
				if (ReferenceEquals(pair.Value, subFolder))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Get or set the Id of this folder.
		/// </summary>
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Get or set the nick of this folder.
		/// </summary>
		public string Nick
		{
			get { return nick; }
			set { nick = value; }
		}

		/// <summary>
		/// Get or set the password of this folder.
		/// </summary>
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		/// <summary>
		/// Get or set the url of this folder.
		/// </summary>
		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		/// <summary>
		/// Gets whether the name, description, url or nick of this folder contains the text.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool SearchIdentity(string text)
		{
			// Matches name, description, url or nick; passwords and id are never searched.
			return Util.StringContains(name, text, true) || Util.StringContains(description, text, true) ||
			  Util.StringContains(url, text, true) || Util.StringContains(nick, text, true);
		}

		/// <summary>
		/// Get or set the paid password of this folder.
		/// </summary>
		public string AdminPassword
		{
			get { return adminPassword; }
			set { adminPassword = value; }
		}

		/// <summary>
		/// Get or set the Name of this folder.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Get or set the Description of this folder.
		/// </summary>
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Get the EntityType of this instance.
		/// </summary>
		[XmlIgnore]
		public EntityInfoType EntityType
		{
			get { return EntityInfoType.Folder; }
		}

		/// <summary>
		/// Get or set subfolder id of this folder.
		/// </summary>
		public SerializableDictionary<int, SubFolderInfo> Subfolders
		{
			get { return subfolders; }
			set { subfolders = value; }
		}

		/// <summary>
		/// Get or set files ids of this folder.
		/// </summary>
		public List<string> Files
		{
			get { return files; }
			set { files = value; }
		}

		/// <summary>
		/// Gets the owner folder ident for this folder.
		/// Retuens this.Id
		/// </summary>
		[XmlIgnore]
		public string OwnerFolderIdent
		{
			get { return Id; }
		}

		/// <summary>
		/// Get the full path name of this folder....
		/// </summary>
		/// <returns>returns format "/" + Name.</returns>
		public string GetFullPathName()
		{
			// Top-level folders have no parent, so the path is just "/" plus Name, for example
			// "/Music".
			return string.Format("/{0}", Name);
		}

		/// <summary>
		/// Assign from another folder instance.
		/// </summary>
		/// <param name="source">The source folder.</param>
		/// <param name="onlyBasicInfo">true for assigning just basic info from the source folder. eg. Id, Name, Url, Nick, and password</param>
		public void AssignFrom(FolderInfo source, bool onlyBasicInfo)
		{
			if (source != null)
			{
				adminPassword = source.adminPassword;
				description = source.description;
				name = source.name;
				id = source.id;
				nick = source.nick;
				password = source.password;
				url = source.url;

				if (onlyBasicInfo == false)
				{
					// Shares the source's list and dictionary, not copies; later edits through
					// either folder affect both.
					files = source.files;
					subfolders = source.subfolders;
				}
			}
		}
		#endregion

	}
}
