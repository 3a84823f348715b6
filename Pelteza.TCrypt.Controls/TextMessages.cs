using System;

namespace Pelteza.TCrypt.Controls
{
	/// <summary>
	/// Static hub, so every subscriber in the process shares one list per message. A static event
	/// holds a strong reference to each subscriber, so a form stays reachable until it removes its
	/// handler.
	/// </summary>
	public class TextMessages
	{
		public delegate void TextFindMessageEventHandler(string findText, bool matchCase);

		public delegate void TextReplaceMessageEventHandler(string findText, string replaceText, bool replaceAll, bool matchCase);

		public delegate void TextGotoMessageEventHandler(int line);

		public delegate void TextProtectionModeMessageEventHandler(bool Encrypt, bool Decrypt, bool Sign, bool Verify);

		public delegate void TextProtectionStateMessageEventHandler(TextState textState);

		/// <summary>
		/// Backing fields for the custom accessors below. They are null while nothing is
		/// subscribed, which the Send methods check for.
		/// </summary>
		private static TextFindMessageEventHandler TextFindMessageEvent;

		private static TextReplaceMessageEventHandler TextReplaceMessageEvent;

		private static TextGotoMessageEventHandler TextGotoMessageEvent;

		private static TextProtectionModeMessageEventHandler TextProtectionModeMessageEvent;

		private static TextProtectionStateMessageEventHandler TextProtectionStateMessageEvent;

		/// <summary>
		/// Protected, so the hub is never instantiated from outside; all members are static.
		/// </summary>
		protected TextMessages()
		{
		}

		public static event TextFindMessageEventHandler TextFindMessage
		{
			add
			{
				TextFindMessageEventHandler current = TextFindMessageEvent;
				TextFindMessageEventHandler textFindMessageEventHandler;
				do
				{
					textFindMessageEventHandler = current;
					// Compare-and-swap loop: Combine builds a new delegate from the snapshot, and
					// the exchange stores it only if the field still holds that snapshot. If
					// another thread subscribed or unsubscribed meanwhile, the exchange returns
					// the newer value and the loop retries, so no concurrent change is lost. The
					// same pattern is used in every accessor below.
					current = System.Threading.Interlocked.CompareExchange<TextFindMessageEventHandler>(ref TextFindMessageEvent, (TextFindMessageEventHandler)Delegate.Combine(textFindMessageEventHandler, value), textFindMessageEventHandler);
				}
				while (current != textFindMessageEventHandler);
			}
			remove
			{
				TextFindMessageEventHandler current = TextFindMessageEvent;
				TextFindMessageEventHandler textFindMessageEventHandler;
				do
				{
					textFindMessageEventHandler = current;
					// Delegate.Remove drops the last matching entry. An unsubscribed handler
					// leaves the list as it is, and removing the only handler sets the field back
					// to null.
					current = System.Threading.Interlocked.CompareExchange<TextFindMessageEventHandler>(ref TextFindMessageEvent, (TextFindMessageEventHandler)Delegate.Remove(textFindMessageEventHandler, value), textFindMessageEventHandler);
				}
				while (current != textFindMessageEventHandler);
			}
		}

		public static event TextReplaceMessageEventHandler TextReplaceMessage
		{
			add
			{
				TextReplaceMessageEventHandler current = TextReplaceMessageEvent;
				TextReplaceMessageEventHandler textReplaceMessageEventHandler;
				do
				{
					textReplaceMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextReplaceMessageEventHandler>(ref TextReplaceMessageEvent, (TextReplaceMessageEventHandler)Delegate.Combine(textReplaceMessageEventHandler, value), textReplaceMessageEventHandler);
				}
				while (current != textReplaceMessageEventHandler);
			}
			remove
			{
				TextReplaceMessageEventHandler current = TextReplaceMessageEvent;
				TextReplaceMessageEventHandler textReplaceMessageEventHandler;
				do
				{
					textReplaceMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextReplaceMessageEventHandler>(ref TextReplaceMessageEvent, (TextReplaceMessageEventHandler)Delegate.Remove(textReplaceMessageEventHandler, value), textReplaceMessageEventHandler);
				}
				while (current != textReplaceMessageEventHandler);
			}
		}

