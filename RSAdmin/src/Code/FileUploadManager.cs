/*
 * Runs a batch of file uploads using at most maxThreads FileUpload objects at a time. UploadFiles
 * starts one upload per file up to that limit and queues the rest. When an upload ends,
 * Upload_OnProgressEvent removes the finished file and reuses the same FileUpload for the next
 * queued file. fileUploads and filesQueue are shared between the caller and the progress callbacks
 * and are guarded by padLock, while Running has a lock of its own. Stop halts every active upload
 * at once; DelayedStop lets the running uploads finish and hands back the files still waiting
 * through OnDelayedStop.
 */
using System;
using System.Collections.Generic;

namespace RS.Admin.Code
{
    public class FileUploadManager
    {
        /// <summary>
        /// Files waiting for a free upload slot, each paired with the folders the uploaded file
        /// should be placed in.
        /// </summary>
        private readonly Queue<KeyValuePair<FileUploadInfo, List<IEntityInfo>>> filesQueue = new Queue<KeyValuePair<FileUploadInfo, List<IEntityInfo>>>();

        /// <summary>
        /// Active uploads keyed by the local file's full path. The end handler removes entries by
        /// its localFile argument, so that argument must match this key.
        /// </summary>
        private readonly Dictionary<string, FileUpload> fileUploads = new Dictionary<string, FileUpload>();

        private readonly object padLock = new object();
        private readonly object runningSync = new object();

        private bool delayedStop;

        private static FileUploadManager instance;

        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        public static FileUploadManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FileUploadManager();
                }

                return instance;
            }
        }

        private bool running;

        public void UploadFiles(FileUploadCollection files,
            int maxThreads, string destinationUrl, int sendBufferSize, UploadFileProgressEvent progressEvent)
        {
            // Each call starts a fresh batch, discarding anything queued or tracked from an
            // earlier call, and any delayed stop still set from it.
            filesQueue.Clear();
            fileUploads.Clear();
            delayedStop = false;

            int i = 0;
            foreach (KeyValuePair<FileUploadInfo, List<IEntityInfo>> kvp in files)
            {
                System.IO.FileInfo file = kvp.Key.File;
                string fileName = kvp.Key.FileName;
                List<IEntityInfo> ownerFolders = kvp.Value;

                // The first maxThreads files start at once. With maxThreads of 0 or less every
                // file is queued and none is started here.
                if (i < maxThreads)
                {


                    FileUpload upload = new FileUpload(new Uri(destinationUrl));

                    // Dictionary.Add throws ArgumentException if two files in the batch share a
                    // full path.
                    fileUploads.Add(file.FullName, upload);

                    upload.AddFormValue(Consts.UPLOAD_MIRROR, "on");

                    // The login field name depends on Config.Instance.IsPremium; the credentials
                    // and the cookie come from RSLogic.Ctx.
                    upload.AddFormValue(Config.Instance.IsPremium? Consts.UPLOAD_LOGIN:Consts.UPLOAD_LOGIN_COLLECTORS, RSLogic.Ctx.upload_Login);
                    upload.AddFormValue(Consts.UPLOAD_PASSWORD, RSLogic.Ctx.upload_Password);
                    upload.Cookie = RSLogic.Ctx.UserLoggedInfo.SavedCookie;
                    // The caller's handler is added first, so for each event it runs before
                    // Upload_OnProgressEvent refills the slot.
                    upload.ProgressEvent += progressEvent;
                    upload.ProgressEvent += new UploadFileProgressEvent(Upload_OnProgressEvent);
                    upload.BufferSize = sendBufferSize;

                    upload.AttachFile(fileName, Consts.UPLOAD_FILECONTENT, file, ownerFolders);
                    upload.Upload();
                }
                else
                {
                    filesQueue.Enqueue(kvp);
                }
                i++;
            }
        }

        public void Stop()
        {
            // Holding padLock keeps the end handler from changing fileUploads during the loop.
            // Each stopped upload then reports Stopped, and its end event clears the queue.
            lock (padLock)
            {
                foreach (KeyValuePair<string, FileUpload> kvp in fileUploads)
                {
                    kvp.Value.Stop();
                }
            }
        }

        public bool DelayedStop
        {
            get
            {
                bool ret;
                lock (padLock)
                {
                    ret = delayedStop;

                }
                return ret;
            }

            set
            {
                lock (padLock)
                {
                    delayedStop = value;
                }
            }
        }

        public bool Running
        {
            get
            {
                bool ret;
                lock (runningSync)
                {
                    ret = running;

                }
                return ret;
            }

            set
            {
                lock (runningSync)
                {
                    running = value;
                }
            }
        }

        private void Upload_OnProgressEvent(FileUpload upload, string localFile, long uploadedSize, bool uploadEnd, bool uploadedOK)
        {
            // Only the end of an upload is handled here; plain progress events pass through
            // without effect.
            if (uploadEnd)
            {
                lock (padLock)
                {
                    fileUploads.Remove(localFile);

                    // A delayed stop takes effect only when the last running upload ends while
                    // files still wait. The waiting paths go to OnDelayedStop and the queue is
                    // dropped. With an empty queue the flag stays set until UploadFiles starts
                    // the next batch.
                    if (delayedStop && fileUploads.Count == 0 && filesQueue.Count > 0)
                    {
                        List<string> resultList = new List<string>();
                        foreach (KeyValuePair<FileUploadInfo, List<IEntityInfo>> queued in filesQueue)
                            resultList.Add(queued.Key.File.FullName);
                        delayedStop = false;

                        fileUploads.Clear();
                        filesQueue.Clear();

                        if (OnDelayedStop != null)
                            OnDelayedStop(resultList, EventArgs.Empty);

                        return;
                    }


                    // After Stop the slot of the ended upload is not refilled, and all remaining
                    // work is dropped.
                    if (upload.Stopped)
                    {
                        fileUploads.Clear();
                        filesQueue.Clear();

                        return;
                    }
                }

                // The dequeue runs in a separate lock section, after the checks above have
                // released padLock.
                KeyValuePair<FileUploadInfo, List<IEntityInfo>>? kvp = null;
                lock (padLock)
                {
                    if (filesQueue.Count > 0)
                        kvp = filesQueue.Dequeue();
                }

               
                    if (kvp.HasValue)
                    {
                        System.IO.FileInfo file = kvp.Value.Key.File;
                        string fileName = kvp.Value.Key.FileName;
                        List<IEntityInfo> ownerFolders = kvp.Value.Value;

                        lock (padLock)
                        {
                            // The ended upload object is reused for the next file under that
                            // file's path key, so only the objects created in UploadFiles ever
                            // run.
                            fileUploads.Add(file.FullName, upload);
                        }

                        upload.Reuse();
                        upload.AttachFile(fileName, Consts.UPLOAD_FILECONTENT, file, ownerFolders);
                    }
               
            }
        }



        /// <summary>
        /// Raised while padLock is held. The sender argument is the List&lt;string&gt; of queued
        /// full paths, not this manager.
        /// </summary>
        public event EventHandler OnDelayedStop;

    }
}
