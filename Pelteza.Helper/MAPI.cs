/*
 * Collects recipients and attachments in managed lists. SendMailPopup copies them into unmanaged
 * arrays of Simple MAPI structures, passes the message to MAPISendMail, and frees the arrays
 * afterwards. The lists are not emptied by a send, so a later call on the same instance includes
 * the same recipients and attachments again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Pelteza.MAPI.Helper
{
	/// <summary>
	/// Hands a message to the system mail client through Simple MAPI. The client shows it to the
	/// user before it is sent.
	/// </summary>
	public class MAPI
	{
		/// <summary>
		/// MAPI_LOGON_UI lets the client ask for a logon, and MAPI_DIALOG makes it show the message
		/// to the user instead of sending it at once.
		/// </summary>
		private const int MAPI_LOGON_UI = 0x1;
		private const int MAPI_DIALOG = 0x8;
		private const int MAPI_TO = 1;
		private const int SUCCESS_SUCCESS = 0;
		/// <summary>
		/// A user who cancels the client's dialog gets this code back, and SendMailPopup does not
		/// count it as a failure.
		/// </summary>
		private const int MAPI_USER_ABORT = 1;

		/// <summary>
		/// Sequential layout with ANSI strings mirrors the native structure field by field, so the
		/// field order must not change. Because it is a class, the message is passed to native code
		/// by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiFileDesc
		{
			public int reserved;
			public int flags;
			/// <summary>
			/// A value of -1 leaves the attachment's place in the body text unspecified.
			/// </summary>
			public int position = -1;
			public string path;
			public string name;
			public IntPtr fileType;
		}

		[DllImport("MAPI32", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		private readonly List<MapiRecipDesc> _recipients = new List<MapiRecipDesc>();
		private readonly List<MapiFileDesc> _attachments = new List<MapiFileDesc>();

		public void AddRecipientTo(string email)
		{
			// Only the display name is set, to the e-mail text, and the address field stays null.
			_recipients.Add(new MapiRecipDesc { recipClass = MAPI_TO, name = email });
		}

		public void AddAttachment(string path)
		{
			_attachments.Add(new MapiFileDesc { path = path, name = Path.GetFileName(path) });
		}

		/// <summary>
		/// Opens the message in the mail client. A failure code of the client throws.
		/// </summary>
		public void SendMailPopup(string subject, string body)
		{
			MapiMessage message = new MapiMessage { subject = subject, noteText = body };
			// The out arguments write the counts straight into the message, so recipCount and
			// fileCount describe exactly the arrays that Free later walks.
			message.recips = ToArray(_recipients, out message.recipCount);
			message.files = ToArray(_attachments, out message.fileCount);
			try
			{
				// No session handle and no parent window are given, so the client opens its own
				// session and its own dialog.
				int error = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
				if (error != SUCCESS_SUCCESS && error != MAPI_USER_ABORT)
					throw new Exception(string.Format("MAPISendMail failed with error {0}.", error));
			}
			finally
			{
				// These calls sit in finally, so the unmanaged copies are released whether the
				// call fails, throws or succeeds.
				Free<MapiRecipDesc>(message.recips, message.recipCount);
				Free<MapiFileDesc>(message.files, message.fileCount);
			}
		}

		private static IntPtr ToArray<T>(List<T> items, out int count)
		{
			count = items.Count;
			// An empty list gives a null pointer with count 0, which Free then skips.
			if (count == 0)
				return IntPtr.Zero;
			int size = Marshal.SizeOf(typeof(T));
			IntPtr array = Marshal.AllocHGlobal(size * count);
			for (int i = 0; i < count; i++)
				Marshal.StructureToPtr(items[i], array + i * size, false);
			return array;
		}

		private static void Free<T>(IntPtr array, int count)
		{
			if (array == IntPtr.Zero)
				return;
			int size = Marshal.SizeOf(typeof(T));
			for (int i = 0; i < count; i++)
				Marshal.DestroyStructure(array + i * size, typeof(T));
			Marshal.FreeHGlobal(array);
		}
	}
}
