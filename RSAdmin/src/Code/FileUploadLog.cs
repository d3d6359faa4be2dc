using System; 
using System.Text; 
using System.IO; 
using System.Windows.Forms;

namespace RS.Admin.Code 
{
	/// <summary>
	/// Provides static utils for the uploads log file.
	/// </summary>
	public static class FileUploadLog
	{
		/// <summary>
		/// Get all logging messages from the log file.
		/// </summary>
		public static string[] ReadAllLog()
		{
			if (File.Exists(Config.UploadLogFileName))
			{
				return File.ReadAllLines(Config.UploadLogFileName);
			}
			// A missing log gives an empty array instead of null.
			return new string[0];
		}
                
		/// <summary>
		/// Appends a collection of messages to the log file.
		/// </summary>
		/// <param name="messages"></param>
		public static void AppendLog(string[] messages)
		{
			try
			{
				StringBuilder builder = new StringBuilder();
				foreach (string message in messages)
				{
					// Messages are joined with no separator, so each must carry its own line break
					// for ReadAllLog to split them.
					builder.Append(message);
				}
				if (File.Exists(Config.UploadLogFileName) == false)
				{
					File.WriteAllText(Config.UploadLogFileName, builder.ToString());
				}
				else
				{
					File.AppendAllText(Config.UploadLogFileName, builder.ToString());
				}
			}
			catch(Exception exp)
			{
				// Write failures are logged only and the messages are lost.
				Util.DebugWrite("UploadsLog.AppendLog", exp); 
			}
		}

		/// <summary>
		/// Clear all messages in the log.
		/// </summary>
		/// <returns></returns>
		public static bool ClearLog()
		{
			bool result = false; 
			try
			{
				if (File.Exists(Config.UploadLogFileName))
				{
					File.Delete(Config.UploadLogFileName); 
					// True only if a file existed and is now gone; no log file to clear gives
					// false.
					result = File.Exists(Config.UploadLogFileName) == false; 
				}
			}
			catch (Exception exp)
			{
				UIContext.ShowErrorMessage("Clear log", "There was an error while clearing uploads log file.", exp); 
			}			
			return result; 
		}
	}
}
