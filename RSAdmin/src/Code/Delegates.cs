namespace RS.Admin.Code
{
	/// <summary>
	/// Raised when a files page has been parsed.
	/// </summary>
	public delegate bool ParsedFilesPageEvent();

	/// <summary>
	/// Reports the progress of a file upload.
	/// </summary>
	public delegate void UploadFileProgressEvent(FileUpload upload, string file, long uploadedSize, bool uploadEnd, bool uploadedOK);
}
