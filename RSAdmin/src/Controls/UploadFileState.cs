namespace RS.Admin.Controls
{
	/// <summary>
	/// The state of a file upload.
	/// </summary>
	public enum UploadFileState
	{
		/// <summary>
		/// The instance is waiting to upload.
		/// </summary>
		Waiting, 
		/// <summary>
		/// The instance is upload.
		/// </summary>
		Running, 
		/// <summary>
		/// The instance is stopped by user.
		/// </summary>
		Stopped, 
		/// <summary>
		/// Completed upload.
		/// </summary>
		Completed, 
		/// <summary>
		/// Uploading failed...
		/// </summary>
		Failed, 
	}
}
