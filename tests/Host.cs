using System.Security;
using System.Windows.Forms;
using Pelteza.Helper;
using Pelteza.TCrypt.Controls;

namespace Pelteza.Tests
{
	/// <summary>
	/// One window with the three controls, joined only through the message hubs, as the
	/// program joins them. The controls subscribe to static events, so the tests share it.
	/// </summary>
	internal static class Host
	{
		public static readonly Form Form = new Form { Width = 1100, Height = 700 };
		public static readonly TextProtectionMonoControl Editor = new TextProtectionMonoControl { Dock = DockStyle.Fill };
		public static readonly KeyExchangeControl Keys = new KeyExchangeControl { Dock = DockStyle.Top };
		public static readonly CertificatesListControl Certificates = new CertificatesListControl { Dock = DockStyle.Right };
		public static TextState Text;
		public static SessionKeysState KeysState;
		public static CertificateListState ListState;

		static Host()
		{
			Form.Controls.Add(Editor);
			Form.Controls.Add(Keys);
			Form.Controls.Add(Certificates);
			TextMessages.TextProtectionStateMessage += state => Text = state;
			SessionKeysMessages.SessionKeysStateMessage += state => KeysState = state;
			CertificateListMessages.CertificateListStateMessage += state => ListState = state;
			TcryptMessages.ChangeSourceMessage += keyType => Editor.KeyType = keyType;
			TcryptMessages.ChangeEncryptionPasswordMessage += password => Editor.EncryptPassword = password;
			TcryptMessages.ChangeDecryptionPasswordMessage += password => Editor.DecryptPassword = password;
			TcryptMessages.ChangeEncryptionKeyMessage += key => Editor.EncryptionKey = key;
			TcryptMessages.CertificateListMessage += state => Editor.EncryptCertificates = Keys.EncryptCertificates = Certificates.FriendsCertificates;
			Form.Show();
		}

		public static TextBox EditorBox
		{
			get { return (TextBox)Editor.Controls.Find("tbText", true)[0]; }
		}

		/// <summary>
		/// Clicks a button of a control the way a user does.
		/// </summary>
		public static void Click(Control control, string button)
		{
			((Button)control.Controls.Find(button, true)[0]).PerformClick();
		}

		/// <summary>
		/// Empties the editor's stores and sets its key type.
		/// </summary>
		public static void Reset(Mode.KEYTYPE keyType)
		{
			Keys.KeyType = keyType;
			foreach (string text in new[] { "CIPHER:", "SIGN:", "ENKEY:", "CERT:", "x" })
			{
				Editor.Content = text;
				Editor.ClearTextBox(false);
			}
		}
	}
}
