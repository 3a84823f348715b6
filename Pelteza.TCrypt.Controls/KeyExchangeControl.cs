using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Pelteza.Helper;
using Pelteza.Cryptography;
using Pelteza.TCrypt.Controls.Properties;

namespace Pelteza.TCrypt.Controls
{
	/// <summary>
	/// Makes the keys the editor protects text with: passwords, or a new session key for the
	/// friends' certificates. It keeps the session keys the editor makes or imports, exports them
	/// to the editor and hands them back for decryption with the personal certificate.
	/// </summary>
	public class KeyExchangeControl : System.Windows.Forms.UserControl
	{
		private Mode.KEYTYPE _keyType = Mode.KEYTYPE.PASSWORD;
		private X509Certificate2Collection _encryptCertificates;
		/// <summary>
		/// Starts as an empty string, so the IsNullOrEmpty checks treat it as no keys.
		/// </summary>
		private string _sessionKeys = "";
		private SessionKeysState _state = new SessionKeysState();

		public KeyExchangeControl()
		{
			InitializeComponent();

			// Session keys made by the editor or pasted into it
			SessionKeysMessages.SessionKeysImportMessage += new SessionKeysMessages.SessionKeysImportMessageEventHandler(SessionKeysImportMessage);

			InitControl();
		}

		// Protect by password or by certificates; the host and the editor follow
		public Mode.KEYTYPE KeyType
		{
			get
			{
				return _keyType;
			}
			set
			{
				_keyType = value;
				// Both buttons return to the create text on every assignment, even when the type
				// does not change.
				btEncrypt.Text = btDecrypt.Text = Resources.KEYBUTTON_CREATE;
				InitControl();
				// InitControl sends the session keys state before the host and the editor hear of
				// the new type.
				TcryptMessages.SendChangeSourceMessage(value);
			}
		}

		public bool ViewMenu
		{
			get
			{
				return _state.ViewMenu;
			}
			set
			{
				_state.ViewMenu = value;
				InitControl();
			}
		}

		public LicenseInfos.LICENSETYPE LicenseType { get; set; }

		// Output format of the host (Mode.OUTPUTFORMAT)
		public int Format { get; set; }

		// Certificates of recipients
		public X509Certificate2Collection EncryptCertificates
		{
			get
			{
				return _encryptCertificates;
			}
			set
			{
				_encryptCertificates = value;
			}
		}

		/// <summary>
		/// Shows the session keys in the editor.
		/// </summary>
		public void Export()
		{
			if (!String.IsNullOrEmpty(_sessionKeys))
				SessionKeysMessages.SendSessionKeysExportMessage(_sessionKeys);
		}

		/// <summary>
		/// Hands the session keys to the editor for decryption when a personal certificate fits.
		/// </summary>
		public void Import()
		{
			// Nothing is sent unless Core.IsCanDecryptSessionKey accepts the keys; on refusal the
			// button text stays as it was.
			if (!Core.IsCanDecryptSessionKey(_sessionKeys))
			{
				UserMessage.ErrorMessage(Resources.MSG_ERROR_CERTNOTFOUND);
				return;
			}

			TcryptMessages.SendChangeDecryptionKeyMessage(_sessionKeys);
			btDecrypt.Text = Resources.KEYBUTTON_CHANGE;
		}

		private void btEncrypt_Click(object sender, EventArgs e)
		{
			if (_keyType == Mode.KEYTYPE.PASSWORD)
			{
				SecureString password = Pelteza.Helper.Password.GetPasswordConfirm();
				if (password == null)
					return;
				// The helper returns one shared instance, so the editor gets a copy
				TcryptMessages.SendChangeEncryptionPasswordMessage(password.Copy());
			}
			else
			{
				// A certificate session key is only made when there is at least one recipient.
				if (_encryptCertificates == null || _encryptCertificates.Count == 0)
				{
					UserMessage.ErrorMessage(Resources.ERROR_NO_FRIENDCERTS);
					return;
				}

				// 32 random bytes are 256 bits; as Base64 they become 44 characters (11 groups of
				// 4).
				byte[] key = new byte[32];
				using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
					rng.GetBytes(key);
				TcryptMessages.SendChangeEncryptionKeyMessage(Password.ConvertToSecureString(Convert.ToBase64String(key)));
			}

			// Reached only after a key went out; a cancelled password dialog returns above and
			// keeps the old text.
			btEncrypt.Text = Resources.KEYBUTTON_CHANGE;
		}

		private void btDecrypt_Click(object sender, EventArgs e)
		{
			if (_keyType == Mode.KEYTYPE.PASSWORD)
			{
				SecureString password = Pelteza.Helper.Password.GetPassword();
				if (password == null)
					return;
				// Passed on as a copy, as in the encrypt path.
				TcryptMessages.SendChangeDecryptionPasswordMessage(password.Copy());
				btDecrypt.Text = Resources.KEYBUTTON_CHANGE;
			}
			else
				Import();
		}

		private void tsbtExport_Click(object sender, EventArgs e)
		{
			Export();
		}

