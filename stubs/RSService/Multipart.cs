// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers and upload form (FileUploadManager): reads the upload post.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace RSService
{
    /// <summary>Splits a multipart/form-data body held in one buffer into its parts.</summary>
    public static class Multipart
    {
        public class Part
        {
            public string Name;
            /// <summary>Null for a plain field.</summary>
            public string FileName;
            public int Offset;
            public int Length;
            /// <summary>The value of a plain field.</summary>
            public string Text;
        }

        public static List<Part> Parse(byte[] body, int length, string contentType)
        {
            var parts = new List<Part>();
            var m = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            if (!m.Success)
                return parts;
            byte[] delim = Encoding.ASCII.GetBytes("\r\n--" + m.Groups[1].Value);
            byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            // The first delimiter has no CRLF before it when the body starts with it.
            int pos = IndexOf(body, length, delim, 2, 0) == 0 ? 0 : IndexOf(body, length, delim, 0, 0);
            int skip = pos == 0 ? 2 : 0;
            while (pos >= 0)
            {
                int start = pos + delim.Length - skip;
                skip = 0;
                if (start + 1 >= length || (body[start] == '-' && body[start + 1] == '-'))
                    break;
                int hEnd = IndexOf(body, length, headerEnd, 0, start);
                if (hEnd < 0)
                    break;
                string headers = Encoding.UTF8.GetString(body, start, hEnd - start);
                int dataStart = hEnd + 4;
                int next = IndexOf(body, length, delim, 0, dataStart);
                if (next < 0)
                    break;
                var name = Regex.Match(headers, "\\bname=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                var file = Regex.Match(headers, "\\bfilename=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                var part = new Part
                {
                    Name = name.Success ? name.Groups[1].Value : "",
                    FileName = file.Success ? file.Groups[1].Value : null,
                    Offset = dataStart,
                    Length = next - dataStart
                };
                if (part.FileName == null)
                    part.Text = Encoding.UTF8.GetString(body, dataStart, part.Length);
                parts.Add(part);
                pos = next;
            }
            return parts;
        }

        /// <summary>Index of needle (from its byte skip on) in hay[from..length), or -1.</summary>
        private static int IndexOf(byte[] hay, int length, byte[] needle, int skip, int from)
        {
            int count = needle.Length - skip;
            for (int i = from; i <= length - count; i++)
            {
                i = Array.IndexOf(hay, needle[skip], i, length - count - i + 1);
                if (i < 0)
                    return -1;
                int j = 1;
                while (j < count && hay[i + j] == needle[skip + j])
                    j++;
                if (j == count)
                    return i;
            }
            return -1;
        }
    }
}
