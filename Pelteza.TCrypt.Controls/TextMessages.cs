/*
 * Acts as a static message hub: callers use the Send methods, which raise the matching static
 * event for find, replace, go-to-line, protection mode or protection state and pass their
 * arguments through unchanged. Each Send method uses a null-conditional invoke, so a message sent
 * while nothing is subscribed is dropped without error. Because the events are static, handlers
 * stay attached for the life of the process unless they are removed.
 */
namespace Pelteza.TCrypt.Controls
{
	public class TextMessages
	{
		public delegate void TextFindMessageEventHandler(string findText, bool matchCase);

		public delegate void TextReplaceMessageEventHandler(string findText, string replaceText, bool replaceAll, bool matchCase);

		public delegate void TextGotoMessageEventHandler(int line);

		public delegate void TextProtectionModeMessageEventHandler(bool Encrypt, bool Decrypt, bool Sign, bool Verify);

		public delegate void TextProtectionStateMessageEventHandler(TextState textState);

		/// <summary>
		/// The protected constructor stops direct instantiation but still allows subclasses, though
		/// every member is static.
		/// </summary>
		protected TextMessages()
		{
		}

		public static event TextFindMessageEventHandler TextFindMessage;

		public static event TextReplaceMessageEventHandler TextReplaceMessage;

		public static event TextGotoMessageEventHandler TextGotoMessage;

		public static void SendTextFindMessage(string findText, bool matchCase)
		{
			TextFindMessage?.Invoke(findText, matchCase);
		}

		public static void SendTextReplaceMessage(string findText, string replaceText, bool replaceAll, bool matchCase)
		{
			TextReplaceMessage?.Invoke(findText, replaceText, replaceAll, matchCase);
		}

		public static void SendTextGotoMessage(int line)
		{
			TextGotoMessage?.Invoke(line);
		}

		public static event TextProtectionModeMessageEventHandler TextProtectionModeMessage;

		public static event TextProtectionStateMessageEventHandler TextProtectionStateMessage;

		/// <summary>
		/// The four flags are forwarded in the same order as the delegate's parameters, so handlers
		/// read them as encrypt, decrypt, sign, verify.
		/// </summary>
		public static void SendTextProtectionModeMessage(bool encrypt, bool decrypt, bool sign, bool verify)
		{
			TextProtectionModeMessage?.Invoke(encrypt, decrypt, sign, verify);
		}

		public static void SendTextProtectionStateMessage(TextState textState)
		{
			TextProtectionStateMessage?.Invoke(textState);
		}
	}
}