		private void tsbtImport_Click(object sender, EventArgs e)
		{
			Import();
		}

		private void SessionKeysImportMessage(string sessionKeys)
		{
			// Keys from the editor replace any held before; empty keys turn Export and Import off
			// again.
			_sessionKeys = sessionKeys;
			InitControl();
		}

		private void InitControl()
		{
			bool password = _keyType == Mode.KEYTYPE.PASSWORD;
			gbEncrypt.Text = password ? Resources.GBNAME_ENPSW : Resources.GBNAME_ENCERTS;
			gbDecrypt.Text = password ? Resources.GBNAME_DEPSW : Resources.GBNAME_DECERTS;
			toolStrip.Visible = _state.ViewMenu;

			// All four take the same value: export and import are possible exactly while session
			// keys are held.
			_state.Import = _state.Export = tsbtExport.Enabled = tsbtImport.Enabled = !String.IsNullOrEmpty(_sessionKeys);
			SessionKeysMessages.SendSessionKeysStateMessage(_state);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				SessionKeysMessages.SessionKeysImportMessage -= new SessionKeysMessages.SessionKeysImportMessageEventHandler(SessionKeysImportMessage);

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton tsbtExport;
		private System.Windows.Forms.ToolStripButton tsbtImport;
		private System.Windows.Forms.GroupBox gbEncrypt;
		private System.Windows.Forms.Button btEncrypt;
		private System.Windows.Forms.GroupBox gbDecrypt;
		private System.Windows.Forms.Button btDecrypt;

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			toolStrip = new System.Windows.Forms.ToolStrip();
			tsbtExport = new System.Windows.Forms.ToolStripButton();
			tsbtImport = new System.Windows.Forms.ToolStripButton();
			gbEncrypt = new System.Windows.Forms.GroupBox();
			btEncrypt = new System.Windows.Forms.Button();
			gbDecrypt = new System.Windows.Forms.GroupBox();
			btDecrypt = new System.Windows.Forms.Button();
			toolStrip.SuspendLayout();
			gbEncrypt.SuspendLayout();
			gbDecrypt.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				tsbtExport,
				tsbtImport});
			toolStrip.Name = "toolStrip";
			toolStrip.Size = new System.Drawing.Size(222, 25);
			toolStrip.TabIndex = 0;
			// 
			// tsbtExport
			// 
			tsbtExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtExport.Enabled = false;
			tsbtExport.Image = Resources.export;
			tsbtExport.Name = "tsbtExport";
			tsbtExport.Text = "Export session keys";
			tsbtExport.Click += new System.EventHandler(tsbtExport_Click);
			// 
			// tsbtImport
			// 
			tsbtImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtImport.Enabled = false;
			tsbtImport.Image = Resources.import;
			tsbtImport.Name = "tsbtImport";
			tsbtImport.Text = "Import session keys";
			tsbtImport.Click += new System.EventHandler(tsbtImport_Click);
			// 
			// gbEncrypt
			// 
			gbEncrypt.Controls.Add(btEncrypt);
			gbEncrypt.Dock = System.Windows.Forms.DockStyle.Left;
			gbEncrypt.Name = "gbEncrypt";
			gbEncrypt.Size = new System.Drawing.Size(111, 78);
			gbEncrypt.TabIndex = 1;
			gbEncrypt.TabStop = false;
			// 
			// btEncrypt
			// 
			btEncrypt.Dock = System.Windows.Forms.DockStyle.Fill;
			btEncrypt.Image = Resources.encrypt_key1_48;
			btEncrypt.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			btEncrypt.Name = "btEncrypt";
			btEncrypt.TabIndex = 0;
			btEncrypt.Text = Resources.KEYBUTTON_CREATE;
			btEncrypt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			btEncrypt.Click += new System.EventHandler(btEncrypt_Click);
			// 
			// gbDecrypt
			// 
			gbDecrypt.Controls.Add(btDecrypt);
			gbDecrypt.Dock = System.Windows.Forms.DockStyle.Fill;
			gbDecrypt.Name = "gbDecrypt";
			gbDecrypt.TabIndex = 2;
			gbDecrypt.TabStop = false;
			// 
			// btDecrypt
			// 
			btDecrypt.Dock = System.Windows.Forms.DockStyle.Fill;
			btDecrypt.Image = Resources.decrypt_key2_48;
			btDecrypt.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			btDecrypt.Name = "btDecrypt";
			btDecrypt.TabIndex = 0;
			btDecrypt.Text = Resources.KEYBUTTON_CREATE;
			btDecrypt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			btDecrypt.Click += new System.EventHandler(btDecrypt_Click);
			// 
			// KeyExchangeControl
			// 
			this.Controls.Add(gbDecrypt);
			this.Controls.Add(gbEncrypt);
			this.Controls.Add(toolStrip);
			this.Name = "KeyExchangeControl";
			this.Size = new System.Drawing.Size(222, 103);
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			gbEncrypt.ResumeLayout(false);
			gbDecrypt.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
