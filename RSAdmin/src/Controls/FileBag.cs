/*
 * Tracks one local file through the upload UI: the file, its UploadFileState, the folders it
 * should be placed in, a corrected file name, and the resulting RS.Admin.Code.FileInfo once the
 * upload is done. The constructor sets only the file and the state; the folders, the uploaded file
 * and the name start as null.
 */
using System.IO;
using System.Collections.Generic;
using RS.Admin.Code;

namespace RS.Admin.Controls
{
    public class FileBag
    {
        private System.IO.FileInfo file;

        private UploadFileState state;

        private List<IEntityInfo> foldersOwners;

        /// <summary>
        /// Written out in full because System.IO.FileInfo is also used in this class under the same
        /// short name.
        /// </summary>
        private RS.Admin.Code.FileInfo uploadedFile;

        private bool customFolders;

        public FileBag(System.IO.FileInfo file, UploadFileState state)
        {
            this.file = file;
            this.state = state;

            customFolders = false;
        }

        public System.IO.FileInfo File
        {
            get { return file; }
            set { file = value; }
        }

        public bool CustomFolders
        {
            get { return customFolders; }
            set { customFolders = value; }
        }

        public UploadFileState State
        {
            get { return state; }
            set { state = value; }
        }

        public List<IEntityInfo> FoldersOwners
        {
            get { return foldersOwners; }
            set { foldersOwners = value; }
        }

        public Code.FileInfo UploadedFile
        {
            get { return uploadedFile; }
            set { uploadedFile = value; }
        }

        private string correctFilename;

        public string CorrectFilename
        {
            get { return correctFilename; }
            set { correctFilename = value; }
        }
    }
}
