namespace RS.Admin.Code
{
    /// <summary>
    /// One line of the advanced file list (RSLogic.ExportAdvancedFileList): size, MD5, the raw
    /// killcode and the file URL.
    /// </summary>
    public class AdvancedFileItem
    {
        private readonly int size;
        private readonly string md5;
        private readonly string killCode;
        private readonly string url;

        public AdvancedFileItem(int size, string md5, string killCode, string url)
        {
            this.size = size;
            this.md5 = md5;
            this.killCode = killCode;
            this.url = url;
        }

        /// <summary>
        /// The file's KillCode holds the built form (Consts.KILLCODE_PART), so its last part is the
        /// raw killcode.
        /// </summary>
        public AdvancedFileItem(FileInfo file)
            : this(file.Size, null, file.KillCode == null ? null : file.KillCode.Substring(file.KillCode.LastIndexOf('-') + 1), file.Url)
        {
        }

        public string Url
        {
            get { return url; }
        }

        public int Size
        {
            get { return size; }
        }

        public string MD5
        {
            get { return md5; }
        }

        /// <summary>
        /// The killcode in the form the delete request posts: Consts.KILLCODE_PART filled with the
        /// file id from the URL and the killcode.
        /// </summary>
        public string BuildKillCode()
        {
            return string.Format(Consts.KILLCODE_PART, new FileInfo(null, null, url).GetFileID(), killCode);
        }
    }
}
