// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers; this file only fills the in-memory state for a run.
//
// Seed file format: one directive per line; blank lines and lines starting with '#' are skipped.
// Fields are separated by blanks; put a field holding blanks in double quotes. "-" means empty.
//   premium   <login> <password>                      add a premium account
//   collector <login> <password>                      add a collector account
//   xxl       <login> <limitGB> [days]                XXL notice once the account stores more than limitGB
//   file      <login> <name> <sizeKB> [downloads] [lastDownloadDaysAgo] [uploadedDaysAgo]
//             a file of generated filler (sizeKB * 1000 bytes); with 0 downloads it was never downloaded;
//             uploadedDaysAgo defaults to 30, or one more than lastDownloadDaysAgo if that is older
//   folder    <login> <name> <headline> [password] [nick]      a folder of a premium account
//   subfolder <folder name> <name> <password> [description]   password is digits or "-"
//   link      <folder name>[/<sub-folder name>] <file name> [description]
// Accounts are looked up by login (premium first), folders and files by name (the first one found).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace RSService
{
    public static class Seed
    {
        public static void Load(Service svc, string path)
        {
            int lineNo = 0;
            foreach (string line in File.ReadAllLines(path))
            {
                lineNo++;
                var f = Split(line);
                if (f.Count == 0 || f[0].StartsWith("#"))
                    continue;
                try
                {
                    Apply(svc, f);
                }
                catch (Exception ex)
                {
                    throw new FormatException(path + ":" + lineNo + ": " + ex.Message);
                }
            }
            // Work out the MD5 of the filler files in the background so the first export does not wait.
            var files = svc.AllFiles.ToList();
            new System.Threading.Thread(() => files.ForEach(x => _ = x.Md5)) { IsBackground = true }.Start();
        }

        private static void Apply(Service svc, List<string> f)
        {
            string Arg(int i) => i < f.Count && f[i] != "-" ? f[i] : "";
            long Num(int i, long def) => i < f.Count && f[i] != "-" ? long.Parse(f[i]) : def;
            Account Acc(string login) => svc.FindAccount(true, login) ?? svc.FindAccount(false, login)
                ?? throw new ArgumentException("no account " + login);
            Folder Fold(string name) => svc.AllFolders.FirstOrDefault(x => x.Name == name) ?? throw new ArgumentException("no folder " + name);
            if (f.Count < 3)
                throw new ArgumentException("too few fields");
            DateTime now = DateTime.Now;
            switch (f[0])
            {
                case "premium":
                case "collector":
                    svc.AddAccount(f[0] == "premium", f[1], f[2]);
                    break;
                case "xxl":
                    var a = Acc(f[1]);
                    a.XxlLimitGB = (int)Num(2, 25);
                    a.XxlDeleteDays = (int)Num(3, 90);
                    break;
                case "file":
                    long downloads = Num(4, 0), lastAgo = Num(5, 0);
                    long upAgo = Num(6, Math.Max(30, lastAgo + 1));
                    var file = svc.AddFile(Acc(f[1]), f[2], Num(3, 0) * 1000, now.AddDays(-upAgo).AddMinutes(-17 * f[2].Length));
                    file.DownloadCount = (int)downloads;
                    if (downloads > 0)
                        file.LastDownload = now.AddDays(-lastAgo).AddMinutes(-3 * f[2].Length);
                    break;
                case "folder":
                    var owner = Acc(f[1]);
                    if (!owner.Premium)
                        throw new ArgumentException("folders belong to premium accounts");
                    svc.AddFolder(owner, f[2], Arg(3), Arg(4), Arg(5));
                    break;
                case "subfolder":
                    if (Arg(3).Any(c => c < '0' || c > '9'))
                        throw new ArgumentException("sub-folder passwords are digits");
                    svc.AddSubFolder(Fold(f[1]), f[2], Arg(4), Arg(3));
                    break;
                case "link":
                    string[] p = f[1].Split(new[] { '/' }, 2);
                    var folder = Fold(p[0]);
                    var sub = p.Length > 1 ? folder.FindSub(p[1]) ?? throw new ArgumentException("no sub-folder " + f[1]) : null;
                    var target = svc.AllFiles.FirstOrDefault(x => x.Name == Service.CleanName(f[2])) ?? throw new ArgumentException("no file " + f[2]);
                    svc.AddLink(folder, sub, target, Arg(3));
                    break;
                default:
                    throw new ArgumentException("unknown directive " + f[0]);
            }
        }

        /// <summary>Blank-separated fields; "double quoted" fields may hold blanks.</summary>
        private static List<string> Split(string line)
        {
            var fields = new List<string>();
            var cur = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line.Trim())
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                        fields.Add(cur.ToString());
                    cur.Clear();
                    any = false;
                }
                else
                {
                    cur.Append(c);
                    any = true;
                }
            }
            if (any)
                fields.Add(cur.ToString());
            return fields;
        }
    }
}
