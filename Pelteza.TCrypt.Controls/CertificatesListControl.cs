/*
 * Keeps one personal certificate and a collection of friends' certificates, and shows them in two
 * list views. Additions are also written to the current user's stores through StoreHelper. Toolbar
 * buttons and double-clicks dispatch on the selected tab to the My or Friends actions. Each edit
 * goes through Changed, which rebuilds both lists from the fields, sends the list state, then
 * sends CertificateListMessage(0). Friend rows carry the serial number that the remove and view
 * actions use to find a certificate again.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Pelteza.Helper;
using Pelteza.Certificates.Helper;
using Pelteza.Cryptography;
using Pelteza.TCrypt.Controls.Properties;

namespace Pelteza.TCrypt.Controls
{
	/// <summary>
	/// My certificate (one personal certificate with its private key) and my friends'
	/// certificates (the recipients of encrypted text), in two tabs. Certificates added here are
	/// also saved in the stores. Each change sends CertificateListMessage(0) and the list state.
	/// </summary>
	public class CertificatesListControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The personal certificate in use; null empties the My list and clears IsPersonal.
		/// </summary>
		private X509Certificate2 _myCertificate;
		/// <summary>
		/// FriendsCertificates hands out this same instance, so callers see every add, remove and
		/// clear made here.
		/// </summary>
		private readonly X509Certificate2Collection _friendsCertificates = new X509Certificate2Collection();
		private bool _viewFriends = true;
		/// <summary>
		/// The same state object is filled and sent on every update, so a subscriber that keeps it
		/// sees its values change later.
		/// </summary>
		private CertificateListState _state = new CertificateListState();

		public CertificatesListControl()
		{
			// Must run before UpdateCertificatesList, which fills the list views created here.
			InitializeComponent();

			// The certificate text last pasted into the editor
			TcryptMessages.CertificateImportMessage += new TcryptMessages.CertificateImportMessageEventHandler(CertificateImportMessage);

			UpdateCertificatesList();
		}

		// Show the Friends tab
		public bool ViewFriends
		{
			get
			{
				return _viewFriends;
			}
			set
			{
				_viewFriends = value;
				// Removing the page hides it. The Contains check keeps a repeated true from adding
				// the page twice, and a re-added page goes to the end of the tabs.
				if (!value)
					tabCertificates.TabPages.Remove(pageFriends);
				else if (!tabCertificates.TabPages.Contains(pageFriends))
					tabCertificates.TabPages.Add(pageFriends);
				UpdateCertificatesList();
			}
		}

		public bool ViewMenu
		{
			get
			{
				return toolStrip.Visible;
			}
			set
			{
				toolStrip.Visible = value;
			}
		}

		public LicenseInfos.LICENSETYPE LicenseType { get; set; }

		// Output format of exported certificates (Mode.OUTPUTFORMAT)
		public int Format { get; set; }

		// Certificate text to import into the friends
		public string ImportCertificate { get; set; }

		public X509Certificate2 MyCertificate
		{
			get
			{
				return _myCertificate;
			}
			set
			{
				// Unlike the toolbar actions, this refreshes the lists and the state but sends no
				// CertificateListMessage(0).
				_myCertificate = value;
				UpdateCertificatesList();
			}
		}

		// The friends' certificates; the collection itself never changes
		public X509Certificate2Collection FriendsCertificates
		{
			get
			{
				return _friendsCertificates;
			}
		}

		/// <summary>
		/// Adds a certificate whose serial number is not among the friends yet; null is ignored.
		/// </summary>
		public void AddCertificateToFriends(X509Certificate2 certificate)
		{
			// Friends are keyed by serial number. Find with validOnly false also matches expired
			// or untrusted certificates, so they count as duplicates too.
			if (certificate == null ||
				_friendsCertificates.Find(X509FindType.FindBySerialNumber, certificate.SerialNumber, false).Count > 0)
				return;

			_friendsCertificates.Add(certificate);
			Changed();
		}

		/// <summary>
		/// Fills both lists and sends the list state.
		/// </summary>
		public void UpdateCertificatesList()
		{
			lwMy.Items.Clear();
			if (_myCertificate != null)
				lwMy.Items.Add(ToItem(_myCertificate));

			lwFriends.Items.Clear();
			foreach (X509Certificate2 certificate in _friendsCertificates)
				lwFriends.Items.Add(ToItem(certificate));

			SendState();
		}

		#region My certificate

		public void AddPersonalCertificate()
		{
			openFileDialog.Multiselect = false;
			openFileDialog.Filter = "Personal certificates (*.pfx)|*.pfx|Certificates (*.cer)|*.cer";
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;

			try
			{
				X509Certificate2 certificate = CertificateHelper.CertificateImportFromFile(openFileDialog.FileName);
				if (certificate == null)
					return;
				if (!certificate.HasPrivateKey)
				{
					UserMessage.ErrorMessage(Resources.ERROR_NO_MY);
					return;
				}

				// Saved only when missing, because StoreSaveCertificateInPersonal throws for a
				// serial already in the personal store. The store update is sent only when a store
				// was written.
				if (!StoreHelper.StoreIsInPersonal(certificate))
				{
					StoreHelper.StoreSaveCertificateInPersonal(certificate);
					TcryptMessages.SendStoreMessageUpdate();
				}
				// Replaces any previous certificate, which stays in the store.
				_myCertificate = certificate;
				Changed();
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
		}

		// My certificate is no longer used; it stays in the store
		public void RemovePersonalCertificate()
		{
			_myCertificate = null;
			Changed();
		}

		public void ViewPersonalCertificate()
		{
			View(_myCertificate);
		}

		/// <summary>
		/// Sends CERT: + the certificate's data in the output format with CertificateExportMessage.
		/// </summary>
		public void ExportPersonalCertificate()
		{
			if (_myCertificate == null)
				return;

			// Format is cast without a check. Encode writes hexadecimal only for 1, so 0 or any
			// other value gives Base64.
			TcryptMessages.SendCertificateExportMessage(Markers.CERTIFICATE + ":" + Core.Encode(_myCertificate.RawData, (Mode.OUTPUTFORMAT)Format));
		}

		public void EmailPersonalCertificate()
		{
			if (_myCertificate == null)
				return;

			try
			{
				CertificateHelper.CertificatesSendByEmail(new X509Certificate2Collection(_myCertificate), _friendsCertificates);
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
		}

		#endregion My certificate

		#region Friends certificates

		public void AddFriendCertificate()
		{
			openFileDialog.Multiselect = true;
			openFileDialog.Filter = "Certificates (*.cer)|*.cer";
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;

			try
			{
				// An exception stops the loop, but certificates added before it stay among the
				// friends and in the address book.
				foreach (X509Certificate2 certificate in CertificateHelper.CertificatesListImport(openFileDialog.FileNames))
					AddFriend(certificate);
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
		}

		public void RemoveFriendCertificate()
		{
			// The serial from the third column finds every friend with that number, so all
			// certificates sharing it are removed together.
			foreach (ListViewItem item in lwFriends.SelectedItems)
				_friendsCertificates.RemoveRange(_friendsCertificates.Find(X509FindType.FindBySerialNumber, item.SubItems[2].Text, false));
			Changed();
		}

		public void ClearFriendCertificate()
		{
			_friendsCertificates.Clear();
			Changed();
		}

		public void ViewFriendCertificate()
		{
			if (lwFriends.SelectedItems.Count > 0)
				View(_friendsCertificates.Find(X509FindType.FindBySerialNumber, lwFriends.SelectedItems[0].SubItems[2].Text, false)[0]);
		}

		/// <summary>
		/// Turns the certificate text last received (CERT: + data) into a friend.
		/// </summary>
		public void ImportFriendCertificate()
		{
			if (String.IsNullOrEmpty(ImportCertificate))
				return;

			try
			{
				// Skips the marker and its colon by length without checking them. A shorter text
				// throws, and the catch below shows the message.
				string data = Convertor.TrimStringByLength(ImportCertificate).Substring(Markers.CERTIFICATE.Length + 1);
				AddFriend(CertificateHelper.CertificateImport(Core.Decode(data)));
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
		}

		#endregion Friends certificates

		// Saves a friend's certificate in the address book unless it is there, and adds it
		private void AddFriend(X509Certificate2 certificate)
		{
			// Checked first because StoreSaveCertificateInAddressBook throws for an existing
			// serial. A friend already in the address book is still added to the list.
			if (StoreHelper.StoreGetAddressBookBySerial(certificate.SerialNumber) == null)
			{
				StoreHelper.StoreSaveCertificateInAddressBook(certificate);
				TcryptMessages.SendStoreMessageUpdate();
			}
			AddCertificateToFriends(certificate);
		}

		private void View(X509Certificate2 certificate)
		{
			if (certificate == null)
				return;

			try
			{
				CertificateHelper.CertificateView(certificate);
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
		}

		private void Changed()
		{
			// The lists and the state are refreshed first, so the state message goes out before
			// CertificateListMessage(0).
			UpdateCertificatesList();
			TcryptMessages.SendCertificateListMessage(0);
		}

		private void SendState()
		{
			_state.IsPersonal = _myCertificate != null;
			_state.IsFriends = _friendsCertificates.Count > 0;
			// Read from the list view, which UpdateCertificatesList has just rebuilt with nothing
			// selected, so after any rebuild this is false.
			_state.IsFriendSelected = lwFriends.SelectedItems.Count > 0;
			_state.IsFriendsView = _viewFriends;
			CertificateListMessages.SendCertificateListStateMessage(_state);
		}

		private static ListViewItem ToItem(X509Certificate2 certificate)
		{
			ListViewItem item = new ListViewItem(CertificateHelper.GetCertificateOwnerName(certificate));
			item.SubItems.Add(CertificateHelper.GetCertificateEmail(certificate));
			// The serial stays the third column; the actions read it back
			item.SubItems.Add(certificate.SerialNumber);
			item.SubItems.Add(CertificateHelper.GetCertificateIssuerName(certificate));
			return item;
		}

		private void CertificateImportMessage(string certificate)
		{
			// Only stored here, and a newer message replaces it. Nothing is decoded until
			// ImportFriendCertificate runs.
			ImportCertificate = certificate;
		}

		private void lwFriends_SelectedIndexChanged(object sender, EventArgs e)
		{
			SendState();
		}

		private void tsbtAdd_Click(object sender, EventArgs e)
		{
			// While the Friends page is removed it cannot be selected, so Add, Remove and View all
			// act on my certificate.
			if (tabCertificates.SelectedTab == pageFriends)
				AddFriendCertificate();
			else
				AddPersonalCertificate();
		}

		private void tsbtRemove_Click(object sender, EventArgs e)
		{
			if (tabCertificates.SelectedTab == pageFriends)
				RemoveFriendCertificate();
			else
				RemovePersonalCertificate();
		}

		private void tsbtView_Click(object sender, EventArgs e)
		{
			if (tabCertificates.SelectedTab == pageFriends)
				ViewFriendCertificate();
			else
				ViewPersonalCertificate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				TcryptMessages.CertificateImportMessage -= new TcryptMessages.CertificateImportMessageEventHandler(CertificateImportMessage);

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton tsbtAdd;
		private System.Windows.Forms.ToolStripButton tsbtRemove;
		private System.Windows.Forms.ToolStripButton tsbtView;
		private System.Windows.Forms.TabControl tabCertificates;
		private System.Windows.Forms.TabPage pageMy;
		private System.Windows.Forms.TabPage pageFriends;
		private System.Windows.Forms.ListView lwMy;
		private System.Windows.Forms.ListView lwFriends;
		private System.Windows.Forms.OpenFileDialog openFileDialog;

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			toolStrip = new System.Windows.Forms.ToolStrip();
			tsbtAdd = new System.Windows.Forms.ToolStripButton();
			tsbtRemove = new System.Windows.Forms.ToolStripButton();
			tsbtView = new System.Windows.Forms.ToolStripButton();
			tabCertificates = new System.Windows.Forms.TabControl();
			pageMy = new System.Windows.Forms.TabPage();
			pageFriends = new System.Windows.Forms.TabPage();
			lwMy = new System.Windows.Forms.ListView();
			lwFriends = new System.Windows.Forms.ListView();
			openFileDialog = new System.Windows.Forms.OpenFileDialog();
			toolStrip.SuspendLayout();
			tabCertificates.SuspendLayout();
			pageMy.SuspendLayout();
			pageFriends.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				tsbtAdd,
				tsbtRemove,
				tsbtView});
			toolStrip.Name = "toolStrip";
			toolStrip.TabIndex = 0;
			// 
			// tsbtAdd
			// 
			tsbtAdd.Name = "tsbtAdd";
			tsbtAdd.Text = "Add";
			tsbtAdd.Click += new System.EventHandler(tsbtAdd_Click);
			// 
			// tsbtRemove
			// 
			tsbtRemove.Name = "tsbtRemove";
			tsbtRemove.Text = "Remove";
			tsbtRemove.Click += new System.EventHandler(tsbtRemove_Click);
			// 
			// tsbtView
			// 
			tsbtView.Name = "tsbtView";
			tsbtView.Text = "View";
			tsbtView.Click += new System.EventHandler(tsbtView_Click);
			// 
			// tabCertificates
			// 
			tabCertificates.Controls.Add(pageMy);
			tabCertificates.Controls.Add(pageFriends);
			tabCertificates.Dock = System.Windows.Forms.DockStyle.Fill;
			tabCertificates.Name = "tabCertificates";
			tabCertificates.SelectedIndex = 0;
			tabCertificates.TabIndex = 1;
			// 
			// pageMy
			// 
			pageMy.Controls.Add(lwMy);
			pageMy.Name = "pageMy";
			pageMy.Text = "My";
			// 
			// pageFriends
			// 
			pageFriends.Controls.Add(lwFriends);
			pageFriends.Name = "pageFriends";
			pageFriends.Text = "Friends";
			// 
			// lwMy
			// 
			lwMy.Columns.Add("Name", 100);
			lwMy.Columns.Add("E-mail", 120);
			lwMy.Columns.Add("Serial", 100);
			lwMy.Columns.Add("Issuer", 100);
			lwMy.Dock = System.Windows.Forms.DockStyle.Fill;
			lwMy.FullRowSelect = true;
			lwMy.MultiSelect = false;
			lwMy.Name = "lwMy";
			lwMy.View = System.Windows.Forms.View.Details;
			lwMy.DoubleClick += new System.EventHandler(tsbtView_Click);
			// 
			// lwFriends
			// 
			lwFriends.Columns.Add("Name", 100);
			lwFriends.Columns.Add("E-mail", 120);
			lwFriends.Columns.Add("Serial", 100);
			lwFriends.Columns.Add("Issuer", 100);
			lwFriends.Dock = System.Windows.Forms.DockStyle.Fill;
			lwFriends.FullRowSelect = true;
			lwFriends.HideSelection = false;
			lwFriends.Name = "lwFriends";
			lwFriends.View = System.Windows.Forms.View.Details;
			lwFriends.SelectedIndexChanged += new System.EventHandler(lwFriends_SelectedIndexChanged);
			lwFriends.DoubleClick += new System.EventHandler(tsbtView_Click);
			// 
			// CertificatesListControl
			// 
			this.Controls.Add(tabCertificates);
			this.Controls.Add(toolStrip);
			this.Name = "CertificatesListControl";
			this.Size = new System.Drawing.Size(222, 343);
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			pageMy.ResumeLayout(false);
			pageFriends.ResumeLayout(false);
			tabCertificates.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
