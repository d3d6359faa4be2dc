// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers and upload form (FileUploadManager): reads the upload post.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace RSService
{
    /// <summary>
    /// Splits a multipart/form-data body held in one buffer into its parts.
    /// </summary>
    public static class Multipart
    {
        /// <summary>
        /// One part: field name, file name (null for a plain field), where its data lies in the body,
        /// and the value of a plain field as text.
        /// </summary>
        public class Part
        {
            public string Name;
            public string FileName;
            public int Offset;
            public int Length;
            public string Text;
        }

        /// <summary>
        /// The parts of the first length bytes of body, with the boundary named in contentType.
        /// </summary>
        public static List<Part> Parse(byte[] body, int length, string contentType)
        {
            List<Part> parts = new List<Part>();
            Match m = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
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
                Match name = Regex.Match(headers, "\\bname=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                Match file = Regex.Match(headers, "\\bfilename=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                Part part = new Part();
                part.Name = name.Success ? name.Groups[1].Value : "";
                part.FileName = file.Success ? file.Groups[1].Value : null;
                part.Offset = dataStart;
                part.Length = next - dataStart;
                if (part.FileName == null)
                    part.Text = Encoding.UTF8.GetString(body, dataStart, part.Length);
                parts.Add(part);
                pos = next;
            }
            return parts;
        }

        /// <summary>
        /// Index of needle (from its byte skip on) in hay[from..length), or -1.
        /// </summary>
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