		public static event TextGotoMessageEventHandler TextGotoMessage
		{
			add
			{
				TextGotoMessageEventHandler current = TextGotoMessageEvent;
				TextGotoMessageEventHandler textGotoMessageEventHandler;
				do
				{
					textGotoMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextGotoMessageEventHandler>(ref TextGotoMessageEvent, (TextGotoMessageEventHandler)Delegate.Combine(textGotoMessageEventHandler, value), textGotoMessageEventHandler);
				}
				while (current != textGotoMessageEventHandler);
			}
			remove
			{
				TextGotoMessageEventHandler current = TextGotoMessageEvent;
				TextGotoMessageEventHandler textGotoMessageEventHandler;
				do
				{
					textGotoMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextGotoMessageEventHandler>(ref TextGotoMessageEvent, (TextGotoMessageEventHandler)Delegate.Remove(textGotoMessageEventHandler, value), textGotoMessageEventHandler);
				}
				while (current != textGotoMessageEventHandler);
			}
		}

		public static void SendTextFindMessage(string findText, bool matchCase)
		{
			if ((TextFindMessageEvent != null))
			{
				// Handlers run one after another on the sender's thread, in subscription order. An
				// exception in one stops the rest and reaches the sender. With no subscriber the
				// message is dropped silently.
				TextFindMessageEvent(findText, matchCase);
			}
		}

		public static void SendTextReplaceMessage(string findText, string replaceText, bool replaceAll, bool matchCase)
		{
			if ((TextReplaceMessageEvent != null))
			{
				TextReplaceMessageEvent(findText, replaceText, replaceAll, matchCase);
			}
		}

		public static void SendTextGotoMessage(int line)
		{
			if ((TextGotoMessageEvent != null))
			{
				// The line number is passed on unchanged; any range check is left to the
				// receivers.
				TextGotoMessageEvent(line);
			}
		}

		public static event TextProtectionModeMessageEventHandler TextProtectionModeMessage
		{
			add
			{
				TextProtectionModeMessageEventHandler current = TextProtectionModeMessageEvent;
				TextProtectionModeMessageEventHandler textProtectionModeMessageEventHandler;
				do
				{
					textProtectionModeMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextProtectionModeMessageEventHandler>(ref TextProtectionModeMessageEvent, (TextProtectionModeMessageEventHandler)Delegate.Combine(textProtectionModeMessageEventHandler, value), textProtectionModeMessageEventHandler);
				}
				while (current != textProtectionModeMessageEventHandler);
			}
			remove
			{
				TextProtectionModeMessageEventHandler current = TextProtectionModeMessageEvent;
				TextProtectionModeMessageEventHandler textProtectionModeMessageEventHandler;
				do
				{
					textProtectionModeMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextProtectionModeMessageEventHandler>(ref TextProtectionModeMessageEvent, (TextProtectionModeMessageEventHandler)Delegate.Remove(textProtectionModeMessageEventHandler, value), textProtectionModeMessageEventHandler);
				}
				while (current != textProtectionModeMessageEventHandler);
			}
		}

		public static event TextProtectionStateMessageEventHandler TextProtectionStateMessage
		{
			add
			{
				TextProtectionStateMessageEventHandler current = TextProtectionStateMessageEvent;
				TextProtectionStateMessageEventHandler textProtectionStateMessageEventHandler;
				do
				{
					textProtectionStateMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextProtectionStateMessageEventHandler>(ref TextProtectionStateMessageEvent, (TextProtectionStateMessageEventHandler)Delegate.Combine(textProtectionStateMessageEventHandler, value), textProtectionStateMessageEventHandler);
				}
				while (current != textProtectionStateMessageEventHandler);
			}
			remove
			{
				TextProtectionStateMessageEventHandler current = TextProtectionStateMessageEvent;
				TextProtectionStateMessageEventHandler textProtectionStateMessageEventHandler;
				do
				{
					textProtectionStateMessageEventHandler = current;
					current = System.Threading.Interlocked.CompareExchange<TextProtectionStateMessageEventHandler>(ref TextProtectionStateMessageEvent, (TextProtectionStateMessageEventHandler)Delegate.Remove(textProtectionStateMessageEventHandler, value), textProtectionStateMessageEventHandler);
				}
				while (current != textProtectionStateMessageEventHandler);
			}
		}

		public static void SendTextProtectionModeMessage(bool encrypt, bool decrypt, bool sign, bool verify)
		{
			if ((TextProtectionModeMessageEvent != null))
			{
				// The four flags are forwarded as given; no combination is rejected here.
				TextProtectionModeMessageEvent(encrypt, decrypt, sign, verify);
			}
		}

		public static void SendTextProtectionStateMessage(TextState textState)
		{
			if ((TextProtectionStateMessageEvent != null))
			{
				// Same rule as the other messages: only current subscribers are notified, and
				// nothing is queued for later ones.
				TextProtectionStateMessageEvent(textState);
			}
		}
	}
}
