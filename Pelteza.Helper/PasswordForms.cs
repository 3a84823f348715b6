using System.Security;
using System.Windows.Forms;

namespace Pelteza.Helper
{
	/// <summary>
	/// Asks for a password. On OK an entry of minLen to maxLen characters is written afresh into
	/// the shared Password.Psw and the dialog closes with DialogResult.OK; otherwise an error is
	/// shown and the dialog stays open.
	/// </summary>
	public class passwordForm : Form
	{
		protected Label lbName;
		protected Label lbPassword;
		protected TextBox tbPassword;
		protected Button btOK;
		protected Button btCancel;
		private short _minLen;
		private short _maxLen;

		public passwordForm() : this(Resources.PASSWORD_TITLE, Resources.PASSWORD_NAME)
		{
		}

		public passwordForm(short minLen, short maxLen) : this(Resources.PASSWORD_TITLE, Resources.PASSWORD_NAME, minLen, maxLen)
		{
		}

		public passwordForm(string title, string name) : this(title, name, 1, short.MaxValue)
		{
		}

		public passwordForm(string title, string name, short minLen, short maxLen)
		{
			_minLen = minLen;
			_maxLen = maxLen;
			InitializeComponent();
			Text = title;
			lbName.Text = name;
		}

		/// <summary>
		/// The shared string this dialog fills.
		/// </summary>
		protected virtual SecureString Target
		{
			get { return Password.Psw; }
		}

		/// <summary>
		/// True when the entry has an allowed length.
		/// </summary>
		protected virtual bool IsValid()
		{
			return tbPassword.Text.Length >= _minLen && tbPassword.Text.Length <= _maxLen;
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			if (!IsValid())
			{
				UserMessage.ErrorMessage(string.Format(Resources.PASSWORD_ERROR, _minLen, _maxLen));
				tbPassword.Focus();
				return;
			}

			Target.Clear();
			foreach (char c in tbPassword.Text)
				Target.AppendChar(c);

			DialogResult = DialogResult.OK;
			Close();
		}

		protected virtual void InitializeComponent()
		{
			lbName = new Label();
			lbPassword = new Label();
			tbPassword = new TextBox();
			btOK = new Button();
			btCancel = new Button();
			SuspendLayout();
			// 
			// lbName
			// 
			lbName.Location = new System.Drawing.Point(12, 9);
			lbName.Name = "lbName";
			lbName.Size = new System.Drawing.Size(300, 20);
			// 
			// lbPassword
			// 
			lbPassword.Location = new System.Drawing.Point(12, 38);
			lbPassword.Name = "lbPassword";
			lbPassword.Size = new System.Drawing.Size(90, 20);
			lbPassword.Text = Resources.PASSWORD_LABEL;
			// 
			// tbPassword
			// 
			tbPassword.Location = new System.Drawing.Point(108, 35);
			tbPassword.Name = "tbPassword";
			tbPassword.PasswordChar = '*';
			tbPassword.Size = new System.Drawing.Size(204, 22);
			tbPassword.TabIndex = 0;
			// 
			// btOK
			// 
			btOK.Location = new System.Drawing.Point(156, 100);
			btOK.Name = "btOK";
			btOK.Size = new System.Drawing.Size(75, 25);
			btOK.TabIndex = 2;
			btOK.Text = "OK";
			btOK.Click += new System.EventHandler(btOK_Click);
			// 
			// btCancel
			// 
			btCancel.DialogResult = DialogResult.Cancel;
			btCancel.Location = new System.Drawing.Point(237, 100);
			btCancel.Name = "btCancel";
			btCancel.Size = new System.Drawing.Size(75, 25);
			btCancel.TabIndex = 3;
			btCancel.Text = "Cancel";
			// 
			// passwordForm
			// 
			AcceptButton = btOK;
			CancelButton = btCancel;
			ClientSize = new System.Drawing.Size(324, 137);
			Controls.Add(lbName);
			Controls.Add(lbPassword);
			Controls.Add(tbPassword);
			Controls.Add(btOK);
			Controls.Add(btCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "passwordForm";
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
			PerformLayout();
		}
	}

	/// <summary>
	/// Asks for a password twice; both entries must be equal and of an allowed length.
	/// </summary>
	public class pswconfirmForm : passwordForm
	{
		protected Label lbConfirm;
		protected TextBox tbConfirm;

		public pswconfirmForm() : this(Resources.PASSWORD_TITLE, Resources.PASSWORD_NAME, Resources.PASSWORD_CONFIRM)
		{
		}

		public pswconfirmForm(short minLen, short maxLen) : this(Resources.PASSWORD_TITLE, Resources.PASSWORD_NAME, Resources.PASSWORD_CONFIRM, minLen, maxLen)
		{
		}

		public pswconfirmForm(string title, string name, string confirm) : this(title, name, confirm, 1, short.MaxValue)
		{
		}

		public pswconfirmForm(string title, string name, string confirm, short minLen, short maxLen) : base(title, name, minLen, maxLen)
		{
			lbConfirm.Text = confirm;
		}

		protected override bool IsValid()
		{
			return base.IsValid() && tbPassword.Text == tbConfirm.Text;
		}

		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			lbConfirm = new Label();
			tbConfirm = new TextBox();
			// 
			// lbConfirm
			// 
			lbConfirm.Location = new System.Drawing.Point(12, 67);
			lbConfirm.Name = "lbConfirm";
			lbConfirm.Size = new System.Drawing.Size(90, 20);
			// 
			// tbConfirm
			// 
			tbConfirm.Location = new System.Drawing.Point(108, 64);
			tbConfirm.Name = "tbConfirm";
			tbConfirm.PasswordChar = '*';
			tbConfirm.Size = new System.Drawing.Size(204, 22);
			tbConfirm.TabIndex = 1;
			Controls.Add(lbConfirm);
			Controls.Add(tbConfirm);
			Name = "pswconfirmForm";
		}
	}

	/// <summary>
	/// Asks for the security officer PIN of an iKey token; fills the shared Password.Pin.
	/// </summary>
	public class sopinikeyForm : passwordForm
	{
		public sopinikeyForm() : base(Resources.PASSWORD_TITLE, "SO PIN")
		{
		}

		protected override SecureString Target
		{
			get { return Password.Pin; }
		}
	}

	/// <summary>
	/// Asks for the user PIN of an iKey token; fills the shared Password.Pin.
	/// </summary>
	public class userpinikeyForm : passwordForm
	{
		public userpinikeyForm() : base(Resources.PASSWORD_TITLE, "User PIN")
		{
		}

		protected override SecureString Target
		{
			get { return Password.Pin; }
		}
	}
}
