// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers (RSLogic, HtmlUtil): each answer is rendered from the request
// and the in-memory state, in the shape those parsers read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace RSService
{
    /// <summary>
    /// The in-memory state and the HTTP server that renders it.
    /// </summary>
    public class Service
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Random rng = new Random();
        private readonly HashSet<string> usedIds = new HashSet<string>();
        private readonly object syncRoot = new object();
        private readonly List<Account> accounts = new List<Account>();
        private readonly string baseUrl;

        /// <summary>
        /// A service for http://127.0.0.1:port/; Start makes it listen.
        /// </summary>
        public Service(int port)
        {
            baseUrl = "http://127.0.0.1:" + port + "/";
        }

        /// <summary>
        /// The address the service listens on, ending in '/'.
        /// </summary>
        public string BaseUrl
        {
            get { return baseUrl; }
        }

        public IEnumerable<HostedFile> AllFiles
        {
            get { return accounts.SelectMany(a => a.Files); }
        }

        public IEnumerable<Folder> AllFolders
        {
            get { return accounts.SelectMany(a => a.Folders); }
        }

        /// <summary>
        /// The upload URL of a network, counted from 1.
        /// </summary>
        public string UploadUrl(int network)
        {
            return baseUrl + "cgi-bin/upload.cgi?net=" + network;
        }

        // ---- state API (also used by the seed loader and by tests) ----

        /// <summary>
        /// Adds an account, or returns the one with that login and type (setting its password).
        /// </summary>
        public Account AddAccount(bool premium, string login, string password)
        {
            lock (syncRoot)
            {
                Account a = FindAccount(premium, login);
                if (a == null)
                {
                    a = new Account();
                    a.Premium = premium;
                    a.Login = login;
                    a.ValidUntil = DateTime.Today.AddYears(1);
                    a.XxlLimitGB = 25;
                    a.XxlDeleteDays = 90;
                    accounts.Add(a);
                }
                a.Password = password;
                return a;
            }
        }

        /// <summary>
        /// The account with that login and type, or null.
        /// </summary>
        public Account FindAccount(bool premium, string login)
        {
            lock (syncRoot)
                return accounts.FirstOrDefault(a => a.Premium == premium && a.Login == login);
        }

        /// <summary>
        /// Stores a file with the given bytes, uploaded now.
        /// </summary>
        public HostedFile AddFile(Account owner, string name, byte[] content)
        {
            return AddFile(owner, name, content.LongLength, DateTime.Now, content);
        }

        /// <summary>
        /// Stores a file; without content it holds generated filler bytes of the given size.
        /// </summary>
        public HostedFile AddFile(Account owner, string name, long size, DateTime uploaded, byte[] content = null)
        {
            lock (syncRoot)
            {
                HostedFile f = new HostedFile();
                f.Owner = owner;
                f.Id = NewId(100000000, 999999999);
                f.Name = name;
                f.Size = size;
                f.Content = content;
                f.Killcode = NewId(100000000, 999999999) + NewId(1000000, 9999999);
                f.Uploaded = uploaded;
                owner.Files.Add(f);
                return f;
            }
        }

        /// <summary>
        /// The file with that ID, or null.
        /// </summary>
        public HostedFile FindFile(string id)
        {
            lock (syncRoot)
                return AllFiles.FirstOrDefault(f => f.Id == id);
        }

        /// <summary>
        /// Deletes a file of its account and every link to it.
        /// </summary>
        public void RemoveFile(HostedFile file)
        {
            lock (syncRoot)
            {
                file.Owner.Files.Remove(file);
                foreach (Folder folder in AllFolders)
                {
                    folder.Links.RemoveAll(l => l.File == file);
                    foreach (SubFolder sub in folder.SubFolders)
                        sub.Links.RemoveAll(l => l.File == file);
                }
            }
        }

        /// <summary>
        /// Adds a folder to a premium account, with a new ID and admin password.
        /// </summary>
        public Folder AddFolder(Account owner, string name, string headline = "", string password = "", string nick = "")
        {
            lock (syncRoot)
            {
                Folder f = new Folder();
                f.Owner = owner;
                f.Id = NewId(1000000, 9999999);
                f.AdminPassword = NewPassword();
                f.Name = name;
                f.Headline = headline;
                f.Password = password;
                f.Nick = nick;
                owner.Folders.Add(f);
                return f;
            }
        }

        /// <summary>
        /// The folder with that ID, or null.
        /// </summary>
        public Folder FindFolder(string id)
        {
            lock (syncRoot)
                return AllFolders.FirstOrDefault(f => f.Id == id);
        }

        /// <summary>
        /// Adds a sub-folder, numbered one past the highest of the folder.
        /// </summary>
        public SubFolder AddSubFolder(Folder folder, string name, string description = "", string password = "")
        {
            lock (syncRoot)
            {
                SubFolder s = new SubFolder();
                s.Id = folder.SubFolders.Count == 0 ? 1 : folder.SubFolders.Max(x => x.Id) + 1;
                s.Name = name;
                s.Description = description;
                s.Password = password;
                s.Created = DateTime.Now;
                folder.SubFolders.Add(s);
                return s;
            }
        }

        /// <summary>
        /// Links a file into a folder (sub == null) or one of its sub-folders; no duplicates.
        /// </summary>
        public FileLink AddLink(Folder folder, SubFolder sub, HostedFile file, string description = "")
        {
            lock (syncRoot)
            {
                List<FileLink> links = sub == null ? folder.Links : sub.Links;
                FileLink link = links.FirstOrDefault(l => l.File == file);
                if (link == null)
                {
                    link = new FileLink();
                    link.File = file;
                    link.Description = description;
                    links.Add(link);
                }
                return link;
            }
        }

        private string NewId(int min, int max)
        {
            lock (syncRoot)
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
            lock (syncRoot)
            {
                const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < 8; i++)
                    sb.Append(chars[rng.Next(chars.Length)]);
                return sb.ToString();
            }
        }

        /// <summary>
        /// The account with that login, type and password, or null.
        /// </summary>
        private Account LogIn(bool premium, string login, string password)
        {
            Account a = FindAccount(premium, login);
            return a != null && a.Password == password ? a : null;
        }

        // ---- HTTP ----

        /// <summary>
        /// Starts listening; each request is answered on a pool thread.
        /// </summary>
        public void Start()
        {
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Name = "RSService";
            thread.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx = null;
                if (!Quiet(() => ctx = listener.GetContext()))
                    break;
                ThreadPool.QueueUserWorkItem(Handle, ctx);
            }
        }

        /// <summary>
        /// Runs an action whose failure (a closed listener or connection) only needs noting.
        /// </summary>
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

        private void Handle(object state)
        {
            HttpListenerContext ctx = (HttpListenerContext)state;
            try
            {
                string raw = ctx.Request.RawUrl;
                int q = raw.IndexOf('?');
                string path = q < 0 ? raw : raw.Substring(0, q);
                Form form = new Form();
                form.Add(q < 0 ? "" : raw.Substring(q + 1));
                string type = ctx.Request.ContentType ?? "";
                if (ctx.Request.HttpMethod == "POST" && !type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
                {
                    using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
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

        /// <summary>
        /// The account whose session cookie the request carries ("user=TOKEN", any extras ignored).
        /// </summary>
        private Account FromCookie(HttpListenerRequest req, bool? premium)
        {
            string header = req.Headers["Cookie"] ?? "";
            foreach (string part in header.Split(';', ','))
            {
                string p = part.Trim();
                if (!p.StartsWith("user="))
                    continue;
                string token = p.Substring(5).Trim();
                Account a = accounts.FirstOrDefault(x => x.Token == token && (premium == null || x.Premium == premium));
                if (a != null)
                    return a;
            }
            return null;
        }

        /// <summary>
        /// premiumzone.cgi / collectorszone.cgi: login, account page, paging, exports, new folder, kill files.
        /// </summary>
        private void Zone(HttpListenerContext ctx, bool premium, Form form)
        {
            Account acc;
            string html = null;
            List<HostedFile> export = null;
            lock (syncRoot)
            {
                string user = form.Get(premium ? "login" : "username");
                if (user != null && form.Has("password"))
                    acc = LogIn(premium, user, form.Get("password"));
                else
                    acc = FromCookie(ctx.Request, premium);
                if (acc == null)
                {
                    Send(ctx, 200, "text/html", Pages.Simple("Login failed", "Wrong login or password, or the session has expired."));
                    return;
                }
                if (form.Has("export") || form.Has("export2"))
                    export = acc.Files.ToList();
                else
                {
                    if (premium && form.Has("newfolder"))
                    {
                        string name = (form.Get("newfoldername") ?? "").Trim();
                        if (name.Length > 0)
                            AddFolder(acc, name);
                    }
                    else if (form.Has("killfiles"))
                        KillFiles(acc, form);
                    int skip;
                    int.TryParse(form.Get("skip"), out skip);
                    html = Pages.Account(this, acc, Math.Max(0, skip));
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

        /// <summary>
        /// Deletes the account's files named by "kill-ID-KILLCODE=on" fields when id and killcode match.
        /// </summary>
        private void KillFiles(Account acc, Form form)
        {
            foreach (string code in form.Suffixes("kill-"))
            {
                HostedFile file = acc.Files.FirstOrDefault(f => f.Id + "-" + f.Killcode == code);
                if (file != null)
                    RemoveFile(file);
            }
        }

        /// <summary>
        /// folderadmin.cgi: which action a post is follows from its fields.
        /// </summary>
        private string FolderAdmin(Form form)
        {
            lock (syncRoot)
            {
                Folder folder = FindFolder(form.Get("login") ?? "");
                if (folder == null || folder.AdminPassword != form.Get("adminpassword"))
                    return Pages.Simple("Folder admin", "Wrong folder ID or admin password.");

                int subId;
                int.TryParse(form.Get("subfolder"), out subId);
                string browse = form.Get("browse");
                int at = browse == null ? -1 : browse.LastIndexOf("ID=");
                if (subId == 0 && at >= 0)
                    int.TryParse(browse.Substring(at + 3), out subId);
                SubFolder sub = subId > 0 ? folder.FindSub(subId) : null;
                if (subId > 0 && sub == null)
                    return Pages.Folder(folder, null, "Sub-folder " + subId + " does not exist.");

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
                else if (form.Has("savesubfolderpassword") && sub != null)
                    sub.Password = (form.Get("subfolderpassword") ?? "").Trim();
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
                return Pages.Folder(folder, sub, msg);
            }
        }

        /// <summary>
        /// The sub-folder whose number is the given text, or null.
        /// </summary>
        private static SubFolder SubById(Folder folder, string id)
        {
            int number;
            return int.TryParse(id, out number) ? folder.FindSub(number) : null;
        }

        private string DeleteEntries(Folder folder, SubFolder sub, Form form)
        {
            if (form.Get("reallydelete") == null)
                return "Tick the confirmation box to delete the marked entries.";
            List<string> ids = form.Suffixes("check_");
            // A marked sub-folder that still holds files refuses the whole post: nothing is deleted, so the
            // client can empty it and send the same form again.
            foreach (string id in ids)
            {
                SubFolder s = sub == null ? SubById(folder, id) : null;
                if (s != null && s.Links.Count > 0)
                    return "You can only delete empty sub-folders.";
            }
            int n = 0;
            foreach (string id in ids)
            {
                SubFolder s = sub == null ? SubById(folder, id) : null;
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
                return "Sub-folder " + AddSubFolder(folder, nameOrUrl, description).Name + " created.";
            // Any URL holding ".../files/ID/..." names a file.
            Match id = Regex.Match(nameOrUrl, "/files/([^/]*)", RegexOptions.IgnoreCase);
            HostedFile file = id.Success ? FindFile(id.Groups[1].Value.Trim()) : null;
            if (file == null)
                return "File not found.";
            AddLink(folder, sub, file, description);
            return "File added.";
        }

        /// <summary>
        /// edit_filename_ID / edit_description_ID: sub-folder name and description, or a link's description.
        /// </summary>
        private string SaveEdit(Folder folder, SubFolder sub, Form form)
        {
            int n = 0;
            List<FileLink> links = sub == null ? folder.Links : sub.Links;
            foreach (KeyValuePair<string, string> pair in form.Pairs)
            {
                bool isName = pair.Key.StartsWith("edit_filename_");
                if (!isName && !pair.Key.StartsWith("edit_description_"))
                    continue;
                string id = pair.Key.Substring(isName ? 14 : 17);
                FileLink link = links.FirstOrDefault(l => l.File.Id == id);
                SubFolder s = sub == null ? SubById(folder, id) : null;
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

        /// <summary>
        /// upload.cgi: multipart form with mirror, login/freeaccountid, password and the file in "filecontent".
        /// </summary>
        private void Upload(HttpListenerContext ctx)
        {
            MemoryStream body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            List<Multipart.Part> parts = Multipart.Parse(body.GetBuffer(), (int)body.Length, ctx.Request.ContentType);
            Dictionary<string, string> fields = parts.Where(p => p.FileName == null).GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First().Text);
            Multipart.Part filePart = parts.FirstOrDefault(p => p.Name == "filecontent" && p.FileName != null);

            bool premium = fields.ContainsKey("login");
            string login;
            string password;
            fields.TryGetValue(premium ? "login" : "freeaccountid", out login);
            fields.TryGetValue("password", out password);
            Account acc = LogIn(premium, login, password);

            string error = acc == null ? "wrong login or password"
                : filePart == null || filePart.FileName.Trim().Length == 0 ? "no file was sent"
                : null;
            if (error != null)
            {
                Send(ctx, 200, "text/html", Pages.Simple("Upload failed", "Upload failed: " + error + "."));
                return;
            }
            byte[] content = new byte[filePart.Length];
            Buffer.BlockCopy(body.GetBuffer(), filePart.Offset, content, 0, filePart.Length);
            Send(ctx, 200, "text/html", Pages.Simple("Upload complete", "Your file: " + AddFile(acc, filePart.FileName, content).Url));
        }

        /// <summary>
        /// GET /files/ID/NAME: the bytes, counted as one download.
        /// </summary>
        private void Download(HttpListenerContext ctx, string path)
        {
            HostedFile file = FindFile(path.Split('/')[2]);
            if (file == null)
            {
                Send(ctx, 404, "text/html", Pages.Simple("Not found", "This file does not exist or was deleted."));
                return;
            }
            lock (syncRoot)
            {
                Account by = FromCookie(ctx.Request, null);
                file.DownloadCount++;
                file.LastDownload = DateTime.Now;
                if (by != null)
                    by.Downloads.Add(new KeyValuePair<DateTime, long>(DateTime.Now, file.Size));
            }
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength64 = file.Size;
            Quiet(() => file.WriteTo(ctx.Response.OutputStream)); // the client may read a few bytes and hang up
        }
    }

    /// <summary>
    /// Form fields in order. Values are decoded leniently: '+' is a space, valid %xx a byte, the rest as is
    /// (the client URL-encodes only some of its values).
    /// </summary>
    public class Form
    {
        private readonly List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

        public List<KeyValuePair<string, string>> Pairs
        {
            get { return pairs; }
        }

        /// <summary>
        /// The names that start with prefix, without it.
        /// </summary>
        public List<string> Suffixes(string prefix)
        {
            return pairs.Where(p => p.Key.StartsWith(prefix)).Select(p => p.Key.Substring(prefix.Length)).ToList();
        }

        /// <summary>
        /// Adds the fields of a query string or urlencoded body.
        /// </summary>
        public void Add(string s)
        {
            foreach (string item in (s ?? "").Split('&'))
            {
                if (item.Length == 0)
                    continue;
                int eq = item.IndexOf('=');
                pairs.Add(new KeyValuePair<string, string>(Decode(eq < 0 ? item : item.Substring(0, eq)), eq < 0 ? "" : Decode(item.Substring(eq + 1))));
            }
        }

        /// <summary>
        /// Whether a field has that name.
        /// </summary>
        public bool Has(string name)
        {
            return pairs.Any(p => p.Key == name);
        }

        /// <summary>
        /// The value of the first field with that name, or null.
        /// </summary>
        public string Get(string name)
        {
            return pairs.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
        }

        private static string Decode(string s)
        {
            List<byte> bytes = new List<byte>();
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