/*
 * A list of file items built from FileInfo records that can be compared with an earlier filtered
 * snapshot to pick out one newly appeared file. MakeSnapshot filters by file name, ContainsFile
 * matches by Url, and FindNew uses both of them.
 */
using System.Collections.Generic;

namespace RS.Admin.Code
{
    public class AdvancedFileItemList : List<AdvancedFileItem>
    {
        public static AdvancedFileItemList CreateFrom(List<FileInfo> files)
        {
            var result = new AdvancedFileItemList();

            files.ForEach(file =>
            {
                result.Add(new AdvancedFileItem(file));
            });

            return result;
        }

        public AdvancedFileItem FindNew(AdvancedFileItemList snapshot, string fileName)
        {
            AdvancedFileItem result = null;

            var newSnapshot = MakeSnapshot(fileName);
            // The search runs only when exactly one matching item has appeared since the snapshot,
            // or when the snapshot was empty. For example, 3 before and 4 now searches, but 3
            // before and 5 now returns null.
            if (newSnapshot.Count - snapshot.Count == 1 || snapshot.Count == 0)
            {
                // With an empty snapshot, this returns the first matching item.
                var found = newSnapshot.Find(item => !snapshot.ContainsFile(item.Url));
                if (found != null)
                    result = found;
            }

            return result;
        }

        public bool ContainsFile(string fileNameUrl)
        {
            return Find(obj => Util.StrEqual(obj.Url, fileNameUrl, true)) != null;
        }

        public AdvancedFileItemList MakeSnapshot(string fileName)
        {
            var result = new AdvancedFileItemList();

            // Keeps the items whose Url contains fileName; the result holds the same item objects,
            // not copies.
            ForEach( item =>
            {
                if (Util.StringContains(item.Url, fileName, true))
                    result.Add(item);
            });

            return result;
        }
    }
}
