// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers (RSLogic, HtmlUtil): the state below holds what its pages show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace RSService
{
    /// <summary>
    /// A premium or collector account with its files and (premium only) folders.
    /// </summary>
    public class Account
    {
        private readonly List<HostedFile> files = new List<HostedFile>();
        private readonly List<Folder> folders = new List<Folder>();
        private readonly List<KeyValuePair<DateTime, long>> downloads = new List<KeyValuePair<DateTime, long>>();

        public bool Premium { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public DateTime ValidUntil { get; set; }

        /// <summary>
        /// Above this many GB (10^9 bytes) stored, the page shows the XXL notice.
        /// </summary>
        public int XxlLimitGB { get; set; }

        /// <summary>
        /// Days named in the XXL notice.
        /// </summary>
        public int XxlDeleteDays { get; set; }

        /// <summary>
        /// In upload order; the files table pages through this list.
        /// </summary>
        public List<HostedFile> Files
        {
            get { return files; }
        }

        public List<Folder> Folders
        {
            get { return folders; }
        }

        /// <summary>
        /// Downloads made with this account's session cookie: time and bytes.
        /// </summary>
        public List<KeyValuePair<DateTime, long>> Downloads
        {
            get { return downloads; }
        }

        /// <summary>
        /// Session cookie value; derived from the credentials so a saved cookie survives restarts.
        /// </summary>
        public string Token
        {
            get
            {
                return HostedFile.Hex(MD5.Create().ComputeHash(
                    Encoding.UTF8.GetBytes((Premium ? "premium:" : "collector:") + Login + ":" + Password)));
            }
        }

        public long UsedBytes
        {
            get { return files.Sum(f => f.Size); }
        }

        /// <summary>
        /// One point per download of one of the account's files.
        /// </summary>
        public int Points
        {
            get { return files.Sum(f => f.DownloadCount); }
        }

        /// <summary>
        /// Whether the page shows the XXL notice.
        /// </summary>
        public bool OverXxlLimit
        {
            get { return UsedBytes > XxlLimitGB * 1000000000L; }
        }

        /// <summary>
        /// Bytes downloaded with this account since the given time.
        /// </summary>
        public long DownloadedBytesSince(DateTime since)
        {
            return downloads.Where(d => d.Key >= since).Sum(d => d.Value);
        }
    }

    /// <summary>
    /// A stored file. Content null means generated filler of Size bytes.
    /// </summary>
    public class HostedFile
    {
        private string md5;

        public Account Owner { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
        public string Killcode { get; set; }
        public DateTime Uploaded { get; set; }
        public int DownloadCount { get; set; }

        /// <summary>
        /// Null while never downloaded.
        /// </summary>
        public DateTime? LastDownload { get; set; }
        public byte[] Content { get; set; }

        public string Url
        {
            get { return "http://rapidshare.com/files/" + Id + "/" + Name; }
        }

        /// <summary>
        /// Kilobytes as every list shows them: ceil(bytes / 1000).
        /// </summary>
        public int SizeKB
        {
            get { return (int)((Size + 999) / 1000); }
        }

        /// <summary>
        /// MD5 of the content (or filler) as lower-case hex, computed once on first use.
        /// </summary>
        public string Md5
        {
            get
            {
                lock (this)
                {
                    if (md5 == null)
                    {
                        MD5 h = MD5.Create();
                        using (CryptoStream hashing = new CryptoStream(Stream.Null, h, CryptoStreamMode.Write))
                        {
                            WriteTo(hashing);
                            hashing.FlushFinalBlock();
                            md5 = Hex(h.Hash);
                        }
                    }
                    return md5;
                }
            }
        }

        /// <summary>
        /// Fills buf with the bytes at offset pos; returns how many are valid.
        /// </summary>
        public int Fill(long pos, byte[] buf)
        {
            int n = (int)Math.Min(buf.Length, Size - pos);
            if (Content != null)
            {
                Buffer.BlockCopy(Content, (int)pos, buf, 0, n);
                return n;
            }
            byte[] pattern = Encoding.ASCII.GetBytes("filler " + Id + " " + Name + "\n");
            for (int i = 0; i < n; i++)
                buf[i] = pattern[(pos + i) % pattern.Length];
            return n;
        }

        /// <summary>
        /// Writes all the bytes to output.
        /// </summary>
        public void WriteTo(Stream output)
        {
            byte[] buf = new byte[1 << 16];
            for (long pos = 0; pos < Size; pos += buf.Length)
                output.Write(buf, 0, Fill(pos, buf));
        }

        /// <summary>
        /// The bytes as lower-case hex.
        /// </summary>
        public static string Hex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }

    /// <summary>
    /// A file entry in a folder or sub-folder; the same file may be linked in many places.
    /// </summary>
    public class FileLink
    {
        public HostedFile File { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A sub-folder of a folder.
    /// </summary>
    public class SubFolder
    {
        private readonly List<FileLink> links = new List<FileLink>();

        /// <summary>
        /// Number within its folder, from 1.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Digits only, or empty for none.
        /// </summary>
        public string Password { get; set; }
        public DateTime Created { get; set; }

        public List<FileLink> Links
        {
            get { return links; }
        }

        public int SizeKB
        {
            get { return links.Sum(l => l.File.SizeKB); }
        }
    }

    /// <summary>
    /// A folder of a premium account.
    /// </summary>
    public class Folder
    {
        private readonly List<FileLink> links = new List<FileLink>();
        private readonly List<SubFolder> subFolders = new List<SubFolder>();

        public Account Owner { get; set; }
        public string Id { get; set; }
        public string AdminPassword { get; set; }
        public string Nick { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Headline { get; set; }

        public List<FileLink> Links
        {
            get { return links; }
        }

        public List<SubFolder> SubFolders
        {
            get { return subFolders; }
        }

        public string Url
        {
            get { return "http://rapidshare.com/users/" + Id; }
        }

        /// <summary>
        /// The sub-folder with this ID, or null.
        /// </summary>
        public SubFolder FindSub(int id)
        {
            return subFolders.FirstOrDefault(s => s.Id == id);
        }

        /// <summary>
        /// The first sub-folder with this name, or null.
        /// </summary>
        public SubFolder FindSub(string name)
        {
            return subFolders.FirstOrDefault(s => s.Name == name);
        }
    }
}