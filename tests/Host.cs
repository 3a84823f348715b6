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

		// The states these controls last sent; other windows of the run send their own.
		public static TextState Text
		{
			get { return State<TextState>(Editor, "_textState"); }
		}

		public static SessionKeysState KeysState
		{
			get { return State<SessionKeysState>(Keys, "_state"); }
		}

		public static CertificateListState ListState
		{
			get { return State<CertificateListState>(Certificates, "_state"); }
		}

		static Host()
		{
			Form.Controls.Add(Editor);
			Form.Controls.Add(Keys);
			Form.Controls.Add(Certificates);
			TcryptMessages.ChangeSourceMessage += keyType => Editor.KeyType = keyType;
			TcryptMessages.ChangeEncryptionPasswordMessage += password => Editor.EncryptPassword = password;
			TcryptMessages.ChangeDecryptionPasswordMessage += password => Editor.DecryptPassword = password;
			TcryptMessages.ChangeEncryptionKeyMessage += key => Editor.EncryptionKey = key;
			TcryptMessages.CertificateListMessage += state => Editor.EncryptCertificates = Keys.EncryptCertificates = Certificates.FriendsCertificates;
			Form.Show();
		}

		private static T State<T>(Control control, string field)
		{
			return (T)control.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(control);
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
