/*
 * Shows the certificates of the My and AddressBook stores, for the current user or the local
 * machine, on two tabs, and lets the user reload, view, select and drag them.
 * UpdateCertificatesList fills both lists and puts each certificate's serial number in subitem 2.
 * The selection, view and drag handlers read the serial back from there to look the certificate up
 * in the store again. Selecting rows sets PersonalCertificate or OtherPeopleCertificates and
 * announces the change through TcryptMessages, and a store message raised elsewhere reloads the
 * lists. Drags out of either list carry the selected serials as colon-terminated text, and drops
 * of such text or of certificate files save into the Personal or AddressBook store.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using Pelteza.Helper;
using static Pelteza.Helper.Store;
using Pelteza.Certificates.Helper;

#endregion

namespace Pelteza.TCrypt.Controls
{
	public class CertificateStoreListControl : System.Windows.Forms.UserControl
	{
		#region Variables
		
		private ToolStripContainer toolStripContainer1;
        private TabControl tabStore;
        private TabPage pagePersonal;
        private ListView lwPersonal;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private TabPage pageOther;
        private ListView lwOther;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbtReload;
        private ToolStripButton tsbtView;
        private ContextMenuStrip cmsStore;
        private ToolStripMenuItem cmiReload;
        private ToolStripMenuItem cmiView;
        private ToolTip toolTip;
        private ToolStrip toolStrip2;
        private ToolStripLabel tslStatus;

        private string _Password;
        /// <summary>
        /// Set only when exactly one personal row is selected, and read by the host through
        /// PersonalCertificate.
        /// </summary>
        private X509Certificate2 _personalCert;
        /// <summary>
        /// Rebuilt from the other-people selection on each change of it; the constructor starts it
        /// as an empty collection.
        /// </summary>
        private X509Certificate2Collection _otherCerts;
        /// <summary>
        /// Backs ViewMode only; InitControl calls here take the static _viewMode instead.
        /// </summary>
        private int _iViewMode;
        /// <summary>
        /// MACHINE makes every store lookup in this control use StoreLocation.LocalMachine; any
        /// other value uses CurrentUser.
        /// </summary>
        private STORETYPE _storeType;

        /// <summary>
        /// Shared by all instances and read by the constructor, so a view mode must be assigned
        /// here before the control is created for a tab to be removed at start. The reload handlers
        /// and the error path of StoreViewCertificate read it too.
        /// </summary>
        public static int _viewMode = (int)VIEWMODE.NORMAL;

		/// <summary>
		/// Kind of payload seen by the last DragEnter, which the following DragDrop reads to decide
		/// how to obtain certificates.
		/// </summary>
		private enum DRAGTYPE
		{
			SERIAL,
			CERTIFICATEFILE
		}
		public enum LICENSEMODE
		{
			DEMO, NORMAL
		}

		/// <summary>
		/// Compared as int with the mode given to InitControl: PERSONAL (1) removes the Other
		/// people tab, OTHER (2) removes the Personal tab, and NORMAL (0) keeps both.
		/// </summary>
		public enum VIEWMODE
		{
			NORMAL, PERSONAL, OTHER
		}
		
		/// <summary>
		/// One field for both lists: written in either DragEnter handler and read in either
		/// DragDrop handler.
		/// </summary>
		private DRAGTYPE _dragType = DRAGTYPE.SERIAL;
		/// <summary>
		/// Press position of the last left-button MouseDown on either list, which is the origin of
		/// the drag threshold in both MouseMove handlers.
		/// </summary>
		private int _iDragX = 0;
		private int _iDragY = 0;

	    /// <summary>
	    /// Required designer variable.
	    /// </summary>
	    private System.ComponentModel.IContainer components = null;
	    #endregion

		public CertificateStoreListControl()
		{		    
			// Must run before InitControl and the handler wiring below, which use the controls it
			// creates. StoreType still holds the enum's default at that point, so the first load
			// uses whatever location that default selects.
			InitializeComponent();
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitControl(_viewMode, StoreType);

			// Add handle for drop events
			this.lwPersonal.DragEnter += new DragEventHandler( lwPersonal_DragEnter );
			this.lwPersonal.DragDrop += new DragEventHandler( lwPersonal_DragDrop );
			this.lwPersonal.MouseDown += new MouseEventHandler( lwPersonal_MouseDown );
			this.lwPersonal.MouseMove += new MouseEventHandler( lwPersonal_MouseMove );

			this.lwOther.DragEnter += new DragEventHandler( lwOther_DragEnter );
			this.lwOther.DragDrop += new DragEventHandler( lwOther_DragDrop );
			this.lwOther.MouseDown += new MouseEventHandler( lwOther_MouseDown );
			this.lwOther.MouseMove += new MouseEventHandler( lwOther_MouseMove );

			// Any store message broadcast through TcryptMessages reloads this control's lists, until
			// the control is disposed.
			TcryptMessages.StoreMessageUpdate += new TcryptMessages.StoreMessageUpdateEventHandler(StoreMessageUpdate);
			
			// By default create OtherPeopleCertificates collection
			OtherPeopleCertificates = new X509Certificate2Collection();
		}
		
		/// <summary>
		/// Refreshes the View menu item from both lists and, only when exactly one personal row is
		/// selected, looks that row's serial up in My. With no row or with several rows selected,
		/// PersonalCertificate keeps its earlier value and no store change is sent. A failing
		/// lookup is swallowed, which also leaves the earlier certificate in place.
		/// </summary>
		private void lwPersonal_SelectedIndexChanged(object sender, System.EventArgs e)
		{   
			cmiView.Enabled = lwPersonal.SelectedItems.Count > 0 || lwOther.SelectedItems.Count > 0;
			if(lwPersonal.SelectedItems.Count == 1)
			{
				try
				{
					if (StoreType == STORETYPE.MACHINE)
                    {
                        PersonalCertificate = StoreHelper.StoreGetBySerial(new X509Store(StoreName.My, StoreLocation.LocalMachine), lwPersonal.SelectedItems[0].SubItems[2].Text);
                    }
					else
                    {
                        PersonalCertificate = StoreHelper.StoreGetBySerial(new X509Store(StoreName.My, StoreLocation.CurrentUser), lwPersonal.SelectedItems[0].SubItems[2].Text);
                    }
 
					// Reports the selection counts of both lists, not only of this one.
					TcryptMessages.SendStoreChange(lwPersonal.SelectedItems.Count, lwOther.SelectedItems.Count);
				}
				catch{}
			}
		}

		private void lwPersonal_DoubleClick(object sender, System.EventArgs e)
		{
			StoreViewCertificate();
		}
		
		/// <summary>
		/// Rebuilds OtherPeopleCertificates with one AddressBook lookup per selected row. A row
		/// whose lookup throws is skipped and the rest are still added, so the collection can end
		/// up smaller than the selection.
		/// </summary>
		private void lwOther_SelectedIndexChanged(object sender, System.EventArgs e)
		{   
			cmiView.Enabled = lwPersonal.SelectedItems.Count > 0 || lwOther.SelectedItems.Count > 0;
			// Cleared before the selection check, so deselecting every row leaves the collection
			// empty.
			OtherPeopleCertificates.Clear();
			if(lwOther.SelectedItems.Count > 0)
			{				
				foreach(ListViewItem item in lwOther.SelectedItems)
				{									
					string sSerial = item.SubItems[2].Text;
					
					try
					{
						if (StoreType == STORETYPE.MACHINE)
                        {
                            OtherPeopleCertificates.Add(StoreHelper.StoreGetBySerial(new X509Store(StoreName.AddressBook, StoreLocation.LocalMachine), sSerial));
                        }
						else
                        {
                            OtherPeopleCertificates.Add(StoreHelper.StoreGetBySerial(new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser), sSerial));
                        }
						// Sent once for each row whose lookup succeeds, so selecting three rows
						// sends three messages with the same counts.
						TcryptMessages.SendStoreChange(lwPersonal.SelectedItems.Count, lwOther.SelectedItems.Count);
					}
					catch{}
				}
			}
		}

		private void lwOther_DoubleClick(object sender, System.EventArgs e)
		{
			StoreViewCertificate();
		}

		/// <summary>
		/// Runs the list update and then InitControl with the static view mode, which reapplies the
		/// tab removal and rewrites the status text.
		/// </summary>
		private void tsbtReload_Click(object sender, System.EventArgs e)
		{
			UpdateCertificatesList();            

            InitControl(_viewMode, StoreType);			
		}

		private void tsbtView_Click(object sender, System.EventArgs e)
		{
			StoreViewCertificate();
		}

		private void cmiReload_Click(object sender, System.EventArgs e)
		{
			UpdateCertificatesList();
			InitControl(_viewMode, StoreType);
		}

		private void cmiView_Click(object sender, System.EventArgs e)
		{
			StoreViewCertificate();
		}

		/// <summary>
		/// Starts a copy drag once the left button has moved more than 5 pixels on either axis from
		/// the MouseDown position. After a press at (10, 10), a move to (16, 10) starts the drag,
		/// while a move to (15, 14) does not.
		/// </summary>
		private void lwPersonal_MouseMove( object sender, MouseEventArgs e)
		{
			if( e.Button != MouseButtons.Left )
            {
                return;
            }

            if ( lwPersonal.SelectedItems.Count > 0 && ( ( Math.Abs(e.X - _iDragX ) > 5 ) || ( Math.Abs(e.Y - _iDragY) > 5 ) ) )
			{
				// Collect serial numbers of the selected certificates
				string sDragInfo = "";
				foreach(ListViewItem item in lwPersonal.SelectedItems)
				{									
					// Each serial gets a trailing colon, which the drop handlers split on, so the
					// last part of the split is empty.
					sDragInfo += item.SubItems[2].Text + ":";
				}

				// Start drag and drop
				lwPersonal.DoDragDrop( sDragInfo, DragDropEffects.Copy );
			}
		}

		private void lwPersonal_DragEnter(object sender, DragEventArgs e)
		{		    
			// Files and the serial-number text of a list drag are accepted, each setting the drag
			// type for the following drop. Any other data gets DragDropEffects.None.
			if( e.Data.GetDataPresent(DataFormats.FileDrop) )
            {
                // Find files dropped
                _dragType = DRAGTYPE.CERTIFICATEFILE;
                // Depending on data set effect
                e.Effect = DragDropEffects.Copy;
            }
			else if( e.Data.GetDataPresent(DataFormats.Text) )
			{
				_dragType = DRAGTYPE.SERIAL;
				e.Effect = DragDropEffects.Copy;
			}
			else
            {
                e.Effect = DragDropEffects.None;
            }
		}	

		/// <summary>
		/// Saves a single certificate into the personal store: either the first serial in dragged
		/// text, looked up through StoreHelper, or the first dropped file, imported from disk.
		/// Further serials or files are ignored. A null result saves nothing, and an exception is
		/// shown to the user without reloading the lists.
		/// </summary>
		private void lwPersonal_DragDrop(object sender, DragEventArgs e)
		{		    
			X509Certificate2 cert = null;
			try
			{   		  
				switch(_dragType)
				{
					case DRAGTYPE.SERIAL:	
						// The first serial of the "01A2:03B4:" text that a list drag carries
						string sSerial = e.Data.GetData( DataFormats.Text ).ToString().Split(':')[0];
						// Called without a store argument, unlike the selection handlers, which
						// name My or AddressBook explicitly.
						cert = StoreHelper.StoreGetBySerial(sSerial);
						break;
					case DRAGTYPE.CERTIFICATEFILE:
						string[] sDropFiles=(string[])e.Data.GetData(DataFormats.FileDrop);			
						cert = CertificateHelper.CertificateImportFromFile(sDropFiles[0]);					
						break;
				}

				if(cert != null)
				{
					StoreHelper.StoreSaveCertificateInPersonal(cert);	
					UpdateCertificatesList();
				}
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// Only left presses record a position, so a right-click does not move the drag origin.
		/// </summary>
		private void lwPersonal_MouseDown( object sender, MouseEventArgs e)
		{
			if( e.Button != MouseButtons.Left )
            {
                return;
            }

            // Remember drag position
			_iDragX = e.X;
			_iDragY = e.Y;
		}

		private void lwOther_MouseMove( object sender, MouseEventArgs e)
		{
			// As in the personal list: a selection, and a move of more than 5 pixels from the press
			if( e.Button != MouseButtons.Left || lwOther.SelectedItems.Count == 0 || ( Math.Abs(e.X - _iDragX) <= 5 && Math.Abs(e.Y - _iDragY) <= 5 ) )
			{
				return;
			}

			// Collect serial numbers of the selected certificates
			string sDragInfo = "";
			foreach(ListViewItem item in lwOther.SelectedItems)
			{
				sDragInfo += item.SubItems[2].Text + ":";
			}
			// Start drag and drop
			lwOther.DoDragDrop( sDragInfo, DragDropEffects.Copy );
		}

		/// <summary>
		/// Accepts the same data as the personal list. Because _dragType is one shared field, the
		/// most recent DragEnter on either list decides how the next drop is read.
		/// </summary>
		private void lwOther_DragEnter(object sender, DragEventArgs e)
		{			
			if( e.Data.GetDataPresent(DataFormats.FileDrop) )
			{
				// Find files dropped
				_dragType = DRAGTYPE.CERTIFICATEFILE;
				// Depending on data set effect
				e.Effect = DragDropEffects.Copy;
			}
			else if( e.Data.GetDataPresent(DataFormats.Text) )
			{
				_dragType = DRAGTYPE.SERIAL;
				e.Effect = DragDropEffects.Copy;
			}
			else
            {
                e.Effect = DragDropEffects.None;
            }
		}
		
		/// <summary>
		/// Unlike the personal drop, saves every dragged serial and every dropped file into
		/// AddressBook. The empty part after the trailing colon and files that import as null are
		/// skipped. An exception stops the loop with the earlier certificates already saved, and
		/// the lists are reloaded after the catch in either case.
		/// </summary>
		private void lwOther_DragDrop(object sender, DragEventArgs e)
		{			
			try 
			{
				switch(_dragType)
				{
					case DRAGTYPE.SERIAL:
						string sSerial = e.Data.GetData( DataFormats.Text ).ToString();
						string[] sSerials = sSerial.Split(new char[]{':'});
						foreach(string sSer in sSerials)
						{
							if(!String.IsNullOrEmpty(sSer))
							{
								X509Certificate2 cert = StoreHelper.StoreGetBySerial(sSer);
								StoreHelper.StoreSaveCertificateInAddressBook(cert);
							}
						}
						break;
					case DRAGTYPE.CERTIFICATEFILE:
						string[] sDropFiles=(string[])e.Data.GetData(DataFormats.FileDrop);
						foreach(string sFile in sDropFiles)
						{
							X509Certificate2 cert = CertificateHelper.CertificateImportFromFile(sFile);	
							if(cert != null)
							{
								StoreHelper.StoreSaveCertificateInAddressBook(cert);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(ex.Message);
			}
			UpdateCertificatesList();
		}

	

		private void lwOther_MouseDown( object sender, MouseEventArgs e)
		{
			if( e.Button != MouseButtons.Left )
			{
				return;
			}

			// Remember drag position
			_iDragX = e.X;
			_iDragY = e.Y;
		}
		#region public properties
		/// <summary>
		/// Get or set password
		/// </summary>
		public string Password 
		{
			get 
			{
				return _Password;
			}
			set 
			{ 
				_Password = value;
			}
		}

		/// <summary>
		/// Get or set PersonalCertificate
		/// </summary>
		public X509Certificate2 PersonalCertificate 
		{ 
			get 
			{
				return _personalCert;
			}
			set 
			{
				_personalCert = value;
			}
		}

		/// <summary>
		/// Get or set OtherPeopleCertificates
		/// </summary>
		public X509Certificate2Collection OtherPeopleCertificates 
		{ 
			get 
			{
				return _otherCerts;
			}
			set 
			{
				_otherCerts = value;
			}
		}

		/// <summary>
		/// Get or set ViewMode: 0 - normal, 1 - display only Personal store, 2 - display only Other people store
		/// </summary>
		public int ViewMode 
		{
			get 
			{
				return _iViewMode;
			}
			set 
			{
				_iViewMode = value;
			}
		}

		/// <summary>
		/// Get or set store type
		/// </summary>
		public STORETYPE StoreType 
		{
			get 
			{
				return _storeType;
			}
			set 
			{
				_storeType = value;
			}
		}

		#endregion

		/// <summary>
		/// Removes the tab that viewMode excludes, then records storeType and reloads through Init.
		/// Nothing here adds a removed tab back, so a later call with NORMAL keeps the narrowed
		/// view.
		/// </summary>
		public void InitControl(int viewMode, STORETYPE storeType)
		{
			if(viewMode == (int)VIEWMODE.PERSONAL)
            {
                tabStore.TabPages.Remove(pageOther);
            }
			else if(viewMode == (int)VIEWMODE.OTHER)
            {
                tabStore.TabPages.Remove(pagePersonal);
            }

            StoreType = storeType;
			Init(StoreType);
		}

		/// <summary>
		/// Handler for TcryptMessages.StoreMessageUpdate; reloads with the current store type and
		/// leaves the tabs as they are.
		/// </summary>
		private void StoreMessageUpdate()
		{
			Init(StoreType);
		}
		
		/// <summary>
		/// Writes the resource status prefix followed by the StoreLocation name, for example
		/// LocalMachine, to the status label, then fills both lists.
		/// </summary>
		private void Init(STORETYPE storeType)
		{
			StoreType = storeType;
            // Refresh view
			if(StoreType == STORETYPE.MACHINE)
            {
                tslStatus.Text = Properties.Resources.STATUS_TEXT + StoreLocation.LocalMachine;
            }
            else
            {
                tslStatus.Text = Properties.Resources.STATUS_TEXT + StoreLocation.CurrentUser;
            }
            // The View menu item follows the selection: here and on each change of it.
            cmiView.Enabled = lwPersonal.SelectedItems.Count > 0 || lwOther.SelectedItems.Count > 0;
			
			UpdateCertificatesList();
		}

		/// <summary>
		/// Empties both lists and refills them from My and AddressBook at the location StoreType
		/// selects. Personal rows include only certificates that
		/// CertificateHelper.CertificateCheckForDecrypt accepts. Other-people rows take every
		/// certificate and add a fifth subitem with the subject's simple name. Subitems follow the
		/// designer columns (name, email, serial, issuer), and index 2 holds the serial that every
		/// lookup reads. On error the message is shown, and the lists keep the rows added before
		/// it.
		/// </summary>
		private void UpdateCertificatesList()
		{            
			lwPersonal.BeginUpdate();
			lwOther.BeginUpdate();
			
			lwPersonal.Items.Clear();
			lwOther.Items.Clear();
			
			try
			{
				X509Certificate2Collection certs = new X509Certificate2Collection();						
				// Refresh personal store
				if(StoreType == STORETYPE.MACHINE)
				{				
					certs = StoreHelper.StoreGetCertificates(new X509Store(StoreName.My, StoreLocation.LocalMachine));
				}
				else					
				{					
					certs = StoreHelper.StoreGetCertificates(new X509Store(StoreName.My, StoreLocation.CurrentUser));
				}
				
				foreach(X509Certificate2 cert in certs)
				{
					if(CertificateHelper.CertificateCheckForDecrypt(cert))
					{
						ListViewItem value = new ListViewItem();
						value.Text = CertificateHelper.GetCertificateOwnerName(cert);					
						value.SubItems.Add(CertificateHelper.GetCertificateEmail(cert));					
						value.SubItems.Add(cert.SerialNumber);					
						value.SubItems.Add(CertificateHelper.GetCertificateIssuerName(cert));
						lwPersonal.Items.Add(value);
					}
				}
				
				X509Certificate2Collection certsStore = new X509Certificate2Collection();						
				// Refresh other people store
				if(StoreType == STORETYPE.MACHINE)
				{				
					certsStore = StoreHelper.StoreGetCertificates(new X509Store(StoreName.AddressBook, StoreLocation.LocalMachine));
				}
				else					
				{					
					certsStore = StoreHelper.StoreGetCertificates(new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser));
				}

				foreach(X509Certificate2 cert in certsStore)
				{
					ListViewItem value = new ListViewItem();
					value.Text = CertificateHelper.GetCertificateOwnerName(cert);					
					value.SubItems.Add(CertificateHelper.GetCertificateEmail(cert));					
					value.SubItems.Add(cert.SerialNumber);					
					value.SubItems.Add(CertificateHelper.GetCertificateIssuerName(cert));
					value.SubItems.Add(cert.GetNameInfo(X509NameType.SimpleName, false));
					lwOther.Items.Add(value);
				}
			}
			catch (Exception ex)
			{
				UserMessage.ErrorMessage(Properties.Resources.MSG_ERROR_ACCESS_STORE + ex.Message);
			}
			
			// BeginUpdate holds repainting until these calls. They sit after the catch, so a store
			// error still releases both lists.
			lwPersonal.EndUpdate();
			lwOther.EndUpdate();
		}

		/// <summary>
		/// Opens the certificate viewer for the visible tab. On Personal it shows the first
		/// selected row even when several rows are selected, but on Other people it acts only when
		/// exactly one row is selected. The serial from subitem 2 is looked up again in the
		/// matching store, and a null result shows nothing. On error the message is shown and the
		/// control is reinitialised with the static view mode.
		/// </summary>
		private void StoreViewCertificate()
		{		    
			string sSerial = "";			
			
			X509Certificate2 cert = null;

			try
			{				
				// Personal tab
				if(tabStore.SelectedTab == pagePersonal && lwPersonal.SelectedItems.Count > 0)
				{					
					sSerial = lwPersonal.SelectedItems[0].SubItems[2].Text;
					
					if(StoreType == STORETYPE.MACHINE)
                    {
                        cert = StoreHelper.StoreGetBySerial(new X509Store(StoreName.My, StoreLocation.LocalMachine), sSerial);
                    }
					else
                    {
                        cert = StoreHelper.StoreGetBySerial(new X509Store(StoreName.My, StoreLocation.CurrentUser), sSerial);
                    }

                    if (cert != null)
                    {
                        CertificateHelper.CertificateView(cert);
                    }
				}
				
				// Other peloples tab
				if(tabStore.SelectedTab == pageOther && lwOther.SelectedItems.Count == 1)
				{					
					sSerial = lwOther.SelectedItems[0].SubItems[2].Text;

					if(StoreType == STORETYPE.MACHINE)
                    {
                        cert = StoreHelper.StoreGetBySerial(new X509Store(StoreName.AddressBook, StoreLocation.LocalMachine), sSerial);
                    }
					else
                    {
                        cert = StoreHelper.StoreGetBySerial(new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser), sSerial);
                    }

                    if (cert != null)
                    {
                        CertificateHelper.CertificateView(cert);
                    }
				}
			}
			catch(Exception ex)
			{
				UserMessage.ErrorMessage(Properties.Resources.MSG_ERROR_ACCESS_STORE + ex.Message);			
				InitControl(_viewMode, StoreType);
			}
		}


		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Detaches from the static TcryptMessages event. Without this, the static event would
			// keep a reference to the control and go on calling Init on it after disposal.
			if(disposing)
				TcryptMessages.StoreMessageUpdate -= new TcryptMessages.StoreMessageUpdateEventHandler(StoreMessageUpdate);
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabStore = new System.Windows.Forms.TabControl();
            this.cmsStore = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiReload = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.pagePersonal = new System.Windows.Forms.TabPage();
            this.lwPersonal = new System.Windows.Forms.ListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.pageOther = new System.Windows.Forms.TabPage();
            this.lwOther = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtReload = new System.Windows.Forms.ToolStripButton();
            this.tsbtView = new System.Windows.Forms.ToolStripButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tslStatus = new System.Windows.Forms.ToolStripLabel();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tabStore.SuspendLayout();
            this.cmsStore.SuspendLayout();
            this.pagePersonal.SuspendLayout();
            this.pageOther.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip2);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabStore);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(539, 275);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(539, 325);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // tabStore
            // 
            this.tabStore.ContextMenuStrip = this.cmsStore;
            this.tabStore.Controls.Add(this.pagePersonal);
            this.tabStore.Controls.Add(this.pageOther);
            this.tabStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStore.Location = new System.Drawing.Point(0, 0);
            this.tabStore.Name = "tabStore";
            this.tabStore.SelectedIndex = 0;
            this.tabStore.Size = new System.Drawing.Size(539, 275);
            this.tabStore.TabIndex = 3;
            // 
            // cmsStore
            // 
            this.cmsStore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiReload,
            this.cmiView});
            this.cmsStore.Name = "cmsStore";
            this.cmsStore.Size = new System.Drawing.Size(126, 52);
            // 
            // cmiReload
            // 
            this.cmiReload.Image = global::Pelteza.TCrypt.Controls.Properties.Resources.reload;
            this.cmiReload.Name = "cmiReload";
            this.cmiReload.Size = new System.Drawing.Size(125, 24);
            this.cmiReload.Text = "&Reload";
            this.cmiReload.ToolTipText = "Reload certificates from local store";
            this.cmiReload.Click += new System.EventHandler(this.cmiReload_Click);
            // 
            // cmiView
            // 
            this.cmiView.Image = global::Pelteza.TCrypt.Controls.Properties.Resources.view;
            this.cmiView.Name = "cmiView";
            this.cmiView.Size = new System.Drawing.Size(125, 24);
            this.cmiView.Text = "&View";
            this.cmiView.ToolTipText = "View selected certificate in store";
            this.cmiView.Click += new System.EventHandler(this.cmiView_Click);
            // 
            // pagePersonal
            // 
            this.pagePersonal.Controls.Add(this.lwPersonal);
            this.pagePersonal.Location = new System.Drawing.Point(4, 25);
            this.pagePersonal.Name = "pagePersonal";
            this.pagePersonal.Size = new System.Drawing.Size(531, 246);
            this.pagePersonal.TabIndex = 0;
            this.pagePersonal.Text = "Personal";
            this.pagePersonal.UseVisualStyleBackColor = true;
            // 
            // lwPersonal
            // 
            this.lwPersonal.AllowDrop = true;
            this.lwPersonal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader1,
            this.columnHeader14,
            this.columnHeader15});
            this.lwPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lwPersonal.FullRowSelect = true;
            this.lwPersonal.Location = new System.Drawing.Point(0, 0);
            this.lwPersonal.Name = "lwPersonal";
            this.lwPersonal.Size = new System.Drawing.Size(531, 246);
            this.lwPersonal.TabIndex = 5;
            this.toolTip.SetToolTip(this.lwPersonal, "This is personal certificates list on local store. Drag any certificate, used for " +
                    "signingand decryption and drop it in the \'My\' tab");
            this.lwPersonal.UseCompatibleStateImageBehavior = false;
            this.lwPersonal.View = System.Windows.Forms.View.Details;
            this.lwPersonal.SelectedIndexChanged += new System.EventHandler(this.lwPersonal_SelectedIndexChanged);
            this.lwPersonal.DoubleClick += new System.EventHandler(this.lwPersonal_DoubleClick);
            this.lwPersonal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lwPersonal_MouseDown);
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Name";
            this.columnHeader13.Width = 120;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Email";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Serial Number";
            this.columnHeader14.Width = 160;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Issuer";
            this.columnHeader15.Width = 120;
            // 
            // pageOther
            // 
            this.pageOther.Controls.Add(this.lwOther);
            this.pageOther.Location = new System.Drawing.Point(4, 25);
            this.pageOther.Name = "pageOther";
            this.pageOther.Size = new System.Drawing.Size(531, 271);
            this.pageOther.TabIndex = 1;
            this.pageOther.Text = "Other people";
            this.pageOther.UseVisualStyleBackColor = true;
            // 
            // lwOther
            // 
            this.lwOther.AllowDrop = true;
            this.lwOther.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lwOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lwOther.FullRowSelect = true;
            this.lwOther.Location = new System.Drawing.Point(0, 0);
            this.lwOther.Name = "lwOther";
            this.lwOther.Size = new System.Drawing.Size(531, 271);
            this.lwOther.TabIndex = 6;
            this.toolTip.SetToolTip(this.lwOther, "This is certificates other people list on local store. Drag any certificates for " +
                    "encryption and drop it in the \'Friends\' tab");
            this.lwOther.UseCompatibleStateImageBehavior = false;
            this.lwOther.View = System.Windows.Forms.View.Details;
            this.lwOther.SelectedIndexChanged += new System.EventHandler(this.lwOther_SelectedIndexChanged);
            this.lwOther.DoubleClick += new System.EventHandler(this.lwOther_DoubleClick);
            this.lwOther.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lwOther_MouseDown);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 180;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Email";
            this.columnHeader3.Width = 120;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Serial Number";
            this.columnHeader4.Width = 160;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Issuer";
            this.columnHeader5.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Common Name";
            this.columnHeader6.Width = 250;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtReload,
            this.tsbtView});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(58, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tsbtReload
            // 
            this.tsbtReload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtReload.Image = global::Pelteza.TCrypt.Controls.Properties.Resources.reload;
            this.tsbtReload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtReload.Name = "tsbtReload";
            this.tsbtReload.Size = new System.Drawing.Size(23, 22);
            this.tsbtReload.Text = "&Reload";
            this.tsbtReload.ToolTipText = "Reload certificates list from local store";
            this.tsbtReload.Click += new System.EventHandler(this.tsbtReload_Click);
            // 
            // tsbtView
            // 
            this.tsbtView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtView.Image = global::Pelteza.TCrypt.Controls.Properties.Resources.view;
            this.tsbtView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtView.Name = "tsbtView";
            this.tsbtView.Size = new System.Drawing.Size(23, 22);
            this.tsbtView.Text = "&View";
            this.tsbtView.ToolTipText = "View certificate in local store";
            this.tsbtView.Click += new System.EventHandler(this.tsbtView_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 5000;
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.toolTip.InitialDelay = 5000;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 1000;
            this.toolTip.ToolTipTitle = "pkiSeries Help";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslStatus});
            this.toolStrip2.Location = new System.Drawing.Point(3, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(183, 25);
            this.toolStrip2.TabIndex = 0;
            // 
            // tslStatus
            // 
            this.tslStatus.Name = "tslStatus";
            this.tslStatus.Size = new System.Drawing.Size(140, 22);
            this.tslStatus.Text = "Certificate list from ";
            // 
            // CertificateStoreListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "CertificateStoreListControl";
            this.Size = new System.Drawing.Size(539, 325);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tabStore.ResumeLayout(false);
            this.cmsStore.ResumeLayout(false);
            this.pagePersonal.ResumeLayout(false);
            this.pageOther.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
