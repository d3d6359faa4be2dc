using System; 
using System.Collections.Generic; 
using System.IO; 
using System.Xml.Serialization; 

namespace RS.Admin.Code
{
	/// <summary>
	/// Represents the EntityType , such as File, Folder and Subfolder
	/// </summary>
	public enum EntityInfoType
	{
		/// <summary>
		/// The entity is a FileInfo
		/// </summary>
		File, 
		/// <summary>
		/// The entity is a FolderInfo
		/// </summary>
		Folder, 
		/// <summary>
		/// The entity is a SubFolderInfo
		/// </summary>
		Subfolder, 
		/// <summary>
		/// The entity the RootFolder type
		/// </summary>
		Root, 
	}

	/// <summary>
	/// Represents kind of account, such as premium and collector.
	/// </summary>
	[Serializable]
	public enum AccountType
	{
		/// <summary>
		/// The user of this account is a premium account.
		/// </summary>
		[XmlEnum("0")]
		Premium, 
		/// <summary>
		/// The user of this account is a collector account.
		/// </summary>
		[XmlEnum("1")]
		Collector
	}

	/// <summary>
	/// The interface for folders and files on Rapidshare.com.
	/// </summary>
	public interface IEntityInfo
	{
		/// <summary>
		/// Gets or sets the name of the entity.
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// Gets or sets the description of the entity.
		/// </summary>
		string Description { get; set; }
		/// <summary>
		/// Gets the type of the entity.
		/// </summary>
		EntityInfoType EntityType { get; }
		/// <summary>
		/// Gets or sets the url of the entity.
		/// </summary>
		string Url { get; set; }
		/// <summary>
		/// Gets whether the entity matches the specified text.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		bool SearchIdentity(string text); 
	}

	/// <summary>
	/// The interface for user controls that display entity info(IEntityInfo).
	/// </summary>
	public interface IEntityInfoControl
	{
		/// <summary>
		/// Sets the main form of the control.
		/// </summary>
		/// <param name="mainForm"></param>
		void SetupMainForm(MainForm mainForm);
		/// <summary>
		/// Sets the entity shown by the control.
		/// </summary>
		/// <param name="info"></param>
		void SetupInfo(IEntityInfo info);

		/// <summary>
		/// Gets the entity shown by the control.
		/// </summary>
		IEntityInfo Entity { get; }
	}

	/// <summary>
	/// The light interface of FolderInfo and SubFolderInfo classes.
	/// </summary>
	public interface IFolderInfo : IEntityInfo
	{
		/// <summary>
		/// Get/set folder password
		/// </summary>
		string Password { get; set; }

		/// <summary>
		/// Gets or sets a generic type list of file url.
		/// </summary>
		List<string> Files { get; set; }

		/// <summary>
		/// Gets the folder owner of this folder... This folder can be a FolderInfo or SubfolderInfo.
		/// </summary>
		string OwnerFolderIdent { get; }

		/// <summary>
		/// Gets the full path name of this folder....
		/// </summary>
		/// <returns></returns>
		string GetFullPathName(); 
	}
}
