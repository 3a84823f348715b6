using System.Windows.Forms;

namespace Pelteza.Common
{
	/// <summary>
	/// Text exchange with the system clipboard.
	/// </summary>
	public class ClipboardCore
	{
		public static void CopyTextToClipboad(string text)
		{
			Clipboard.SetText(text);
		}

		/// <summary>
		/// Returns an empty string when the clipboard holds no text.
		/// </summary>
		public static string PasteTextFromClipboad()
		{
			return Clipboard.ContainsText() ? Clipboard.GetText() : "";
		}
	}
}
