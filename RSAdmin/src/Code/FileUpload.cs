using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace RS.Admin.Code
{
    /// <summary>
    /// Uploads attached files to an upload URL of the service as a multipart form, reports the
    /// progress per sent chunk and the end, then finds the new file in the account and links it
    /// into the chosen (sub)folders. Progress is keyed by the local full path.
    /// </summary>
    public class FileUpload
    {
        private Uri destination;
        private readonly List<KeyValuePair<string, string>> formValues = new List<KeyValuePair<string, string>>();
        private string cookie;
        private int bufferSize = 32768;

        private string fileName;
        private string fieldName;
        private System.IO.FileInfo file;
        private List<IEntityInfo> ownerFolders;
        private bool fileAttached;

        private volatile bool stopped;
        private string uploadErrorMessage;
        private AdvancedFileItem uploadedFile;
        private HttpWebRequest request;

        public event UploadFileProgressEvent ProgressEvent;

        public FileUpload(Uri destination)
        {
            this.destination = destination;
        }

        /// <summary>
        /// Uses the first upload network of the logged-in account, if any.
        /// </summary>
        public FileUpload()
        {
            foreach (string url in RSLogic.Ctx.UploadPaths.Values)
            {
                destination = new Uri(url);
                break;
            }
        }

        public string Cookie
        {
            get { return cookie; }
            set { cookie = value; }
        }

        public int BufferSize
        {
            get { return bufferSize; }
            set { bufferSize = value; }
        }

        public bool Stopped
        {
            get { return stopped; }
            set { stopped = value; }
        }

        public string UploadErrorMessage
        {
            get { return uploadErrorMessage; }
            set { uploadErrorMessage = value; }
        }

        /// <summary>
        /// The uploaded file as the account's file list shows it; null until an upload succeeded.
        /// </summary>
        public AdvancedFileItem UploadedFile
        {
            get { return uploadedFile; }
        }

        public void AddFormValue(string name, string value)
        {
            formValues.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// Sets the file of the next upload: fileName is its name on the service, fieldName the form
        /// field, ownerFolders the folders and subfolders to link it into (the root needs no link).
        /// </summary>
        public void AttachFile(string fileName, string fieldName, System.IO.FileInfo file, List<IEntityInfo> ownerFolders)
        {
            this.fileName = fileName;
            this.fieldName = fieldName;
            this.file = file;
            this.ownerFolders = ownerFolders;
            fileAttached = true;
        }

        /// <summary>
        /// Clears the result of the last upload so the next attached file starts clean.
        /// </summary>
        public void Reuse()
        {
            stopped = false;
            uploadErrorMessage = null;
            uploadedFile = null;
        }

        public void Stop()
        {
            stopped = true;
            HttpWebRequest running = request;
            if (running != null)
                running.Abort();
        }

        /// <summary>
        /// Full path names of the (sub)folders the file is linked into, one a line.
        /// </summary>
        public string GetFoldersIdents()
        {
            List<string> idents = new List<string>();
            if (ownerFolders != null)
            {
                foreach (IEntityInfo entity in ownerFolders)
                {
                    IFolderInfo folder = entity as IFolderInfo;
                    if (folder != null)
                        idents.Add(folder.GetFullPathName());
                }
            }
            return Util.JoinCollection(idents.ToArray(), Environment.NewLine);
        }

        /// <summary>
        /// Start the upload procedure on a worker thread.
        /// </summary>
        public virtual void Upload()
        {
            UploadProcess();
        }

        internal virtual void UploadProcess()
        {
            ThreadPool.QueueUserWorkItem(InternalUpload);
        }

        /// <summary>
        /// Uploads the attached file and reports its end. A file attached while the end is reported
        /// (FileUploadManager reuses a finished upload) is uploaded next by the same call.
        /// </summary>
        internal void InternalUpload(object state)
        {
            while (fileAttached)
            {
                fileAttached = false;
                string localFile = file.FullName;
                bool ok = false;
                try
                {
                    ok = UploadAttachedFile();
                }
                catch (Exception ex)
                {
                    uploadErrorMessage = ex.Message;
                    Util.DebugWrite("FileUpload.InternalUpload", ex);
                }
                finally
                {
                    request = null;
                    UIContext.ClearStatusText();
                }
                OnProgress(localFile, 0, true, ok && !stopped);
            }
        }

        private bool UploadAttachedFile()
        {
            AdvancedFileItemList before = RSLogic.ExportAdvancedFileList().MakeSnapshot(fileName);

            string boundary = "----RSAdmin" + DateTime.Now.Ticks.ToString("x");
            StringBuilder head = new StringBuilder();
            foreach (KeyValuePair<string, string> value in formValues)
            {
                head.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, value.Key, value.Value);
            }
            head.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, fieldName, fileName);
            byte[] headBytes = Encoding.UTF8.GetBytes(head.ToString());
            byte[] tailBytes = Encoding.ASCII.GetBytes(string.Format("\r\n--{0}--\r\n", boundary));

            request = (HttpWebRequest)WebRequest.Create(destination);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.AllowWriteStreamBuffering = false;
            request.ContentLength = headBytes.Length + file.Length + tailBytes.Length;
            if (!Util.IsNullOrEmpty(cookie))
                request.Headers.Add(HttpRequestHeader.Cookie, cookie);

            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(headBytes, 0, headBytes.Length);
                byte[] buffer = new byte[bufferSize];
                using (FileStream fileStream = file.OpenRead())
                {
                    int read;
                    while (!stopped && (read = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        requestStream.Write(buffer, 0, read);
                        OnProgress(file.FullName, read, false, false);
                    }
                }
                if (stopped)
                    return false;
                requestStream.Write(tailBytes, 0, tailBytes.Length);
            }

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            bool ok = response.StatusCode == HttpStatusCode.OK;
            HtmlUtil.CloseResponse(response);
            if (!ok || stopped)
                return false;

            uploadedFile = RSLogic.ExportAdvancedFileList().FindNew(before, fileName);
            if (uploadedFile == null)
            {
                uploadErrorMessage = string.Format("File '{0}' was not found in the account after the upload.", fileName);
                return false;
            }

            FileInfo uploaded = new FileInfo(uploadedFile);
            RSLogic.Ctx.RootFolder.AddFile(uploaded.Url, uploaded);
            List<IEntityInfo> folders = ownerFolders == null ? new List<IEntityInfo>() : ownerFolders.FindAll(entity => entity is IFolderInfo);
            if (folders.Count > 0)
                RSLogic.CreateFileLink(uploaded, folders);
            return true;
        }

        private void OnProgress(string localFile, long size, bool end, bool ok)
        {
            UploadFileProgressEvent handler = ProgressEvent;
            if (handler != null)
                handler(this, localFile, size, end, ok);
        }
    }
}
