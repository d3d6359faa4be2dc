// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers (RSLogic, HtmlUtil): each answer is rendered from the request
// and the in-memory state, in the shape those parsers read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace RSService
{
    public class Service
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Random rng = new Random();
        private readonly HashSet<string> usedIds = new HashSet<string>();

        public Service(int port)
        {
            Port = port;
            BaseUrl = "http://127.0.0.1:" + port + "/";
        }

        public int Port { get; }
        public string BaseUrl { get; }
        /// <summary>Lock this while reading or changing the state from outside.</summary>
        public object SyncRoot { get; } = new object();
        public List<Account> Accounts { get; } = new List<Account>();
        /// <summary>Upload networks offered on the account page; each gets its own upload URL.</summary>
        public string[] Networks { get; set; } = { "Main", "Backup", "Archive" };
        public long MaxUploadBytes { get; set; } = 100000000;

        public string UploadUrl(int network) => BaseUrl + "cgi-bin/upload.cgi?net=" + network;
        public IEnumerable<HostedFile> AllFiles => Accounts.SelectMany(a => a.Files);
        public IEnumerable<Folder> AllFolders => Accounts.SelectMany(a => a.Folders);

        // ---- state API (also used by the seed loader and by tests) ----

        /// <summary>Adds an account, or returns the one with that login and type (setting its password).</summary>
        public Account AddAccount(bool premium, string login, string password)
        {
            lock (SyncRoot)
            {
                var a = FindAccount(premium, login);
                if (a == null)
                {
                    a = new Account { Premium = premium, Login = login, ValidUntil = DateTime.Today.AddYears(1) };
                    Accounts.Add(a);
                }
                a.Password = password;
                return a;
            }
        }

        public Account FindAccount(bool premium, string login)
        {
            lock (SyncRoot)
                return Accounts.FirstOrDefault(a => a.Premium == premium && a.Login == login);
        }

        /// <summary>Stores a file with the given bytes, uploaded now.</summary>
        public HostedFile AddFile(Account owner, string name, byte[] content) => AddFile(owner, name, content.LongLength, DateTime.Now, content);

        /// <summary>Stores a file; without content it holds generated filler bytes of the given size.</summary>
        public HostedFile AddFile(Account owner, string name, long size, DateTime uploaded, byte[] content = null)
        {
            lock (SyncRoot)
            {
                var f = new HostedFile
                {
                    Owner = owner, Id = NewId(100000000, 999999999), Name = CleanName(name), Size = size, Content = content,
                    Killcode = NewId(100000000, 999999999) + NewId(1000000, 9999999), Uploaded = uploaded
                };
                owner.Files.Add(f);
                return f;
            }
        }

        public HostedFile FindFile(string id)
        {
            lock (SyncRoot)
                return AllFiles.FirstOrDefault(f => f.Id == id);
        }

        /// <summary>Finds a file by any URL holding ".../files/ID/...".</summary>
        public HostedFile FindFileByUrl(string url)
        {
            int i = url == null ? -1 : url.IndexOf("/files/", StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                return null;
            string rest = url.Substring(i + 7);
            int slash = rest.IndexOf('/');
            return FindFile((slash < 0 ? rest : rest.Substring(0, slash)).Trim());
        }

        /// <summary>Deletes a file of its account and every link to it.</summary>
        public void RemoveFile(HostedFile file)
        {
            lock (SyncRoot)
            {
                file.Owner.Files.Remove(file);
                foreach (var folder in AllFolders)
                {
                    folder.Links.RemoveAll(l => l.File == file);
                    foreach (var sub in folder.SubFolders)
                        sub.Links.RemoveAll(l => l.File == file);
                }
            }
        }

        public Folder AddFolder(Account owner, string name, string headline = "", string password = "", string nick = "")
        {
            lock (SyncRoot)
            {
                var f = new Folder
                {
                    Owner = owner, Id = NewId(1000000, 9999999), AdminPassword = NewPassword(), Name = name,
                    Headline = headline ?? "", Password = password ?? "", Nick = nick ?? "", Created = DateTime.Now
                };
                owner.Folders.Add(f);
                return f;
            }
        }

        public Folder FindFolder(string id)
        {
            lock (SyncRoot)
                return AllFolders.FirstOrDefault(f => f.Id == id);
        }

        public SubFolder AddSubFolder(Folder folder, string name, string description = "", string password = "")
        {
            lock (SyncRoot)
            {
                var s = new SubFolder
                {
                    Id = folder.SubFolders.Count == 0 ? 1 : folder.SubFolders.Max(x => x.Id) + 1,
                    Name = name, Description = description ?? "", Password = password ?? "", Created = DateTime.Now
                };
                folder.SubFolders.Add(s);
                return s;
            }
        }

        /// <summary>Links a file into a folder (sub == null) or one of its sub-folders; no duplicates.</summary>
        public FileLink AddLink(Folder folder, SubFolder sub, HostedFile file, string description = "")
        {
            lock (SyncRoot)
            {
                var links = sub == null ? folder.Links : sub.Links;
                var link = links.FirstOrDefault(l => l.File == file);
                if (link == null)
                {
                    link = new FileLink { File = file, Description = description ?? "", Added = DateTime.Now };
                    links.Add(link);
                }
                return link;
            }
        }

        /// <summary>Counts one download of the file, by the given account if any.</summary>
        public void CountDownload(HostedFile file, Account by)
        {
            lock (SyncRoot)
            {
                file.DownloadCount++;
                file.LastDownload = DateTime.Now;
                if (by != null)
                    by.Downloads.Add(new KeyValuePair<DateTime, long>(DateTime.Now, file.Size));
            }
        }

        private string NewId(int min, int max)
        {
            lock (SyncRoot)
            {
                string id;
                do
                    id = rng.Next(min, max).ToString();
                while (!usedIds.Add(id));
                return id;
            }
        }

        private string NewPassword()
        {
            lock (SyncRoot)
            {
                const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
                var sb = new StringBuilder();
                for (int i = 0; i < 8; i++)
                    sb.Append(chars[rng.Next(chars.Length)]);
                return sb.ToString();
            }
        }

        /// <summary>The names the client's normalizer makes: letters, digits, '.', '-' and '_' (others become '_'),
        /// at most 100 characters, cut before the extension.</summary>
        public static string CleanName(string name)
        {
            name = (name ?? "").Replace('\\', '/');
            var sb = new StringBuilder();
            foreach (char c in name.Substring(name.LastIndexOf('/') + 1))
                sb.Append(c < 128 && char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_' ? c : '_');
            string s = sb.Length == 0 ? "file" : sb.ToString();
            if (s.Length > 100)
            {
                string ext = Path.GetExtension(s);
                ext = ext.Length >= 100 ? "" : ext;
                s = s.Substring(0, 100 - ext.Length) + ext;
            }
            return s;
        }

        // ---- HTTP ----

        public void Start()
        {
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            var thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx = null;
                    if (!Quiet(() => ctx = listener.GetContext()))
                        break;
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            }) { IsBackground = true, Name = "RSService" };
            thread.Start();
        }

        public void Stop() => Quiet(() => listener.Close());

        /// <summary>Runs an action whose failure (a closed listener or connection) only needs noting.</summary>
        private static bool Quiet(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                string raw = ctx.Request.RawUrl;
                int q = raw.IndexOf('?');
                string path = q < 0 ? raw : raw.Substring(0, q);
                var form = Form.Parse(q < 0 ? "" : raw.Substring(q + 1));
                string type = ctx.Request.ContentType ?? "";
                if (ctx.Request.HttpMethod == "POST" && !type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
                {
                    using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        form.Add(r.ReadToEnd());
                }

                if (path == "/cgi-bin/premiumzone.cgi")
                    Zone(ctx, true, form);
                else if (path == "/cgi-bin/collectorszone.cgi")
                    Zone(ctx, false, form);
                else if (path == "/cgi-bin/folderadmin.cgi")
                    Send(ctx, 200, "text/html", FolderAdmin(form));
                else if (path == "/cgi-bin/upload.cgi" && ctx.Request.HttpMethod == "POST")
                    Upload(ctx);
                else if (path.StartsWith("/files/"))
                    Download(ctx, path);
                else
                    Send(ctx, 404, "text/html", Pages.Simple("Not found", "There is nothing at " + path + "."));
            }
            catch (Exception ex)
            {
                Quiet(() => Send(ctx, 500, "text/html", Pages.Simple("Error", ex.Message)));
            }
            Quiet(() => ctx.Response.Close());
        }

        private static void Send(HttpListenerContext ctx, int status, string type, string body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type + "; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }

        /// <summary>The account whose session cookie the request carries ("user=TOKEN", any extras ignored).</summary>
        private Account FromCookie(HttpListenerRequest req, bool? premium)
        {
            string header = req.Headers["Cookie"] ?? "";
            foreach (string part in header.Split(';', ','))
            {
                string p = part.Trim();
                if (!p.StartsWith("user="))
                    continue;
                string token = p.Substring(5).Trim();
                var a = Accounts.FirstOrDefault(x => x.Token == token && (premium == null || x.Premium == premium));
                if (a != null)
                    return a;
            }
            return null;
        }

        /// <summary>premiumzone.cgi / collectorszone.cgi: login, account page, paging, exports, new folder, kill files.</summary>
        private void Zone(HttpListenerContext ctx, bool premium, Form form)
        {
            Account acc;
            string html = null, message = null;
            List<HostedFile> export = null;
            lock (SyncRoot)
            {
                string user = form.Get(premium ? "login" : "username");
                if (user != null && form.Has("password"))
                    acc = Accounts.FirstOrDefault(a => a.Premium == premium && a.Login == user && a.Password == form.Get("password"));
                else
                    acc = FromCookie(ctx.Request, premium);
                if (acc == null)
                {
                    Send(ctx, 200, "text/html", Pages.LoginFailed(premium));
                    return;
                }
                if (form.Has("export") || form.Has("export2"))
                    export = acc.Files.ToList();
                else
                {
                    if (premium && form.Has("newfolder"))
                    {
                        string name = (form.Get("newfoldername") ?? "").Trim();
                        message = name.Length == 0 ? "Please enter a folder name." : "Folder " + AddFolder(acc, name).Url + " created.";
                    }
                    else if (form.Has("killfiles"))
                        message = KillFiles(acc, form);
                    int.TryParse(form.Get("skip"), out int skip);
                    html = Pages.Account(this, acc, Math.Max(0, skip), message);
                }
            }
            if (export != null)
            {
                // Outside the lock: MD5 of large filler files takes a moment the first time.
                Send(ctx, 200, "text/plain", form.Has("export2") ? Pages.Export2(export) : Pages.Export(export));
                return;
            }
            ctx.Response.AddHeader("Set-Cookie", "user=" + acc.Token + "; path=/");
            Send(ctx, 200, "text/html", html);
        }

        /// <summary>Deletes the account's files named by "kill-ID-KILLCODE=on" fields when id and killcode match.</summary>
        private string KillFiles(Account acc, Form form)
        {
            int n = 0;
            foreach (string key in form.Keys.Where(k => k.StartsWith("kill-")).ToList())
            {
                string rest = key.Substring(5);
                int dash = rest.IndexOf('-');
                if (dash < 0)
                    continue;
                var file = acc.Files.FirstOrDefault(f => f.Id == rest.Substring(0, dash) && f.Killcode == rest.Substring(dash + 1));
                if (file != null)
                {
                    RemoveFile(file);
                    n++;
                }
            }
            return n + " file(s) deleted.";
        }

        /// <summary>folderadmin.cgi: which action a post is follows from its fields.</summary>
        private string FolderAdmin(Form form)
        {
            lock (SyncRoot)
            {
                var folder = FindFolder(form.Get("login") ?? "");
                if (folder == null || folder.AdminPassword != form.Get("adminpassword"))
                    return Pages.Simple("Folder admin", "Wrong folder ID or admin password.");

                int.TryParse(form.Get("subfolder"), out int subId);
                string browse = form.Get("browse");
                int at = browse == null ? -1 : browse.LastIndexOf("ID=");
                if (subId == 0 && at >= 0)
                    int.TryParse(browse.Substring(at + 3), out subId);
                var sub = subId > 0 ? folder.FindSub(subId) : null;
                if (subId > 0 && sub == null)
                    return Pages.Folder(this, folder, null, "Sub-folder " + subId + " does not exist.");

                string msg = null;
                if (form.Has("del1") && form.Has("delall") && form.Has("del2"))
                {
                    folder.Owner.Folders.Remove(folder);
                    return Pages.Simple("Folder admin", "Folder /users/" + folder.Id + " deleted!");
                }
                else if (form.Has("delete"))
                    msg = DeleteEntries(folder, sub, form);
                else if (form.Has("newentry"))
                    msg = NewEntry(folder, sub, form);
                else if (form.Has("savesubfolderpassword"))
                {
                    string pw = (form.Get("subfolderpassword") ?? "").Trim();
                    if (sub == null)
                        msg = "Open a sub-folder to set its password.";
                    else if (!pw.All(c => c >= '0' && c <= '9'))
                        msg = "The sub-folder password must be a number.";
                    else
                    {
                        sub.Password = pw;
                        msg = "Sub-folder password saved.";
                    }
                }
                else if (form.Has("saveedit"))
                    msg = SaveEdit(folder, sub, form);
                else if (form.Has("save"))
                {
                    folder.Nick = form.Get("nick") ?? folder.Nick;
                    folder.Password = form.Get("folderpassword") ?? folder.Password;
                    folder.Name = form.Get("foldername") ?? folder.Name;
                    folder.Headline = form.Get("folderheadline") ?? folder.Headline;
                    msg = "Folder saved.";
                    sub = null;
                }
                return Pages.Folder(this, folder, sub, msg);
            }
        }

        private string DeleteEntries(Folder folder, SubFolder sub, Form form)
        {
            if (form.Get("reallydelete") == null)
                return "Tick the confirmation box to delete the marked entries.";
            var ids = form.Keys.Where(k => k.StartsWith("check_")).Select(k => k.Substring(6)).ToList();
            // A marked sub-folder that still holds files refuses the whole post: nothing is deleted, so the
            // client can empty it and send the same form again.
            if (sub == null && ids.Any(id => int.TryParse(id, out int sid) && folder.FindSub(sid)?.Links.Count > 0))
                return "You can only delete empty sub-folders.";
            int n = 0;
            foreach (string id in ids)
            {
                var s = sub == null && int.TryParse(id, out int sid) ? folder.FindSub(sid) : null;
                if (s != null)
                    n += folder.SubFolders.Remove(s) ? 1 : 0;
                else
                    n += (sub == null ? folder.Links : sub.Links).RemoveAll(l => l.File.Id == id);
            }
            return n + " entries deleted.";
        }

        private string NewEntry(Folder folder, SubFolder sub, Form form)
        {
            string nameOrUrl = (form.Get("nameorurl") ?? "").Trim();
            string description = form.Get("description") ?? "";
            if (form.Get("createtype") == "folder")
            {
                if (sub != null)
                    return "Sub-folders can only be created at the top of a folder.";
                if (nameOrUrl.Length == 0)
                    return "Please enter a name for the sub-folder.";
                return "Sub-folder " + AddSubFolder(folder, nameOrUrl, description).Name + " created.";
            }
            var file = FindFileByUrl(nameOrUrl);
            if (file == null)
                return "File not found.";
            var links = sub == null ? folder.Links : sub.Links;
            if (links.Any(l => l.File == file))
                return "This file is already listed here.";
            AddLink(folder, sub, file, description);
            return "File added.";
        }

        /// <summary>edit_filename_ID / edit_description_ID: sub-folder name and description, or a link's description.</summary>
        private string SaveEdit(Folder folder, SubFolder sub, Form form)
        {
            int n = 0;
            foreach (var pair in form.Pairs.ToList())
            {
                bool isName = pair.Key.StartsWith("edit_filename_");
                if (!isName && !pair.Key.StartsWith("edit_description_"))
                    continue;
                string id = pair.Key.Substring(isName ? 14 : 17);
                var links = sub == null ? folder.Links : sub.Links;
                var link = links.FirstOrDefault(l => l.File.Id == id);
                var s = sub == null && int.TryParse(id, out int sid) ? folder.FindSub(sid) : null;
                if (s != null && (isName || link == null || form.Has("edit_filename_" + id)))
                {
                    if (!isName)
                        s.Description = pair.Value;
                    else if (pair.Value.Trim().Length > 0)
                        s.Name = pair.Value.Trim();
                    n++;
                }
                else if (link != null && !isName)
                {
                    link.Description = pair.Value;
                    n++;
                }
            }
            return n + " change(s) saved.";
        }

        /// <summary>upload.cgi: multipart form with mirror, login/freeaccountid, password and the file in "filecontent".</summary>
        private void Upload(HttpListenerContext ctx)
        {
            long expected = ctx.Request.ContentLength64;
            var body = new MemoryStream(expected > 0 && expected <= MaxUploadBytes + 1000000 ? (int)expected : 0);
            var buf = new byte[1 << 16];
            int n;
            bool tooBig = false;
            while ((n = ctx.Request.InputStream.Read(buf, 0, buf.Length)) > 0)
            {
                if (body.Length + n > MaxUploadBytes + 1000000)
                {
                    tooBig = true;
                    break;
                }
                body.Write(buf, 0, n);
            }
            var parts = tooBig ? new List<Multipart.Part>() : Multipart.Parse(body.GetBuffer(), (int)body.Length, ctx.Request.ContentType);
            var fields = parts.Where(p => p.FileName == null).GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First().Text);
            var filePart = parts.FirstOrDefault(p => p.Name == "filecontent" && p.FileName != null);

            bool premium = fields.ContainsKey("login");
            fields.TryGetValue(premium ? "login" : "freeaccountid", out string login);
            fields.TryGetValue("password", out string password);
            Account acc;
            lock (SyncRoot)
                acc = Accounts.FirstOrDefault(a => a.Premium == premium && a.Login == login && a.Password == password);

            tooBig |= filePart != null && filePart.Length > MaxUploadBytes;
            string error = tooBig ? "the file is larger than " + MaxUploadBytes + " bytes"
                : acc == null ? "wrong login or password"
                : filePart == null || filePart.FileName.Trim().Length == 0 ? "no file was sent"
                : null;
            if (error != null)
            {
                Send(ctx, 200, "text/html", Pages.Simple("Upload failed", "Upload failed: " + error + "."));
                return;
            }
            var content = new byte[filePart.Length];
            Buffer.BlockCopy(body.GetBuffer(), filePart.Offset, content, 0, filePart.Length);
            body = null;
            var file = AddFile(acc, filePart.FileName, content);
            _ = file.Md5;
            Send(ctx, 200, "text/html", Pages.Uploaded(file));
        }

        /// <summary>GET /files/ID/NAME: the bytes, counted as one download (HEAD only answers headers).</summary>
        private void Download(HttpListenerContext ctx, string path)
        {
            string[] seg = path.Split('/');
            var file = seg.Length >= 3 ? FindFile(seg[2]) : null;
            if (file == null)
            {
                Send(ctx, 404, "text/html", Pages.Simple("Not found", "This file does not exist or was deleted."));
                return;
            }
            bool head = ctx.Request.HttpMethod == "HEAD";
            if (!head)
            {
                lock (SyncRoot)
                    CountDownload(file, FromCookie(ctx.Request, null));
            }
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength64 = file.Size;
            ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + file.Name + "\"");
            if (!head)
                Quiet(() => file.WriteTo(ctx.Response.OutputStream)); // the client may read a few bytes and hang up
        }
    }

    /// <summary>Form fields in order. Values are decoded leniently: '+' is a space, valid %xx a byte, the rest as is
    /// (the client posts its values without URL-encoding them).</summary>
    public class Form
    {
        public List<KeyValuePair<string, string>> Pairs { get; } = new List<KeyValuePair<string, string>>();
        public IEnumerable<string> Keys => Pairs.Select(p => p.Key);

        public static Form Parse(string s)
        {
            var f = new Form();
            f.Add(s);
            return f;
        }

        public void Add(string s)
        {
            foreach (string item in (s ?? "").Split('&'))
            {
                if (item.Length == 0)
                    continue;
                int eq = item.IndexOf('=');
                Pairs.Add(new KeyValuePair<string, string>(Decode(eq < 0 ? item : item.Substring(0, eq)), eq < 0 ? "" : Decode(item.Substring(eq + 1))));
            }
        }

        public bool Has(string name) => Pairs.Any(p => p.Key == name);
        public string Get(string name) => Pairs.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();

        public static string Decode(string s)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+')
                    bytes.Add(32);
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    bytes.AddRange(Encoding.UTF8.GetBytes(c.ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
