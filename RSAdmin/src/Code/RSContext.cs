using System;
using System.Collections.Generic;

namespace RS.Admin.Code
{
	/// <summary>
	/// Represents the session.
	/// Diffirent sessions must have different context.
	/// RSContext content this application session context. If you need do work using threads, plz use diffirent RSContext variables.
	/// </summary>
	public class RSContext
	{
		/// <summary>
		/// Holds the URLs of files that belong to some folder or subfolder; HaveFileOwner is a
		/// linear search through it.
		/// </summary>
		internal readonly List<string> filesHaveOwner = new List<string>();
		internal string filesTableHtml;
		internal string folderTableHtml;
		internal bool isOffline;
		internal string lastAuthCookie;
		internal string loggedContent;
		internal bool loggedOk;
		/// <summary>
		/// Starts as an empty tree named "Rapidshare" until a saved tree is loaded or the pages are
		/// parsed.
		/// </summary>
		internal RootFolder rootFolder = new RootFolder(Consts.RAPIDSHARE);
		/// <summary>
		/// Upload mirrors read from the account page by RSLogic.ParseUploadPaths: mirror name to
		/// upload URL.
		/// </summary>
		internal readonly Dictionary<string, string> uploadPaths = new Dictionary<string, string>();

		internal string upload_Login;
		internal string upload_Password;

		internal LoginInfo userLoggedInfo;

		/// <summary>
		/// Gets whether the specified file has an owener... instance of FolderInfo or SubfolderInfo.
		/// </summary>
		/// <param name="fileUrl"></param>
		/// <returns></returns>
		public bool HaveFileOwner(string fileUrl)
		{
			return filesHaveOwner.Contains(fileUrl);
		}

		/// <summary>
		/// Gets the profile that used for this session.
		/// </summary>
		public StaticInfo Profile
		{
			// Reads through RootFolder each time, so replacing rootFolder also switches the
			// profile.
			get { return this.RootFolder.StaticInfo; }
		}

		/// <summary>
		/// Gets whether the logging action was ok.
		/// </summary>
		public bool LoggedOk
		{
			get { return loggedOk; }
		}

		/// <summary>
		/// If LoggedOk is true, this property has value.
		/// </summary>
		public string LoggedContent
		{
			get { return loggedContent; }
			internal set { loggedContent = value; }
		}

		/// <summary>
		/// Gets the cookie of server that can be used for next TCP/IP request.
		/// </summary>
		public string LastAuthCookie
		{
			get { return lastAuthCookie; }
		}

		/// <summary>
		/// Gets the html of folderTable.
		/// </summary>
		public string FolderTableHtml
		{
			get { return folderTableHtml; }
		}

		/// <summary>
		/// Gets the html of fileTable.
		/// </summary>
		public string FilesTableHtml
		{
			get { return filesTableHtml; }
		}

		/// <summary>
		/// Gets the root of database.
		/// </summary>
		public RootFolder RootFolder
		{
			get { return this.rootFolder; }
		}

		/// <summary>
		/// Gets the info of current user.
		/// </summary>
		public LoginInfo UserLoggedInfo
		{
			get { return this.userLoggedInfo; }
		}

		/// <summary>
		/// Gets the dictionary of upload paths.
		/// </summary>
		public Dictionary<string, string> UploadPaths
		{
			get { return uploadPaths; }
		}
	}
}
