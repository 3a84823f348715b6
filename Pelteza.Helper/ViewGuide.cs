using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Pelteza.Helper
{
	/// <summary>
	/// Opens the user guides with the system's viewer.
	/// </summary>
	public class ViewGuide
	{
		/// <summary>
		/// A missing file or a viewer that does not start shows ERROR_HELP_NOTFOUND.
		/// </summary>
		public static void ViewUserGuide(string path)
		{
			try
			{
				if (!File.Exists(path))
					throw new FileNotFoundException(path);
				Process.Start(path);
			}
			catch (Exception)
			{
				MessageBox.Show(Resources.ERROR_HELP_NOTFOUND, Resources.ERROR_HELP_NOTFOUND_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
