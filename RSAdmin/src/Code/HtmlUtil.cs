using System;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;

namespace RS.Admin.Code
{
	/// <summary>
	/// Static helpers for HTTP requests and responses and for parsing html.
	/// </summary>
	public static class HtmlUtil
	{
		#region HTTP-TCP/IP Request & Response Methods

		/// <summary>
		/// Sends data to url.
		/// </summary>
		/// <param name="url">The URL to which the data is required to be posted.</param>
		/// <param name="postData">Post Data that is posted to the URL.</param>
		/// <returns>Return a new instance of HttpWebResponse.</returns>
		public static HttpWebResponse HttpPostRequestData(string url, string postData)
		{
			HttpWebRequest request;
			return HttpPostRequestData(url, postData, out request);
		}

		/// <summary>
		/// Sends data to URL....
		/// </summary>
		/// <param name="url">The URL to which the data is required to be posted.</param>
		/// <param name="postData">Post Data that is posted to the URL.</param>
		/// <param name="request">Output: An instance of HttpWebRequest</param>
		/// <returns>Return a new instance of HttpResponse.</returns>
		public static HttpWebResponse HttpPostRequestData(string url, string postData, out HttpWebRequest request)
		{
			return HttpPostRequestData(url, postData, null, out request);
		}

		/// <summary>
		/// Sends data to URL....
		/// </summary>
		/// <param name="url"></param>
		/// <param name="postData"></param>
		/// <param name="cookie"></param>
		/// <param name="request"></param>
		/// <returns></returns>
		public static HttpWebResponse HttpPostRequestData(string url, string postData, string cookie, out HttpWebRequest request)
		{
			request = (HttpWebRequest) WebRequest.Create(url);
			// Redirects are not followed so the caller can read the Location and Set-Cookie
			// headers of a 302 itself.
			request.AllowAutoRedirect = false;
			request.ContentType = "application/x-www-form-urlencoded";
			request.Method = "POST";
			if (cookie != null && cookie.Length > 0)
			{
				request.Headers.Add(HttpRequestHeader.Cookie, cookie);
			}
			// ASCII encoding replaces non-ASCII characters with '?', so postData must already be
			// URL-encoded.
			byte[] data = ASCIIEncoding.ASCII.GetBytes(postData);
			request.ContentLength = data.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
				stream.Close();
			}
			// HTTP error statuses raise WebException; the caller owns the returned response and
			// must close it.
			return (HttpWebResponse) request.GetResponse();
		}

