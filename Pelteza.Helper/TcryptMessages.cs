/*
 * Relays application messages through static events. Each Send method raises its event with its
 * arguments, synchronously on the calling thread, and does nothing when no handler is attached.
 * Because the events are static, a subscriber stays referenced until it removes its handler, as
 * CertificatesListControl does in Dispose.
 */
using System.Security;

namespace Pelteza.Helper
{
	/// <summary>
	/// Static hub for the messages the TCrypt controls and their host exchange. Handlers run on
	/// the sender's thread; with no subscriber a message is dropped.
	/// </summary>
	public class TcryptMessages
	{
		/// <summary>
		/// The sender decides what the int means; CertificatesListControl sends 0 after each change
		/// to its lists.
		/// </summary>
		public delegate void CertificateListMessageEventHandler(int state);
		public delegate void ChangeSourceMessageEventHandler(Mode.KEYTYPE keyType);
		public delegate void ChangePasswordMessageEventHandler(SecureString password);
		public delegate void CertificateExportMessageEventHandler(string certificate);
		public delegate void CertificateImportMessageEventHandler(string certificate);
		public delegate void ChangeDecryptionKeyMessageHandlerEventHandler(string encryptedKeys);
		public delegate void StoreMessageUpdateEventHandler();
		public delegate void StoreChangeMessageEventHandler(int personal, int other);
		public delegate void LogMessageEventHandler(Log.LOGMSG type, string message);

		/// <summary>
		/// A static event holds its handlers for the life of the process. A control that subscribes
		/// must unsubscribe when it goes away, or it is never collected and keeps receiving
		/// messages.
		/// </summary>
		public static event CertificateListMessageEventHandler CertificateListMessage;
		public static event ChangeSourceMessageEventHandler ChangeSourceMessage;
		public static event ChangePasswordMessageEventHandler ChangeEncryptionPasswordMessage;
		public static event ChangePasswordMessageEventHandler ChangeDecryptionPasswordMessage;
		/// <summary>
		/// This event reuses the password delegate type, so here the SecureString argument carries
		/// an encryption key, not a password.
		/// </summary>
		public static event ChangePasswordMessageEventHandler ChangeEncryptionKeyMessage;
		public static event CertificateExportMessageEventHandler CertificateExportMessage;
		public static event CertificateImportMessageEventHandler CertificateImportMessage;
		public static event ChangeDecryptionKeyMessageHandlerEventHandler ChangeDecryptionKeyMessage;
		public static event StoreMessageUpdateEventHandler StoreMessageUpdate;
		public static event StoreChangeMessageEventHandler StoreChangeMessage;
		public static event LogMessageEventHandler LogMessage;

		/// <summary>
		/// Protected, so no instance is created from outside; every member is static.
		/// </summary>
		protected TcryptMessages()
		{
		}

		public static void SendCertificateListMessage(int state)
		{
			// ?.Invoke reads the event once, so a handler removed in between cannot cause a null
			// reference. Handlers run in the order they were added, and an exception in one skips
			// the rest and reaches the sender.
			CertificateListMessage?.Invoke(state);
		}

		public static void SendChangeSourceMessage(Mode.KEYTYPE keyType)
		{
			ChangeSourceMessage?.Invoke(keyType);
		}

		/// <summary>
		/// The SecureString instance itself is handed on, so a handler that clears or disposes it
		/// changes what later handlers and the sender see.
		/// </summary>
		public static void SendChangeEncryptionPasswordMessage(SecureString password)
		{
			ChangeEncryptionPasswordMessage?.Invoke(password);
		}

		public static void SendChangeDecryptionPasswordMessage(SecureString password)
		{
			ChangeDecryptionPasswordMessage?.Invoke(password);
		}

		public static void SendChangeEncryptionKeyMessage(SecureString encryptionKey)
		{
			ChangeEncryptionKeyMessage?.Invoke(encryptionKey);
		}

		public static void SendCertificateExportMessage(string certificate)
		{
			CertificateExportMessage?.Invoke(certificate);
		}

		public static void SendCertificateImportMessage(string certificate)
		{
			CertificateImportMessage?.Invoke(certificate);
		}

		public static void SendChangeDecryptionKeyMessage(string encryptedKeys)
		{
			ChangeDecryptionKeyMessage?.Invoke(encryptedKeys);
		}

		/// <summary>
		/// Tells every store view that the stores changed, so each reloads its lists.
		/// </summary>
		public static void SendStoreMessageUpdate()
		{
			// CertificatesListControl sends this only after it has actually written a certificate
			// to a store.
			StoreMessageUpdate?.Invoke();
		}

		/// <summary>
		/// Reports how many personal and other certificates are selected in a store view.
		/// </summary>
		public static void SendStoreChange(int personal, int other)
		{
			StoreChangeMessage?.Invoke(personal, other);
		}

		/// <summary>
		/// With no subscriber the log text is dropped, not queued, so messages sent before a log
		/// view subscribes are lost.
		/// </summary>
		public static void SendLogMessage(Log.LOGMSG type, string message)
		{
			LogMessage?.Invoke(type, message);
		}
	}
}
