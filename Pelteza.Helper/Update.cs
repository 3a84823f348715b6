using System;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Text;


namespace Pelteza.Helper
{
	/// <summary>
	/// Checks for and starts application updates.
	/// </summary>
	public class Update
	{
        /// <summary>
        /// Check for updates
        /// </summary>
        /// <param name="url">URL of the version document</param>
        /// <param name="section">version section of the document (pelteza_user or pelteza_admin)</param>
        /// <param name="appUrl">URL of the update document</param>
        /// <returns><see langword="true" /> if this version is newer than the one installed locally, <see langword="false" /> otherwise</returns>
		public static bool Check(string url, string section, ref string appUrl)
		{
			Version v = null;
			XmlDocument doc = new XmlDocument();
			
			try
			{
				// Both the document and the reader have no resolver and the DTD is ignored, so
				// loading fetches no external entities or DTDs.
				doc.XmlResolver = null;
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(url, settings))
				{
					doc.Load(reader);
				}
				
				XmlNode root = doc.DocumentElement;
				XmlNode node = null;
				
				node = root.SelectSingleNode(section);
				
				if (node != null)
				{
					XmlNode ver = node.SelectSingleNode(Resources.XML_SECTION_VERSION);
					
					if (ver != null)
					{
						// Malformed version text throws, and the empty catch below then leaves v
						// null.
						v = new Version(ver.LastChild.Value);
					}
					
					XmlNode app = node.SelectSingleNode(Resources.XML_SECTION_URL);
					
					if (app != null)
					{
						// appUrl changes only when a URL node exists, and a parse error on the
						// version above leaves it untouched.
						appUrl = app.LastChild.Value;
					}
				}

				TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, Resources.LOG_INFO_UPDATE);
			}
			catch
			{}
			
			Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;			

			if (currentVersion.CompareTo(v) < 0)
			{
				TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, Resources.LOG_INFO_UPDATE_NEWVERSION);
				return true;
			}

			return false;
		}

        /// <summary>
        /// Closes the application and downloads and runs the latest version.
        /// </summary>
        /// <param name="name">name of the application to update</param>
        /// <param name="appUrl">URL of the deployment information</param>
        /// <returns><see langword="true" /> if we were able to start the updating process, <see langword="false" /> otherwise</returns>
		public static bool UpdateApplication(string name, string appUrl)
		{
			try 
			{
				string assemblyLocation = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
				if (File.Exists(Path.Combine(assemblyLocation, Resources.UPDATER_NAME)))
				{
					ProcessStartInfo startInfo = new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + Resources.UPDATER_NAME);
					StringBuilder arguments = new StringBuilder("");

					// Each value is wrapped in quotes after StripQuotes, so a"b becomes "ab" and
					// stays one argument.
					arguments.Append("\"");
					arguments.Append(StripQuotes(name));
					arguments.Append("\"");
					arguments.Append(" ");
					arguments.Append("\"");
					arguments.Append(StripQuotes(appUrl));
					arguments.Append("\"");
					startInfo.Arguments = arguments.ToString();
					startInfo.UseShellExecute = false;
					Process.Start(startInfo);
					TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, Resources.LOG_INFO_UPDATE_DOWNLOAD);
					return true;
				}
		    } 
			catch (Exception e)
			{
                throw new Exception(Resources.ERROR_UPDATE + e.Message);
		    }

			return false;
		}

        /// <summary>
        /// Removes quotes so a value stays a single command line argument.
        /// </summary>
        /// <param name="value">value to clean</param>
        /// <returns>the value without quotes</returns>
		private static string StripQuotes(string value)
		{
			// Null passes through, and StringBuilder.Append(null) adds nothing, giving an empty
			// quoted argument.
			if (value == null)
			{
				return null;
			}

			return value.Replace("\"", "");
		}
	}
}