		/// <summary>
		/// Checks whether the url returns any data.
		/// </summary>
		/// <param name="url">The URL to request.</param>
		/// <param name="cookie"></param>
		/// <returns>True if the response has data.</returns>
		public static bool TouchFile(string url, string cookie)
		{
			bool result;
			WebRequest request = WebRequest.Create(url);
			if (cookie != null && cookie.Length > 0)
			{
				request.Headers.Add(HttpRequestHeader.Cookie, cookie);
			}
			WebResponse response = request.GetResponse();
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				// Read returns -1 at end of stream, so an empty body gives false. A leading NUL
				// character also gives false.
				result = reader.Read() > 0;
			}
			// Not reached if GetResponse or Read throws.
			CloseResponse(response);
			return result;
		}

		/// <summary>
		/// Gets HttpWebResponse.
		/// </summary>
		/// <param name="url">The URL to request.</param>
		/// <param name="cookie"></param>
		/// <param name="request"></param>
		/// <returns>Return a new instance of HttpResponse.</returns>
		public static HttpWebResponse HttpGetRequestData(string url, string cookie, out HttpWebRequest request)
		{
			request = (HttpWebRequest) WebRequest.Create(url);
			request.AllowAutoRedirect = false;
			request.Method = "GET";
			if (cookie != null && cookie.Length > 0)
			{
				request.Headers.Add(HttpRequestHeader.Cookie, cookie);
			}
			return (HttpWebResponse) request.GetResponse();
		}

		/// <summary>
		/// Get data string from stream response.
		/// </summary>
		/// <param name="response">The stream response to get data from.</param>
		/// <param name="closeResponse">Close response after empty data from it.</param>
		/// <returns></returns>
		public static string GetStringFromWebResponse(WebResponse response, bool closeResponse)
		{
			try
			{
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					return reader.ReadToEnd();
				}
			}
			finally
			{
				if (closeResponse)
				{
					// Runs even when reading throws, so closeResponse = true always releases the
					// connection.
					CloseResponse(response);
				}
			}
		}

		/// <summary>
		/// Close the response.
		/// </summary>
		/// <param name="response">Response to be closed...</param>
		public static void CloseResponse(WebResponse response)
		{
			try
			{
				if (response != null)
				{
					response.Close();
				}
			}
			catch {}
		}

		#endregion

		#region HTTP-TCP/IP Request and Response String Parser

		/// <summary>
		/// Parse input tag value. Works only if the html has exact the input tag.
		/// </summary>
		/// <param name="html"></param>
		/// <param name="inputName"></param>
		/// <param name="resultString"> result of parsing.</param>
		/// <returns></returns>
		public static bool ParseInputValue(string html, string inputName, out string resultString)
		{
			int endIndex;
			return ParseInputValue(html, inputName, out resultString, out endIndex);
		}

		/// <summary>
		/// Parse input tag value. Works only if the html has exact the input tag.
		/// </summary>
		/// <param name="html"></param>
		/// <param name="inputName"></param>
		/// <param name="resultString"> result of parsing.</param>
		/// <param name="endIndex">end index of the return value.</param>
		/// <returns></returns>
		public static bool ParseInputValue(string html, string inputName, out string resultString, out int endIndex)
		{
			endIndex = 0;
			resultString = null;
			// Both checks cover the whole html, not one tag: the value read comes from the first
			// <input> even if another input has the requested name. Callers must pass a fragment
			// holding just the wanted tag.
			bool result =
				Util.StringContains(html, Consts.STARTTAG_INPUT, true) && Util.StringContains(html, string.Format(Consts.ATTR_NAME, inputName), true);
			if (result)
			{
				int input_index = html.IndexOf(Consts.STARTTAG_INPUT, StringComparison.CurrentCultureIgnoreCase);
				int start_index =
					html.IndexOf(Consts.ATTR_INPUT_VALUE, input_index, StringComparison.CurrentCultureIgnoreCase) + Consts.ATTR_INPUT_VALUE.Length;
				// A tag without a value attribute has no value to read.
				result = start_index >= Consts.ATTR_INPUT_VALUE.Length;
				if (result)
				{
					// Values holding an escaped quote are cut at the first quote.
					endIndex = html.IndexOf("\"", start_index);
					resultString = html.Substring(start_index, endIndex - start_index);
				}
			}
			return result;
		}

		/// <summary>
		/// Parse input tag attribute value. Works only if the html has exact the input tag.
		/// </summary>
		/// <param name="html"></param>
		/// <param name="inputName"></param>
		/// <param name="attributeName"></param>
		/// <param name="resultString"></param>
		/// <returns></returns>
		public static bool ParseInputAttributeValue(string html, string inputName, string attributeName, out string resultString)
		{
			int endIndex;
			return ParseInputAttributeValue(html, inputName, attributeName, out resultString, out endIndex);
		}

		/// <summary>
		/// Parse input tag attribute value. Works only if the html has exact the input tag.
		/// </summary>
		/// <param name="html"></param>
		/// <param name="inputName"></param>
		/// <param name="attributeName"></param>
		/// <param name="resultString"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
		public static bool ParseInputAttributeValue(string html,
													string inputName, string attributeName, out string resultString, out int endIndex)
		{
			endIndex = 0;
			resultString = null;
			bool result =
				Util.StringContains(html, Consts.STARTTAG_INPUT, true) && Util.StringContains(html, string.Format(Consts.ATTR_NAME, inputName), true);
			if (result)
			{
				int input_index = html.IndexOf(Consts.STARTTAG_INPUT, StringComparison.CurrentCultureIgnoreCase);
				string attributeStart = string.Format("{0}=\"", attributeName);
				int start_index =
					html.IndexOf(attributeStart, input_index, StringComparison.CurrentCultureIgnoreCase) + attributeStart.Length;
				endIndex = html.IndexOf("\"", start_index);
				resultString = html.Substring(start_index, endIndex - start_index);
			}
			return result;
		}


		/// <summary>
		/// Parse input tag name. Works only if the html has exact the input tag.
		/// </summary>
		/// <param name="html"></param>
		/// <param name="inputType"></param>
		/// <param name="inputName"></param>
		/// <returns></returns>
		public static bool ParseInputName(string html, string inputType, out string inputName)
		{
			inputName = null;
			bool result =
				Util.StringContains(html, Consts.STARTTAG_INPUT, true) && Util.StringContains(html, string.Format(Consts.ATTR_TYPE, inputType), true);
			if (result)
			{
				int input_index = html.IndexOf(Consts.STARTTAG_INPUT, StringComparison.CurrentCultureIgnoreCase);
				int start_index =
					html.IndexOf(Consts.ATTR_INPUT_NAME, input_index, StringComparison.CurrentCultureIgnoreCase) + Consts.ATTR_INPUT_NAME.Length;
				int endIndex = html.IndexOf("\"", start_index);
				inputName = html.Substring(start_index, endIndex - start_index);
			}
			return result;
		}

		/// <summary>
		/// Get the first match of the tag "a" in html, store its href in file_url and the last part of the href in file_name.
		/// </summary>
		/// <param name="html"></param>
		/// <param name="file_url"></param>
		/// <param name="file_name"></param>
		/// <returns></returns>
		public static bool ParseAhrefValue(string html, out string file_url, out string file_name)
		{
			file_url = null;
			file_name = null;
			bool result = Util.StringContains(html, Consts.STARTTAG_A_HREF, true);
			if (result)
			{
				//get href
				int a_tag_index = html.IndexOf(Consts.STARTTAG_A_HREF, StringComparison.CurrentCultureIgnoreCase);
				int start_index = a_tag_index + Consts.STARTTAG_A_HREF.Length;
				// Begins one character after href= to skip the opening quote, so only double- or
				// single-quoted hrefs followed by a double quote parse. Unquoted hrefs give wrong
				// text.
				int end_index = html.IndexOf("\"", start_index + 1);
				file_url = html.Substring(start_index + 1, end_index - start_index - 1);

				//get file_name
				int sindex = file_url.LastIndexOf("/");
				file_name = file_url.Substring(sindex + 1, file_url.Length - sindex - 1);
			}
			return result;
		}

		/// <summary>
		/// Reads every element in html.
		/// </summary>
		/// <param name="html">Html code is to be searched through.</param>
		/// <param name="iterateEvent">Event handler that receives parsed element infomation.</param>
		public static void LoopHtml(string html, EventHandler<IterateElementArgs> iterateEvent)
		{
			// Matches opening, closing and self-closing tags with optional attributes. Comments,
			// doctype and text are not matched, so they arrive as ContentHtml.
			Regex regex = new Regex(Consts.HTMLTAG_REGEX,
				RegexOptions.Singleline);
			MatchCollection matches = regex.Matches(html);
			int lastIndex = 0;
			StringBuilder htmlBuilder = new StringBuilder();

			// One args instance is reused for every call; handlers must copy any field they want
			// to keep.
			IterateElementArgs args = new IterateElementArgs();
			args.Cancel = false;

			foreach (Match match in matches)
			{
				string strTemp = html.Substring(lastIndex, match.Index - lastIndex);
				htmlBuilder.Append(strTemp);
				htmlBuilder.Append(match.Value);
				// Advanced before the handler runs, so a cancel leaves only the text after this tag
				// to be appended once.
				lastIndex = match.Index + match.Value.Length;

				if (iterateEvent != null)
				{
					args.RegexMatch = match;
					args.Element = match.Value;
					// Builds a new string of everything so far on every match, so cost grows
					// quadratically with page size.
					args.CurrentParsedHtml = htmlBuilder.ToString();
					args.ContentHtml = strTemp;

					iterateEvent(null, args);
					if (args.Cancel)
					{
						break;
					}
				}
			}
			// After the loop there is always one last call with Element, RegexMatch and
			// ContentHtml set to null; handlers must accept it as the end signal.
			htmlBuilder.Append(html.Substring(lastIndex));
			if (iterateEvent != null)
			{
				// Cancel is reset, so setting it in the final call has no effect.
				args.Cancel = false;
				args.ContentHtml = null;
				args.CurrentParsedHtml = htmlBuilder.ToString();
				args.Element = null;
				args.RegexMatch = null;
				iterateEvent(null, args);
			}
		}

		#endregion
	}

	/// <summary>
	/// Event args passed to the handler of HtmlUtil.LoopHtml for each element.
	/// </summary>
	public class IterateElementArgs : EventArgs
	{
		private Match regexMatch;
		private string element;
		private string contentHtml;
		private string currentParsedHtml;
		private bool cancel;

		/// <summary>
		/// Get or set whether to stop browsing the html code.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}

		/// <summary>
		/// Get the Match instance.
		/// </summary>
		public Match RegexMatch
		{
			get { return regexMatch; }
			internal set { regexMatch = value; }
		}

		/// <summary>
		/// Get the current matched element.
		/// </summary>
		public string Element
		{
			get { return element; }
			internal set { element = value; }
		}

		/// <summary>
		/// Contents of the html reading.
		/// </summary>
		public string ContentHtml
		{
			get { return contentHtml; }
			internal set { contentHtml = value; }
		}

		/// <summary>
		/// The current html code parsed until the last element.
		/// </summary>
		public string CurrentParsedHtml
		{
			get { return currentParsedHtml; }
			internal set { currentParsedHtml = value; }
		}
	}
}
