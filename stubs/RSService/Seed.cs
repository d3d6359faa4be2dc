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
    /// <summary>
    /// Loads seed files into a service.
    /// </summary>
    public static class Seed
    {
        /// <summary>
        /// Applies every directive of the file; a bad line throws a FormatException naming it.
        /// </summary>
        public static void Load(Service svc, string path)
        {
            int lineNo = 0;
            foreach (string line in File.ReadAllLines(path))
            {
                lineNo++;
                List<string> f = Split(line);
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
        }

        private static string Arg(List<string> f, int i)
        {
            return i < f.Count && f[i] != "-" ? f[i] : "";
        }

        private static long Num(List<string> f, int i, long def)
        {
            return i < f.Count && f[i] != "-" ? long.Parse(f[i]) : def;
        }

        /// <summary>
        /// The item looked up, or an error "no " + what when it is null.
        /// </summary>
        private static T Found<T>(T item, string what) where T : class
        {
            if (item == null)
                throw new ArgumentException("no " + what);
            return item;
        }

        private static Account Acc(Service svc, string login)
        {
            return Found(svc.FindAccount(true, login) ?? svc.FindAccount(false, login), "account " + login);
        }

        private static Folder Fold(Service svc, string name)
        {
            return Found(svc.AllFolders.FirstOrDefault(x => x.Name == name), "folder " + name);
        }

        private static void Apply(Service svc, List<string> f)
        {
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
                    Account a = Acc(svc, f[1]);
                    a.XxlLimitGB = (int)Num(f, 2, 25);
                    a.XxlDeleteDays = (int)Num(f, 3, 90);
                    break;
                case "file":
                    long downloads = Num(f, 4, 0);
                    long lastAgo = Num(f, 5, 0);
                    long upAgo = Num(f, 6, Math.Max(30, lastAgo + 1));
                    HostedFile file = svc.AddFile(Acc(svc, f[1]), f[2], Num(f, 3, 0) * 1000, now.AddDays(-upAgo).AddMinutes(-17 * f[2].Length));
                    file.DownloadCount = (int)downloads;
                    if (downloads > 0)
                        file.LastDownload = now.AddDays(-lastAgo).AddMinutes(-3 * f[2].Length);
                    break;
                case "folder":
                    svc.AddFolder(Acc(svc, f[1]), f[2], Arg(f, 3), Arg(f, 4), Arg(f, 5));
                    break;
                case "subfolder":
                    svc.AddSubFolder(Fold(svc, f[1]), f[2], Arg(f, 4), Arg(f, 3));
                    break;
                case "link":
                    string[] p = f[1].Split(new char[] { '/' }, 2);
                    Folder folder = Fold(svc, p[0]);
                    SubFolder sub = p.Length > 1 ? Found(folder.FindSub(p[1]), "sub-folder " + f[1]) : null;
                    HostedFile target = Found(svc.AllFiles.FirstOrDefault(x => x.Name == f[2]), "file " + f[2]);
                    svc.AddLink(folder, sub, target, Arg(f, 3));
                    break;
                default:
                    throw new ArgumentException("unknown directive " + f[0]);
            }
        }

        /// <summary>
        /// Blank-separated fields; "double quoted" fields may hold blanks.
        /// </summary>
        private static List<string> Split(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false;
            bool any = false;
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