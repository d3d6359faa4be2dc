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
    /// <summary>A premium or collector account with its files and (premium only) folders.</summary>
    public class Account
    {
        public bool Premium { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public DateTime ValidUntil { get; set; }
        /// <summary>Above this many GB (10^9 bytes) stored, the page shows the XXL notice.</summary>
        public int XxlLimitGB { get; set; } = 25;
        public int XxlDeleteDays { get; set; } = 90;
        /// <summary>In upload order; the files table pages through this list.</summary>
        public List<HostedFile> Files { get; } = new List<HostedFile>();
        public List<Folder> Folders { get; } = new List<Folder>();
        /// <summary>Downloads made with this account's session cookie: time and bytes.</summary>
        public List<KeyValuePair<DateTime, long>> Downloads { get; } = new List<KeyValuePair<DateTime, long>>();

        /// <summary>Session cookie value; derived from the credentials so a saved cookie survives restarts.</summary>
        public string Token => HostedFile.Hex(MD5.Create().ComputeHash(
            Encoding.UTF8.GetBytes((Premium ? "premium:" : "collector:") + Login + ":" + Password)));
        public long UsedBytes => Files.Sum(f => f.Size);
        /// <summary>One point per download of one of the account's files.</summary>
        public int Points => Files.Sum(f => f.DownloadCount);
        public bool OverXxlLimit => UsedBytes > XxlLimitGB * 1000000000L;
        public long DownloadedBytesSince(DateTime since) => Downloads.Where(d => d.Key >= since).Sum(d => d.Value);
    }

    /// <summary>A stored file. Content null means generated filler of Size bytes.</summary>
    public class HostedFile
    {
        public const string UrlPrefix = "http://rapidshare.com/files/";
        private string md5;

        public Account Owner { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
        public string Killcode { get; set; }
        public DateTime Uploaded { get; set; }
        public int DownloadCount { get; set; }
        /// <summary>Null while never downloaded.</summary>
        public DateTime? LastDownload { get; set; }
        public byte[] Content { get; set; }

        public string Url => UrlPrefix + Id + "/" + Name;
        /// <summary>Kilobytes as every list shows them: ceil(bytes / 1000).</summary>
        public int SizeKB => (int)((Size + 999) / 1000);

        /// <summary>MD5 of the content (or filler) as lower-case hex, computed once on first use.</summary>
        public string Md5
        {
            get
            {
                lock (this)
                {
                    if (md5 == null)
                    {
                        using (var h = MD5.Create())
                        {
                            if (Content != null)
                                md5 = Hex(h.ComputeHash(Content));
                            else
                            {
                                var buf = new byte[1 << 16];
                                for (long pos = 0; pos < Size; pos += buf.Length)
                                {
                                    int n = Fill(pos, buf);
                                    h.TransformBlock(buf, 0, n, null, 0);
                                }
                                h.TransformFinalBlock(buf, 0, 0);
                                md5 = Hex(h.Hash);
                            }
                        }
                    }
                    return md5;
                }
            }
        }

        /// <summary>Fills buf with the bytes at offset pos; returns how many are valid.</summary>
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

        public void WriteTo(Stream output)
        {
            var buf = new byte[1 << 16];
            for (long pos = 0; pos < Size; pos += buf.Length)
                output.Write(buf, 0, Fill(pos, buf));
        }

        public static string Hex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }

    /// <summary>A file entry in a folder or sub-folder; the same file may be linked in many places.</summary>
    public class FileLink
    {
        public HostedFile File { get; set; }
        public string Description { get; set; }
        public DateTime Added { get; set; }
    }

    public class SubFolder
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>Digits only, or empty for none.</summary>
        public string Password { get; set; }
        public DateTime Created { get; set; }
        public List<FileLink> Links { get; } = new List<FileLink>();
        public int SizeKB => Links.Sum(l => l.File.SizeKB);
    }

    public class Folder
    {
        public const string UrlPrefix = "http://rapidshare.com/users/";

        public Account Owner { get; set; }
        public string Id { get; set; }
        public string AdminPassword { get; set; }
        public string Nick { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Headline { get; set; }
        public DateTime Created { get; set; }
        public List<FileLink> Links { get; } = new List<FileLink>();
        public List<SubFolder> SubFolders { get; } = new List<SubFolder>();

        public string Url => UrlPrefix + Id;
        public SubFolder FindSub(int id) => SubFolders.FirstOrDefault(s => s.Id == id);
        public SubFolder FindSub(string name) => SubFolders.FirstOrDefault(s => s.Name == name);
    }
}
