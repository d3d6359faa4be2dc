using System.Collections.Generic; 
using System.IO; 

namespace RS.Admin.Code
{
	/// <summary>
	/// The info of a file to upload to rapidshare.com.
	/// </summary>
	public class FileUploadInfo
	{
		private string fileName; 
		private System.IO.FileInfo file; 
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FileUploadInfo"/> class.
		/// </summary>
		/// <param name="fileName">The file name on rapidshare.com.</param>
		/// <param name="file">The local file to upload.</param>
		public FileUploadInfo(string fileName, System.IO.FileInfo file)
		{
			this.file = file; 
			this.fileName = fileName; 
		}

		/// <summary>
		/// The local file to upload.
		/// </summary>
		public System.IO.FileInfo File
		{
			get { return file; } 
			set { file = value; } 
		}

		/// <summary>
		/// The file name on rapidshare.com.
		/// </summary>
		public string FileName
		{
			get { return fileName; } 
			set { fileName = value; } 
		}
	}

	/// <summary>
	/// Represents a collection of FileUploadInfo and its FolderInfo in each FileUploadInfo instance.
	/// </summary>
	public class FileUploadCollection : Dictionary<FileUploadInfo, List<IEntityInfo>>
	{
		/// <summary>
		/// Adds an item to the FileUploadCollection.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <param name="file">A FileInfo instance of the file.</param>
		/// <param name="foldersOwners">A list of Folders that this file has to.</param>
		public void Add(string fileName, System.IO.FileInfo file, List<IEntityInfo> foldersOwners)
		{
			// Throws if the same FileUploadInfo instance is added twice. Keys use reference
			// equality, so two entries for the same local file are both accepted.
			this.Add(new FileUploadInfo(fileName, file), foldersOwners); 
		}
	}
}
