/*
 * Runs the main window of a notepad that encrypts, decrypts, signs and verifies text, hosting an
 * editor control, a key-exchange control and a certificate list control that do the cryptographic
 * work. Menu items and buttons mostly forward to those controls, while static library events flow
 * back in to pass passwords, keys and certificates between them and to enable or disable the menus
 * and buttons. The constructor subscribes to those events right after building the layout, and
 * Load then restores settings, applies the output format and seeds the certificates in that order.
 * File open and save, printing and the single-instance find, replace and go-to windows are handled
 * here, and closing asks for confirmation, offers to save, then persists settings and certificate
 * selections.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Pelteza.Certificates.Helper;
using Pelteza.Common;
using Pelteza.Helper;
using Pelteza.MAPI.Helper;
using Pelteza.TCrypt.Controls;

#endregion

namespace pkiNote
{
    public class mainForm : Form
    {
        #region vars

        /// <summary>
        /// Filled in mainForm_Load as Major.Minor.Build of the executing assembly; it stays empty
        /// until the form has loaded.
        /// </summary>
        public static string _version = "";

        /// <summary>
        /// Replaced with each state received by CertificateListStateMessage, so it holds the last
        /// list state the library reported.
        /// </summary>
        private CertificateListState _listState = new CertificateListState();
        /// <summary>
        /// One instance is kept for the form's lifetime and shown modally each time, so its
        /// checkboxes and fields keep their values between openings; ParametersLoad fills them from
        /// the settings.
        /// </summary>
        private readonly optionsForm _optionsForm = new optionsForm();

        /// <summary>
        /// Persisted settings: read by ParametersLoad, changed by the options dialog, and written
        /// back by ParametersSave on close.
        /// </summary>
        private readonly Properties.Settings _st = new Properties.Settings();
        /// <summary>
        /// The window title without a file name; file names are appended to it and it is restored
        /// when a load or save fails.
        /// </summary>
        private string _baseTitle = "";
        /// <summary>
        /// Null while no find window is open; set on creation and cleared by _findForm_FormClosed.
        /// </summary>
        private findForm _findForm;
        /// <summary>
        /// Set in mainForm_Load to the executable's folder with a trailing backslash.
        /// </summary>
        private string _currentDirectory = "";
        /// <summary>
        /// Prefix for the help file paths, joined with resource names by plain string
        /// concatenation.
        /// </summary>
        private string _docPath = "";
        /// <summary>
        /// The file last opened or saved; null or empty means there is none, which keeps Save
        /// disabled.
        /// </summary>
        private string _fileName = "";
        /// <summary>
        /// Set while a file load is in progress so the next text state message is not taken as a
        /// user edit.
        /// </summary>
        private bool _loadedContent;
        /// <summary>
        /// Tracks unsaved edits; it drives the Save and Undo items and the save prompt on closing.
        /// </summary>
        private bool _changedContent;
        private gotoForm _gotoForm;
        private replaceForm _replaceForm;
        /// <summary>
        /// Last session-key state received from the library, replaced on each
        /// SessionKeysStateMessage.
        /// </summary>
        private SessionKeysState _sessionState = new SessionKeysState();
        /// <summary>
        /// Last text state received from the editor control, replaced on each
        /// TextProtectionStateMessage.
        /// </summary>
        private TextState _textState = new TextState();
        /// <summary>
        /// Text still to print in the current print job; null between jobs so the next job starts
        /// from the editor content.
        /// </summary>
        private string _printText;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip ssStatus;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btTrashText;
        private System.Windows.Forms.Button btVerifyText;
        private System.Windows.Forms.Button btSignText;
        private System.Windows.Forms.Button btDecryptText;
        private System.Windows.Forms.Button btEncryptText;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miEdit;
        private System.Windows.Forms.ToolStripMenuItem miFormat;
        private System.Windows.Forms.ToolStripMenuItem miView;
        private System.Windows.Forms.ToolStripMenuItem miText;
        private System.Windows.Forms.ToolStripMenuItem miFileNew;
        private System.Windows.Forms.ToolStripMenuItem miFileOpen;
        private System.Windows.Forms.ToolStripMenuItem miFileSave;
        private System.Windows.Forms.ToolStripMenuItem miFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miFileExit;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miFilePageSetup;
        private System.Windows.Forms.ToolStripMenuItem miFilePrint;
        private System.Windows.Forms.ToolStripMenuItem miEditUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miEditCut;
        private System.Windows.Forms.ToolStripMenuItem miEditPaste;
        private System.Windows.Forms.ToolStripMenuItem miEditDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miEditFind;
        private System.Windows.Forms.ToolStripMenuItem miEditFindNext;
        private System.Windows.Forms.ToolStripMenuItem miEditReplace;
        private System.Windows.Forms.ToolStripMenuItem miEditGoTo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem miEditSelectAll;
        private System.Windows.Forms.ToolStripMenuItem miEditDateTime;
        private System.Windows.Forms.ToolStripMenuItem miFormatWordWrap;
        private System.Windows.Forms.ToolStripMenuItem miFormatFont;
        private System.Windows.Forms.ToolStripMenuItem miViewStatusBar;
        private System.Windows.Forms.ToolStripMenuItem miTextEncrypt;
        private System.Windows.Forms.ToolStripMenuItem miTextSign;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem miTextDecrypt;
        private System.Windows.Forms.ToolStripMenuItem miTextVerify;
        private System.Windows.Forms.ToolStripMenuItem miHelpView;
        private System.Windows.Forms.ToolStripMenuItem miHelpQuick;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem miHelpAbout;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem miEditCopy;
        private Pelteza.TCrypt.Controls.KeyExchangeControl keyExchangeControl;
        private Pelteza.TCrypt.Controls.CertificatesListControl certificatesListControl;
        private Pelteza.TCrypt.Controls.TextProtectionMonoControl textProtectionMonoControl;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.ToolStripStatusLabel tslbStatus;
        private System.Windows.Forms.ToolStripMenuItem miTools;
        private System.Windows.Forms.ToolStripMenuItem miToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem miCertificates;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMy;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMyAdd;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMyRemove;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMyView;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMyExport;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesMySend;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesFriends;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesFriendsAdd;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesFriendsClear;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesFriendsView;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesFriendsRemove;
        private System.Windows.Forms.ToolStripMenuItem miKeys;
        private System.Windows.Forms.ToolStripMenuItem miKeysFrom;
        private System.Windows.Forms.ToolStripMenuItem miKeysFromPassword;
        private System.Windows.Forms.ToolStripMenuItem miKeysFromCertificates;
        private System.Windows.Forms.ToolStripMenuItem miKeysExport;
        private System.Windows.Forms.ToolStripMenuItem miKeysImport;
        private System.Windows.Forms.Button btSend;
        private System.Windows.Forms.ToolStripMenuItem miCertificatesFriendsImport;
        private System.Windows.Forms.LinkLabel llgetCertificate;
        private System.Windows.Forms.ToolStripMenuItem miHelpFeedback;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.LinkLabel llFeedback;

        /// <summary>
        /// Builds the layout: a horizontal split puts the editor and side panel above a
        /// fixed-height strip of action buttons, and the side panel splits again into the
        /// key-exchange control over the certificate list. Most text, edit and file items start
        /// disabled and are enabled later by the state messages. The send and trash buttons get no
        /// Click handler here; they only react to drag and drop, wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.miCertificatesFriendsRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.ssStatus = new System.Windows.Forms.StatusStrip();
            this.tslbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.textProtectionMonoControl = new Pelteza.TCrypt.Controls.TextProtectionMonoControl();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.keyExchangeControl = new Pelteza.TCrypt.Controls.KeyExchangeControl();
            this.certificatesListControl = new Pelteza.TCrypt.Controls.CertificatesListControl();
            this.btSend = new System.Windows.Forms.Button();
            this.btTrashText = new System.Windows.Forms.Button();
            this.btVerifyText = new System.Windows.Forms.Button();
            this.btSignText = new System.Windows.Forms.Button();
            this.btDecryptText = new System.Windows.Forms.Button();
            this.btEncryptText = new System.Windows.Forms.Button();
            this.llgetCertificate = new System.Windows.Forms.LinkLabel();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.miFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditGoTo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.miEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.miFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.miFormatWordWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.miFormatFont = new System.Windows.Forms.ToolStripMenuItem();
            this.miView = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.miText = new System.Windows.Forms.ToolStripMenuItem();
            this.miTextEncrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.miTextSign = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miTextDecrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.miTextVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMy = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMyAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMyRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMyView = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMyExport = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesMySend = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesFriends = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesFriendsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesFriendsClear = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesFriendsView = new System.Windows.Forms.ToolStripMenuItem();
            this.miCertificatesFriendsImport = new System.Windows.Forms.ToolStripMenuItem();
            this.miKeys = new System.Windows.Forms.ToolStripMenuItem();
            this.miKeysFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.miKeysFromPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.miKeysFromCertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.miKeysExport = new System.Windows.Forms.ToolStripMenuItem();
            this.miKeysImport = new System.Windows.Forms.ToolStripMenuItem();
            this.miTools = new System.Windows.Forms.ToolStripMenuItem();
            this.miToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpView = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpQuick = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.miHelpFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.miHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.llFeedback = new System.Windows.Forms.LinkLabel();
            this.ssStatus.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // miCertificatesFriendsRemove
            // 
            this.miCertificatesFriendsRemove.Name = "miCertificatesFriendsRemove";
            this.miCertificatesFriendsRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
            this.miCertificatesFriendsRemove.Size = new System.Drawing.Size(183, 24);
            this.miCertificatesFriendsRemove.Text = "&Remove";
            this.miCertificatesFriendsRemove.Click += new System.EventHandler(this.miCertificatesFriendsRemove_Click);
            // 
            // ssStatus
            // 
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslbStatus});
            this.ssStatus.Location = new System.Drawing.Point(0, 555);
            this.ssStatus.Name = "ssStatus";
            this.ssStatus.Padding = new System.Windows.Forms.Padding(1, 0, 13, 0);
            this.ssStatus.Size = new System.Drawing.Size(876, 25);
            this.ssStatus.TabIndex = 1;
            this.ssStatus.Text = "ssStatus";
            // 
            // tslbStatus
            // 
            this.tslbStatus.Name = "tslbStatus";
            this.tslbStatus.Size = new System.Drawing.Size(54, 20);
            this.tslbStatus.Text = " Ready";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btSend);
            this.splitContainer1.Panel2.Controls.Add(this.btTrashText);
            this.splitContainer1.Panel2.Controls.Add(this.btVerifyText);
            this.splitContainer1.Panel2.Controls.Add(this.btSignText);
            this.splitContainer1.Panel2.Controls.Add(this.btDecryptText);
            this.splitContainer1.Panel2.Controls.Add(this.btEncryptText);
            this.splitContainer1.Size = new System.Drawing.Size(876, 527);
            this.splitContainer1.SplitterDistance = 450;
            this.splitContainer1.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.textProtectionMonoControl);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(876, 450);
            this.splitContainer2.SplitterDistance = 650;
            this.splitContainer2.TabIndex = 0;
            // 
            // textProtectionMonoControl
            // 
            this.textProtectionMonoControl.Content = "";
            this.textProtectionMonoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textProtectionMonoControl.EncryptCertificates = null;
            this.textProtectionMonoControl.EncryptedSessionKeys = "";
            this.textProtectionMonoControl.KeyType = Pelteza.Helper.Mode.KEYTYPE.PASSWORD;
            this.textProtectionMonoControl.Location = new System.Drawing.Point(0, 0);
            this.textProtectionMonoControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textProtectionMonoControl.Name = "textProtectionMonoControl";
            this.textProtectionMonoControl.RecipientsEmails = "";
            this.textProtectionMonoControl.SignCertificate = null;
            this.textProtectionMonoControl.Size = new System.Drawing.Size(650, 450);
            this.textProtectionMonoControl.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.keyExchangeControl);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.certificatesListControl);
            this.splitContainer3.Size = new System.Drawing.Size(222, 450);
            this.splitContainer3.SplitterDistance = 103;
            this.splitContainer3.TabIndex = 0;
            // 
            // keyExchangeControl
            // 
            this.keyExchangeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.keyExchangeControl.KeyType = Pelteza.Helper.Mode.KEYTYPE.PASSWORD;
            this.keyExchangeControl.Location = new System.Drawing.Point(0, 0);
            this.keyExchangeControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.keyExchangeControl.Name = "keyExchangeControl";
            this.keyExchangeControl.Size = new System.Drawing.Size(222, 103);
            this.keyExchangeControl.TabIndex = 0;
            this.keyExchangeControl.ViewMenu = true;
            // 
            // certificatesListControl
            // 
            this.certificatesListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certificatesListControl.ImportCertificate = "";
            this.certificatesListControl.Location = new System.Drawing.Point(0, 0);
            this.certificatesListControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.certificatesListControl.MyCertificate = null;
            this.certificatesListControl.Name = "certificatesListControl";
            this.certificatesListControl.Size = new System.Drawing.Size(222, 343);
            this.certificatesListControl.TabIndex = 0;
            // 
            // btSend
            // 
            this.btSend.AllowDrop = true;
            this.btSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btSend.Image = ((System.Drawing.Image)(resources.GetObject("btSend.Image")));
            this.btSend.Location = new System.Drawing.Point(731, 6);
            this.btSend.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btSend.Name = "btSend";
            this.btSend.Size = new System.Drawing.Size(64, 64);
            this.btSend.TabIndex = 8;
            this.btSend.UseVisualStyleBackColor = true;
            // 
            // btTrashText
            // 
            this.btTrashText.AllowDrop = true;
            this.btTrashText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btTrashText.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btTrashText.Image = ((System.Drawing.Image)(resources.GetObject("btTrashText.Image")));
            this.btTrashText.Location = new System.Drawing.Point(800, 6);
            this.btTrashText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btTrashText.Name = "btTrashText";
            this.btTrashText.Size = new System.Drawing.Size(64, 64);
            this.btTrashText.TabIndex = 6;
            this.btTrashText.UseVisualStyleBackColor = true;
            // 
            // btVerifyText
            // 
            this.btVerifyText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btVerifyText.Enabled = false;
            this.btVerifyText.Image = ((System.Drawing.Image)(resources.GetObject("btVerifyText.Image")));
            this.btVerifyText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btVerifyText.Location = new System.Drawing.Point(381, 6);
            this.btVerifyText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btVerifyText.Name = "btVerifyText";
            this.btVerifyText.Size = new System.Drawing.Size(109, 64);
            this.btVerifyText.TabIndex = 5;
            this.btVerifyText.Text = "&Verify";
            this.btVerifyText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btVerifyText.UseVisualStyleBackColor = true;
            this.btVerifyText.Click += new System.EventHandler(this.btVerifyText_Click);
            // 
            // btSignText
            // 
            this.btSignText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSignText.Enabled = false;
            this.btSignText.Image = ((System.Drawing.Image)(resources.GetObject("btSignText.Image")));
            this.btSignText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSignText.Location = new System.Drawing.Point(265, 6);
            this.btSignText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btSignText.Name = "btSignText";
            this.btSignText.Size = new System.Drawing.Size(109, 64);
            this.btSignText.TabIndex = 4;
            this.btSignText.Text = "&Sign";
            this.btSignText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSignText.UseVisualStyleBackColor = true;
            this.btSignText.Click += new System.EventHandler(this.btSignText_Click);
            // 
            // btDecryptText
            // 
            this.btDecryptText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btDecryptText.Enabled = false;
            this.btDecryptText.Image = ((System.Drawing.Image)(resources.GetObject("btDecryptText.Image")));
            this.btDecryptText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btDecryptText.Location = new System.Drawing.Point(119, 6);
            this.btDecryptText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btDecryptText.Name = "btDecryptText";
            this.btDecryptText.Size = new System.Drawing.Size(109, 64);
            this.btDecryptText.TabIndex = 3;
            this.btDecryptText.Text = "&Decrypt";
            this.btDecryptText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btDecryptText.UseVisualStyleBackColor = true;
            this.btDecryptText.Click += new System.EventHandler(this.btDecryptText_Click);
            // 
            // btEncryptText
            // 
            this.btEncryptText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btEncryptText.Enabled = false;
            this.btEncryptText.Image = ((System.Drawing.Image)(resources.GetObject("btEncryptText.Image")));
            this.btEncryptText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btEncryptText.Location = new System.Drawing.Point(3, 6);
            this.btEncryptText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btEncryptText.Name = "btEncryptText";
            this.btEncryptText.Size = new System.Drawing.Size(109, 64);
            this.btEncryptText.TabIndex = 2;
            this.btEncryptText.Text = "E&ncrypt";
            this.btEncryptText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btEncryptText.UseVisualStyleBackColor = true;
            this.btEncryptText.Click += new System.EventHandler(this.btEncryptText_Click);
            // 
            // llgetCertificate
            // 
            this.llgetCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llgetCertificate.AutoSize = true;
            this.llgetCertificate.Location = new System.Drawing.Point(703, 557);
            this.llgetCertificate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llgetCertificate.Name = "llgetCertificate";
            this.llgetCertificate.Size = new System.Drawing.Size(147, 17);
            this.llgetCertificate.TabIndex = 9;
            this.llgetCertificate.TabStop = true;
            this.llgetCertificate.Text = "Get new My certificate";
            this.llgetCertificate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llgetCertificate_LinkClicked);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.miEdit,
            this.miFormat,
            this.miView,
            this.miText,
            this.miCertificates,
            this.miKeys,
            this.miTools,
            this.miHelp});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.mainMenu.Size = new System.Drawing.Size(876, 28);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "mainMenu";
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFileNew,
            this.miFileOpen,
            this.miFileSave,
            this.miFileSaveAs,
            this.toolStripSeparator1,
            this.miFilePageSetup,
            this.miFilePrint,
            this.toolStripSeparator2,
            this.miFileExit});
            this.miFile.Name = "miFile";
            this.miFile.Size = new System.Drawing.Size(44, 24);
            this.miFile.Text = "&File";
            // 
            // miFileNew
            // 
            this.miFileNew.Name = "miFileNew";
            this.miFileNew.ShortcutKeyDisplayString = "Ctrl+N";
            this.miFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.miFileNew.Size = new System.Drawing.Size(176, 24);
            this.miFileNew.Text = "New";
            this.miFileNew.Click += new System.EventHandler(this.miFileNew_Click);
            // 
            // miFileOpen
            // 
            this.miFileOpen.Name = "miFileOpen";
            this.miFileOpen.ShortcutKeyDisplayString = "Ctrl+O";
            this.miFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.miFileOpen.Size = new System.Drawing.Size(176, 24);
            this.miFileOpen.Text = "Open...";
            this.miFileOpen.Click += new System.EventHandler(this.miFileOpen_Click);
            // 
            // miFileSave
            // 
            this.miFileSave.Enabled = false;
            this.miFileSave.Name = "miFileSave";
            this.miFileSave.ShortcutKeyDisplayString = "Ctrl+S";
            this.miFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.miFileSave.Size = new System.Drawing.Size(176, 24);
            this.miFileSave.Text = "Save";
            this.miFileSave.Click += new System.EventHandler(this.miFileSave_Click);
            // 
            // miFileSaveAs
            // 
            this.miFileSaveAs.Enabled = false;
            this.miFileSaveAs.Name = "miFileSaveAs";
            this.miFileSaveAs.Size = new System.Drawing.Size(176, 24);
            this.miFileSaveAs.Text = "Save as...";
            this.miFileSaveAs.Click += new System.EventHandler(this.miFileSaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(173, 6);
            // 
            // miFilePageSetup
            // 
            this.miFilePageSetup.Enabled = false;
            this.miFilePageSetup.Name = "miFilePageSetup";
            this.miFilePageSetup.Size = new System.Drawing.Size(176, 24);
            this.miFilePageSetup.Text = "Page Setup...";
            this.miFilePageSetup.Click += new System.EventHandler(this.miFilePageSetup_Click);
            // 
            // miFilePrint
            // 
            this.miFilePrint.Enabled = false;
            this.miFilePrint.Name = "miFilePrint";
            this.miFilePrint.ShortcutKeyDisplayString = "Ctrl+P";
            this.miFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.miFilePrint.Size = new System.Drawing.Size(176, 24);
            this.miFilePrint.Text = "Print";
            this.miFilePrint.Click += new System.EventHandler(this.miFilePrint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(173, 6);
            // 
            // miFileExit
            // 
            this.miFileExit.Name = "miFileExit";
            this.miFileExit.Size = new System.Drawing.Size(176, 24);
            this.miFileExit.Text = "Exit";
            this.miFileExit.Click += new System.EventHandler(this.miFileExit_Click);
            // 
            // miEdit
            // 
            this.miEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miEditUndo,
            this.toolStripSeparator3,
            this.miEditCut,
            this.miEditCopy,
            this.miEditPaste,
            this.miEditDelete,
            this.toolStripSeparator4,
            this.miEditFind,
            this.miEditFindNext,
            this.miEditReplace,
            this.miEditGoTo,
            this.toolStripSeparator5,
            this.miEditSelectAll,
            this.miEditDateTime});
            this.miEdit.Name = "miEdit";
            this.miEdit.Size = new System.Drawing.Size(47, 24);
            this.miEdit.Text = "&Edit";
            // 
            // miEditUndo
            // 
            this.miEditUndo.Enabled = false;
            this.miEditUndo.Name = "miEditUndo";
            this.miEditUndo.ShortcutKeyDisplayString = "Ctrl+Z";
            this.miEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.miEditUndo.Size = new System.Drawing.Size(190, 24);
            this.miEditUndo.Text = "Undo";
            this.miEditUndo.Click += new System.EventHandler(this.miEditUndo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(187, 6);
            // 
            // miEditCut
            // 
            this.miEditCut.Enabled = false;
            this.miEditCut.Name = "miEditCut";
            this.miEditCut.ShortcutKeyDisplayString = "Ctrl+X";
            this.miEditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.miEditCut.Size = new System.Drawing.Size(190, 24);
            this.miEditCut.Text = "Cut";
            this.miEditCut.Click += new System.EventHandler(this.miEditCut_Click);
            // 
            // miEditCopy
            // 
            this.miEditCopy.Enabled = false;
            this.miEditCopy.Name = "miEditCopy";
            this.miEditCopy.ShortcutKeyDisplayString = "Ctrl+C";
            this.miEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.miEditCopy.Size = new System.Drawing.Size(190, 24);
            this.miEditCopy.Text = "Copy";
            this.miEditCopy.Click += new System.EventHandler(this.miEditCopy_Click);
            // 
            // miEditPaste
            // 
            this.miEditPaste.Name = "miEditPaste";
            this.miEditPaste.ShortcutKeyDisplayString = "Ctrl+V";
            this.miEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.miEditPaste.Size = new System.Drawing.Size(190, 24);
            this.miEditPaste.Text = "Paste";
            this.miEditPaste.Click += new System.EventHandler(this.miEditPaste_Click);
            // 
            // miEditDelete
            // 
            this.miEditDelete.Enabled = false;
            this.miEditDelete.Name = "miEditDelete";
            this.miEditDelete.ShortcutKeyDisplayString = "Del";
            this.miEditDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.miEditDelete.Size = new System.Drawing.Size(190, 24);
            this.miEditDelete.Text = "Delete";
            this.miEditDelete.Click += new System.EventHandler(this.miEditDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(187, 6);
            // 
            // miEditFind
            // 
            this.miEditFind.Enabled = false;
            this.miEditFind.Name = "miEditFind";
            this.miEditFind.ShortcutKeyDisplayString = "Ctrl+F";
            this.miEditFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.miEditFind.Size = new System.Drawing.Size(190, 24);
            this.miEditFind.Text = "Find";
            this.miEditFind.Click += new System.EventHandler(this.miEditFind_Click);
            // 
            // miEditFindNext
            // 
            this.miEditFindNext.Enabled = false;
            this.miEditFindNext.Name = "miEditFindNext";
            this.miEditFindNext.ShortcutKeyDisplayString = "F3";
            this.miEditFindNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.miEditFindNext.Size = new System.Drawing.Size(190, 24);
            this.miEditFindNext.Text = "Find Next";
            this.miEditFindNext.Click += new System.EventHandler(this.miEditFindNext_Click);
            // 
            // miEditReplace
            // 
            this.miEditReplace.Enabled = false;
            this.miEditReplace.Name = "miEditReplace";
            this.miEditReplace.ShortcutKeyDisplayString = "Ctrl+H";
            this.miEditReplace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.miEditReplace.Size = new System.Drawing.Size(190, 24);
            this.miEditReplace.Text = "Replace";
            this.miEditReplace.Click += new System.EventHandler(this.miEditReplace_Click);
            // 
            // miEditGoTo
            // 
            this.miEditGoTo.Enabled = false;
            this.miEditGoTo.Name = "miEditGoTo";
            this.miEditGoTo.ShortcutKeyDisplayString = "Ctrl+G";
            this.miEditGoTo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.miEditGoTo.Size = new System.Drawing.Size(190, 24);
            this.miEditGoTo.Text = "Go to";
            this.miEditGoTo.Click += new System.EventHandler(this.miEditGoTo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(187, 6);
            // 
            // miEditSelectAll
            // 
            this.miEditSelectAll.Name = "miEditSelectAll";
            this.miEditSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
            this.miEditSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.miEditSelectAll.Size = new System.Drawing.Size(190, 24);
            this.miEditSelectAll.Text = "Select all";
            this.miEditSelectAll.Click += new System.EventHandler(this.miEditSelectAll_Click);
            // 
            // miEditDateTime
            // 
            this.miEditDateTime.Name = "miEditDateTime";
            this.miEditDateTime.ShortcutKeyDisplayString = "F5";
            this.miEditDateTime.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.miEditDateTime.Size = new System.Drawing.Size(190, 24);
            this.miEditDateTime.Text = "Date/Time";
            this.miEditDateTime.Click += new System.EventHandler(this.miEditDateTime_Click);
            // 
            // miFormat
            // 
            this.miFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFormatWordWrap,
            this.miFormatFont});
            this.miFormat.Name = "miFormat";
            this.miFormat.Size = new System.Drawing.Size(68, 24);
            this.miFormat.Text = "F&ormat";
            // 
            // miFormatWordWrap
            // 
            this.miFormatWordWrap.Checked = true;
            this.miFormatWordWrap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miFormatWordWrap.Name = "miFormatWordWrap";
            this.miFormatWordWrap.Size = new System.Drawing.Size(162, 24);
            this.miFormatWordWrap.Text = "Word Wrap";
            this.miFormatWordWrap.Click += new System.EventHandler(this.miFormatWordWrap_Click);
            // 
            // miFormatFont
            // 
            this.miFormatFont.Name = "miFormatFont";
            this.miFormatFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.miFormatFont.Size = new System.Drawing.Size(162, 24);
            this.miFormatFont.Text = "Font";
            this.miFormatFont.Click += new System.EventHandler(this.miFormatFont_Click);
            // 
            // miView
            // 
            this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miViewStatusBar});
            this.miView.Name = "miView";
            this.miView.Size = new System.Drawing.Size(53, 24);
            this.miView.Text = "&View";
            // 
            // miViewStatusBar
            // 
            this.miViewStatusBar.Checked = true;
            this.miViewStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miViewStatusBar.Name = "miViewStatusBar";
            this.miViewStatusBar.Size = new System.Drawing.Size(144, 24);
            this.miViewStatusBar.Text = "Status Bar";
            this.miViewStatusBar.Click += new System.EventHandler(this.miViewStatusBar_Click);
            // 
            // miText
            // 
            this.miText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTextEncrypt,
            this.miTextSign,
            this.toolStripSeparator6,
            this.miTextDecrypt,
            this.miTextVerify});
            this.miText.Name = "miText";
            this.miText.Size = new System.Drawing.Size(49, 24);
            this.miText.Text = "T&ext";
            // 
            // miTextEncrypt
            // 
            this.miTextEncrypt.Enabled = false;
            this.miTextEncrypt.Name = "miTextEncrypt";
            this.miTextEncrypt.ShortcutKeyDisplayString = "Ctrl+E";
            this.miTextEncrypt.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.miTextEncrypt.Size = new System.Drawing.Size(183, 24);
            this.miTextEncrypt.Text = "Encrypt";
            this.miTextEncrypt.Click += new System.EventHandler(this.miTextEncrypt_Click);
            // 
            // miTextSign
            // 
            this.miTextSign.Enabled = false;
            this.miTextSign.Name = "miTextSign";
            this.miTextSign.ShortcutKeyDisplayString = "Ctrl+W";
            this.miTextSign.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.miTextSign.Size = new System.Drawing.Size(183, 24);
            this.miTextSign.Text = "Sign";
            this.miTextSign.Click += new System.EventHandler(this.miTextSign_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(180, 6);
            // 
            // miTextDecrypt
            // 
            this.miTextDecrypt.Enabled = false;
            this.miTextDecrypt.Name = "miTextDecrypt";
            this.miTextDecrypt.ShortcutKeyDisplayString = "Ctrl+D";
            this.miTextDecrypt.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.miTextDecrypt.Size = new System.Drawing.Size(183, 24);
            this.miTextDecrypt.Text = "Decrypt";
            this.miTextDecrypt.Click += new System.EventHandler(this.miTextDecrypt_Click);
            // 
            // miTextVerify
            // 
            this.miTextVerify.Enabled = false;
            this.miTextVerify.Name = "miTextVerify";
            this.miTextVerify.ShortcutKeyDisplayString = "Ctrl+R";
            this.miTextVerify.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.miTextVerify.Size = new System.Drawing.Size(183, 24);
            this.miTextVerify.Text = "Verify";
            this.miTextVerify.Click += new System.EventHandler(this.miTextVerify_Click);
            // 
            // miCertificates
            // 
            this.miCertificates.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCertificatesMy,
            this.miCertificatesFriends});
            this.miCertificates.Name = "miCertificates";
            this.miCertificates.Size = new System.Drawing.Size(95, 24);
            this.miCertificates.Text = "&Certificates";
            // 
            // miCertificatesMy
            // 
            this.miCertificatesMy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCertificatesMyAdd,
            this.miCertificatesMyRemove,
            this.miCertificatesMyView,
            this.miCertificatesMyExport,
            this.miCertificatesMySend});
            this.miCertificatesMy.Name = "miCertificatesMy";
            this.miCertificatesMy.Size = new System.Drawing.Size(125, 24);
            this.miCertificatesMy.Text = "&My";
            // 
            // miCertificatesMyAdd
            // 
            this.miCertificatesMyAdd.Name = "miCertificatesMyAdd";
            this.miCertificatesMyAdd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.miCertificatesMyAdd.Size = new System.Drawing.Size(199, 24);
            this.miCertificatesMyAdd.Text = "&Add";
            this.miCertificatesMyAdd.Click += new System.EventHandler(this.miCertificatesMyAdd_Click);
            // 
            // miCertificatesMyRemove
            // 
            this.miCertificatesMyRemove.Name = "miCertificatesMyRemove";
            this.miCertificatesMyRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.miCertificatesMyRemove.Size = new System.Drawing.Size(199, 24);
            this.miCertificatesMyRemove.Text = "&Remove";
            this.miCertificatesMyRemove.Click += new System.EventHandler(this.miCertificatesMyRemove_Click);
            // 
            // miCertificatesMyView
            // 
            this.miCertificatesMyView.Name = "miCertificatesMyView";
            this.miCertificatesMyView.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.miCertificatesMyView.Size = new System.Drawing.Size(199, 24);
            this.miCertificatesMyView.Text = "&View";
            this.miCertificatesMyView.Click += new System.EventHandler(this.miCertificatesMyView_Click);
            // 
            // miCertificatesMyExport
            // 
            this.miCertificatesMyExport.Name = "miCertificatesMyExport";
            this.miCertificatesMyExport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.miCertificatesMyExport.Size = new System.Drawing.Size(199, 24);
            this.miCertificatesMyExport.Text = "&Export";
            this.miCertificatesMyExport.Click += new System.EventHandler(this.miCertificatesMyExport_Click);
            // 
            // miCertificatesMySend
            // 
            this.miCertificatesMySend.Name = "miCertificatesMySend";
            this.miCertificatesMySend.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.miCertificatesMySend.Size = new System.Drawing.Size(199, 24);
            this.miCertificatesMySend.Text = "&Send via Email";
            this.miCertificatesMySend.Click += new System.EventHandler(this.miCertificatesMySend_Click);
            // 
            // miCertificatesFriends
            // 
            this.miCertificatesFriends.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCertificatesFriendsAdd,
            this.miCertificatesFriendsRemove,
            this.miCertificatesFriendsClear,
            this.miCertificatesFriendsView,
            this.miCertificatesFriendsImport});
            this.miCertificatesFriends.Name = "miCertificatesFriends";
            this.miCertificatesFriends.Size = new System.Drawing.Size(125, 24);
            this.miCertificatesFriends.Text = "&Friends";
            // 
            // miCertificatesFriendsAdd
            // 
            this.miCertificatesFriendsAdd.Name = "miCertificatesFriendsAdd";
            this.miCertificatesFriendsAdd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J)));
            this.miCertificatesFriendsAdd.Size = new System.Drawing.Size(183, 24);
            this.miCertificatesFriendsAdd.Text = "&Add";
            this.miCertificatesFriendsAdd.Click += new System.EventHandler(this.miCertificatesFriendsAdd_Click);
            // 
            // miCertificatesFriendsClear
            // 
            this.miCertificatesFriendsClear.Name = "miCertificatesFriendsClear";
            this.miCertificatesFriendsClear.Size = new System.Drawing.Size(183, 24);
            this.miCertificatesFriendsClear.Text = "&Clear";
            this.miCertificatesFriendsClear.Click += new System.EventHandler(this.miCertificatesFriendsClear_Click);
            // 
            // miCertificatesFriendsView
            // 
            this.miCertificatesFriendsView.Name = "miCertificatesFriendsView";
            this.miCertificatesFriendsView.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.miCertificatesFriendsView.Size = new System.Drawing.Size(183, 24);
            this.miCertificatesFriendsView.Text = "&View";
            this.miCertificatesFriendsView.Click += new System.EventHandler(this.miCertificatesFriendsView_Click);
            // 
            // miCertificatesFriendsImport
            // 
            this.miCertificatesFriendsImport.Name = "miCertificatesFriendsImport";
            this.miCertificatesFriendsImport.Size = new System.Drawing.Size(183, 24);
            this.miCertificatesFriendsImport.Text = "&Import";
            this.miCertificatesFriendsImport.Click += new System.EventHandler(this.miCertificatesFriendsImport_Click);
            // 
            // miKeys
            // 
            this.miKeys.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miKeysFrom,
            this.miKeysExport,
            this.miKeysImport});
            this.miKeys.Name = "miKeys";
            this.miKeys.Size = new System.Drawing.Size(51, 24);
            this.miKeys.Text = "&Keys";
            // 
            // miKeysFrom
            // 
            this.miKeysFrom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miKeysFromPassword,
            this.miKeysFromCertificates});
            this.miKeysFrom.Name = "miKeysFrom";
            this.miKeysFrom.Size = new System.Drawing.Size(172, 24);
            this.miKeysFrom.Text = "Create &From";
            // 
            // miKeysFromPassword
            // 
            this.miKeysFromPassword.Checked = true;
            this.miKeysFromPassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miKeysFromPassword.Name = "miKeysFromPassword";
            this.miKeysFromPassword.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.Space)));
            this.miKeysFromPassword.Size = new System.Drawing.Size(202, 24);
            this.miKeysFromPassword.Text = "&Password";
            this.miKeysFromPassword.Click += new System.EventHandler(this.miKeysFromPassword_Click);
            // 
            // miKeysFromCertificates
            // 
            this.miKeysFromCertificates.Name = "miKeysFromCertificates";
            this.miKeysFromCertificates.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.LButton)
                        | System.Windows.Forms.Keys.Space)));
            this.miKeysFromCertificates.Size = new System.Drawing.Size(202, 24);
            this.miKeysFromCertificates.Text = "&Certificates";
            this.miKeysFromCertificates.Click += new System.EventHandler(this.miKeysFromCertificates_Click);
            // 
            // miKeysExport
            // 
            this.miKeysExport.Name = "miKeysExport";
            this.miKeysExport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.miKeysExport.Size = new System.Drawing.Size(172, 24);
            this.miKeysExport.Text = "&Export";
            this.miKeysExport.Click += new System.EventHandler(this.miKeysExport_Click);
            // 
            // miKeysImport
            // 
            this.miKeysImport.Name = "miKeysImport";
            this.miKeysImport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.miKeysImport.Size = new System.Drawing.Size(172, 24);
            this.miKeysImport.Text = "&Import";
            this.miKeysImport.Click += new System.EventHandler(this.miKeysImport_Click);
            // 
            // miTools
            // 
            this.miTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miToolsOptions});
            this.miTools.Name = "miTools";
            this.miTools.Size = new System.Drawing.Size(57, 24);
            this.miTools.Text = "&Tools";
            // 
            // miToolsOptions
            // 
            this.miToolsOptions.Name = "miToolsOptions";
            this.miToolsOptions.Size = new System.Drawing.Size(139, 24);
            this.miToolsOptions.Text = "&Options...";
            this.miToolsOptions.Click += new System.EventHandler(this.miToolsOptions_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelpView,
            this.miHelpQuick,
            this.toolStripSeparator7,
            this.miHelpFeedback,
            this.toolStripSeparator8,
            this.miHelpAbout});
            this.miHelp.Name = "miHelp";
            this.miHelp.Size = new System.Drawing.Size(53, 24);
            this.miHelp.Text = "&Help";
            // 
            // miHelpView
            // 
            this.miHelpView.Name = "miHelpView";
            this.miHelpView.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.miHelpView.Size = new System.Drawing.Size(211, 24);
            this.miHelpView.Text = "View Help";
            this.miHelpView.Click += new System.EventHandler(this.miHelpView_Click);
            // 
            // miHelpQuick
            // 
            this.miHelpQuick.Name = "miHelpQuick";
            this.miHelpQuick.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.miHelpQuick.Size = new System.Drawing.Size(211, 24);
            this.miHelpQuick.Text = "View Quick Help";
            this.miHelpQuick.Click += new System.EventHandler(this.miHelpQuick_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(208, 6);
            // 
            // miHelpFeedback
            // 
            this.miHelpFeedback.Name = "miHelpFeedback";
            this.miHelpFeedback.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.miHelpFeedback.Size = new System.Drawing.Size(211, 24);
            this.miHelpFeedback.Text = "Feedback ";
            this.miHelpFeedback.Click += new System.EventHandler(this.miHelpFeedback_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(208, 6);
            // 
            // miHelpAbout
            // 
            this.miHelpAbout.Name = "miHelpAbout";
            this.miHelpAbout.Size = new System.Drawing.Size(211, 24);
            this.miHelpAbout.Text = "About pkiNote";
            this.miHelpAbout.Click += new System.EventHandler(this.miHelpAbout_Click);
            // 
            // printPreviewDialog
            // 
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // llFeedback
            // 
            this.llFeedback.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llFeedback.AutoSize = true;
            this.llFeedback.Location = new System.Drawing.Point(608, 557);
            this.llFeedback.Name = "llFeedback";
            this.llFeedback.Size = new System.Drawing.Size(70, 17);
            this.llFeedback.TabIndex = 10;
            this.llFeedback.TabStop = true;
            this.llFeedback.Text = "Feedback";
            this.llFeedback.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llFeedback_LinkClicked);
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 580);
            this.Controls.Add(this.llFeedback);
            this.Controls.Add(this.llgetCertificate);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ssStatus);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "mainForm";
            this.Text = " pkiNote ";
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region IMAGELOADTYPE enum

        private enum IMAGELOADTYPE
        {
            FILE,
            INTERNET
        }

        #endregion

        #region DRAGGEDTYPE enum

        private enum DRAGGEDTYPE
        {
            SOURCE,
            SOURCELIST,
            PROTECTEDLIST
        }

        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Builds the controls, then connects this form to the library's static messages, the
        /// closing prompt and the drag handlers of the two drop-target buttons.
        /// </summary>
        public mainForm()
        {
            // This must run first, because the handlers below refer to controls it creates.
            InitializeComponent();

            // These are static events, so each handler keeps this form referenced for as long as
            // the event holds it.
            TcryptMessages.CertificateListMessage += CertificateListMessage;
            CertificateListMessages.CertificateListStateMessage +=
                CertificateListStateMessage;
            TcryptMessages.ChangeSourceMessage +=
                ChangeSourceKeyMessage;
            TcryptMessages.ChangeEncryptionPasswordMessage +=
                ChangeEncryptionPasswordMessage;
            TcryptMessages.ChangeDecryptionPasswordMessage +=
                ChangeDecryptionPasswordMessage;
            TcryptMessages.ChangeEncryptionKeyMessage +=
                ChangeEncryptionKeyMessage;
            TcryptMessages.CertificateExportMessage +=
                CertificateExportMessage;
            SessionKeysMessages.SessionKeysStateMessage +=
                SessionKeysStateMessage;
            TextMessages.TextProtectionStateMessage +=
                TextProtectionStateMessage;
            // Closing is hooked here to ask for confirmation and to persist settings, which also
            // covers Application.Exit from the Exit item.
            FormClosing += mainForm_FormClosing;

            // The drag handlers are wired here rather than in InitializeComponent, and they depend
            // on AllowDrop being set on both buttons.
            btTrashText.DragEnter += btTrashText_DragEnter;
            btTrashText.DragDrop += btTrashText_DragDrop;

            btSend.DragEnter += btSend_DragEnter;
            btSend.DragDrop += btSend_DragDrop;
        }

        #endregion

        #region form events

        private void mainForm_Load(object sender, EventArgs e)
        {
            // This reads the key type before ParametersLoad restores it, so it sees the designer
            // value; the stored type is applied afterwards.
            certificatesListControl.ViewFriends =
                keyExchangeControl.KeyType == Mode.KEYTYPE.CERTIFICATE;
            // The list's own menu is hidden because the form's Certificates menu covers the same
            // actions.
            certificatesListControl.ViewMenu = false;
            certificatesListControl.LicenseType = LicenseInfos.LICENSETYPE.PRO;

            keyExchangeControl.LicenseType = LicenseInfos.LICENSETYPE.PRO;
            keyExchangeControl.ViewMenu = false;

            // ParametersLoad has to run before SetOuputTextParams, because the latter reads the
            // output settings that _st.Reload brings in.
            ParametersLoad();
            SetOuputTextParams();

            // The trailing backslash lets file names be appended directly.
            _currentDirectory =
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            // The help files are looked for in the parent of the executable's folder. The path is
            // joined by plain concatenation, with no separator added.
            _docPath = Directory.GetParent(Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location)).FullName;
            // Each help item is enabled only when its guide file exists, so the handlers never
            // open a missing path.
            miHelpView.Enabled = File.Exists(_docPath + Properties.Resources.USER_GUIDE);
            miHelpQuick.Enabled = File.Exists(_docPath + Properties.Resources.USER_QUICKGUIDE);

            // This runs with state 0, so the certificates restored by ParametersLoad become the
            // initial encryption and signing certificates.
            CertificateListMessage(0);
            // The version is built from Major.Minor.Build only. A version of 2.1.5 turns the title
            // into " pkiNote  v.2.1.5".
            _version = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() +
                        "." +
                        Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() +
                        "." +
                        Assembly.GetExecutingAssembly().GetName().Version.Build.ToString();
            // Appends the version to the designer title before the base title is captured.
            Text += " v." + _version;
            // The title is captured after the version is appended. File names are added to it as "
            // - name", and it is restored unchanged when loading or saving fails.
            _baseTitle = Text;
            // Prepares the editor only after settings, output parameters and certificates are in
            // place.
            textProtectionMonoControl.InitControl(false);
        }

        /// <summary>
        /// Two prompts run in turn: quit confirmation, then an offer to save unsaved text. Either
        /// can cancel the close.
        /// </summary>
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // No keeps the program open.
            if (MessageBox.Show(Properties.Resources.MSG_APP_QUIT, Properties.Resources.MSG_APP_QUIT_TITLE,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // Answering No here discards the unsaved text and the close goes ahead.
            if (_changedContent &&
                MessageBox.Show(Properties.Resources.MSG_APP_SAVE, Properties.Resources.MSG_APP_SAVE_TITLE,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // With no file name yet, the Save dialog is shown. Otherwise the current file
                // is overwritten. A cancelled or failed save keeps the window and the text.
                if (!SaveContentToFile(_fileName))
                {
                    // Cancelling the close leaves ParametersSave unrun, so settings are written
                    // only when the window really closes.
                    e.Cancel = true;
                    return;
                }
            }

            // Settings and the certificate selections are saved on every close, whatever the
            // reason for closing.
            ParametersSave();
        }

        #endregion

        #region file menu events

        /// <summary>
        /// Offers Save As first, then resets the file name and title and empties the editor.
        /// </summary>
        private void miFileNew_Click(object sender, EventArgs e)
        {
            // The result is ignored, so the text is cleared whether the user saved or cancelled,
            // and any name chosen is dropped on the next line.
            SaveContentToFile(null);
            // Without a file name, Save stays disabled until Save As is used again.
            _fileName = null;
            Text = _baseTitle;
            // Clearing the view shows the plain text when another view was on show, so it runs
            // until the editor is empty.
            while (!string.IsNullOrEmpty(textProtectionMonoControl.Content))
                textProtectionMonoControl.ClearTextBox(false);
            // Reset after clearing so the emptied editor does not count as unsaved work.
            _changedContent = false;
        }

        /// <summary>
        /// Replaces the editor text with a file's content and marks it as not changed.
        /// </summary>
        private void miFileOpen_Click(object sender, EventArgs e)
        {
            // LoadContentFromFile returns null on cancel or on error; the text and its flags then
            // stay as they were.
            string content = LoadContentFromFile();
            if (content == null)
                return;
            // LoadContentFromFile has already set _fileName and the title for this file.
            textProtectionMonoControl.Content = content;
            _changedContent = false;
            // Kept true so the next text state message after this assignment is absorbed rather
            // than marking the text as changed.
            _loadedContent = true;
        }

        /// <summary>
        /// Writes to the current file; the item is enabled only with a file name and unsaved
        /// changes, and a null name would fall back to the dialog.
        /// </summary>
        private void miFileSave_Click(object sender, EventArgs e)
        {
            if (SaveContentToFile(_fileName))
                _changedContent = false;
        }

        /// <summary>
        /// Passing null always opens the Save dialog, even when a file name is already known.
        /// </summary>
        private void miFileSaveAs_Click(object sender, EventArgs e)
        {
            if (SaveContentToFile(null))
                _changedContent = false;
        }

        /// <summary>
        /// Shows a print preview of the current text; a new PrintDocument is built on each click
        /// with the shared page handler.
        /// </summary>
        private void miFilePageSetup_Click(object sender, EventArgs e)
        {
            var pd = new PrintDocument();
            pd.PrintPage += PrintDocument_PrintPage;
            printPreviewDialog.Document = pd;
            // Resetting the print buffer makes the preview start from the current content.
            _printText = null;

            // The preview calls PrintDocument_PrintPage for every page to render it.
            printPreviewDialog.ShowDialog();
        }

        /// <summary>
        /// Prints the current text after the print dialog; the page handler splits it across pages.
        /// </summary>
        private void miFilePrint_Click(object sender, EventArgs e)
        {
            var pd = new PrintDocument();
            pd.PrintPage += PrintDocument_PrintPage;
            printDialog.Document = pd;
            _printText = null;
            // Print runs only on OK; cancelling leaves _printText null, ready for the next job.
            if (printDialog.ShowDialog() == DialogResult.OK) pd.Print();
        }

        private void miFileExit_Click(object sender, EventArgs e)
        {
            // This raises FormClosing, so the quit and save prompts still apply and can cancel the
            // exit.
            Application.Exit();
        }

        #endregion

        #region edit menu events

        /// <summary>
        /// The edit actions below act on the editor control; their enabled state is set by
        /// TextProtectionStateMessage.
        /// </summary>
        private void miEditUndo_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Undo();
        }

        private void miEditCut_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Cut();
        }

        private void miEditCopy_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Copy();
        }

        private void miEditPaste_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Paste();
        }

        private void miEditDelete_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Delete();
        }

        private void miEditFind_Click(object sender, EventArgs e)
        {
            // Only one instance is allowed. The reference is cleared in FormClosed, so the next
            // click creates a new form.
            if (_findForm == null)
            {
                _findForm = new findForm();
                _findForm.FormClosed += _findForm_FormClosed;
                _findForm.Show();
            }
        }

        /// <summary>
        /// The first press opens the find form; later presses repeat its search through the text
        /// message.
        /// </summary>
        private void miEditFindNext_Click(object sender, EventArgs e)
        {
            if (_findForm == null)
            {
                _findForm = new findForm();
                _findForm.FormClosed += _findForm_FormClosed;
                _findForm.Show();
            }
            else
            {
                // Once the find form is open, F3 resends its current search text and case option
                // instead of opening a second form.
                TextMessages.SendTextFindMessage(_findForm.findString, _findForm.matchCase);
            }
        }

        /// <summary>
        /// Same single-instance pattern as Find: a second click while the form is open does
        /// nothing.
        /// </summary>
        private void miEditReplace_Click(object sender, EventArgs e)
        {
            if (_replaceForm == null)
            {
                _replaceForm = new replaceForm();
                _replaceForm.FormClosed += _replaceForm_FormClosed;
                _replaceForm.Show();
            }
        }

        /// <summary>
        /// Only one go-to form at a time; its FormClosed handler clears the reference.
        /// </summary>
        private void miEditGoTo_Click(object sender, EventArgs e)
        {
            if (_gotoForm == null)
            {
                _gotoForm = new gotoForm();
                _gotoForm.FormClosed += _gotoForm_FormClosed;
                _gotoForm.Show();
            }
        }

        private void miEditSelectAll_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.SelectAll();
        }

        /// <summary>
        /// The editor control inserts the date and time.
        /// </summary>
        private void miEditDateTime_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.DateTime();
        }

        #endregion

        #region format menu events

        /// <summary>
        /// The check mark is flipped first, then the new state is passed to the editor, so menu and
        /// editor agree.
        /// </summary>
        private void miFormatWordWrap_Click(object sender, EventArgs e)
        {
            miFormatWordWrap.Checked = !miFormatWordWrap.Checked;
            textProtectionMonoControl.WordWrap(miFormatWordWrap.Checked);
        }

        /// <summary>
        /// The editor control handles the font choice itself.
        /// </summary>
        private void miFormatFont_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.ChangeFont();
        }

        #endregion

        #region view menu events

        private void miViewStatusBar_Click(object sender, EventArgs e)
        {
            miViewStatusBar.Checked = !miViewStatusBar.Checked;
            // The status strip is shown only while the item is checked.
            ssStatus.Visible = miViewStatusBar.Checked;
        }

        #endregion

        #region text menu events

        /// <summary>
        /// The text actions below are enabled from the text state message and are also reached
        /// through the buttons.
        /// </summary>
        private void miTextEncrypt_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Encrypt();
        }

        private void miTextSign_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Sign();
        }

        private void miTextDecrypt_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.Decrypt();
        }

        private void miTextVerify_Click(object sender, EventArgs e)
        {
            textProtectionMonoControl.VerifySignature();
        }

        #endregion

        #region certificates menu events

        /// <summary>
        /// The certificate items below forward to the list control; CertificateListStateMessage
        /// decides which ones are enabled.
        /// </summary>
        private void miCertificatesMyAdd_Click(object sender, EventArgs e)
        {
            certificatesListControl.AddPersonalCertificate();
        }

        private void miCertificatesMyRemove_Click(object sender, EventArgs e)
        {
            certificatesListControl.RemovePersonalCertificate();
        }

        private void miCertificatesMyView_Click(object sender, EventArgs e)
        {
            certificatesListControl.ViewPersonalCertificate();
        }

        private void miCertificatesMyExport_Click(object sender, EventArgs e)
        {
            certificatesListControl.ExportPersonalCertificate();
        }

        private void miCertificatesMySend_Click(object sender, EventArgs e)
        {
            certificatesListControl.EmailPersonalCertificate();
        }

        private void miCertificatesFriendsAdd_Click(object sender, EventArgs e)
        {
            certificatesListControl.AddFriendCertificate();
        }

        private void miCertificatesFriendsRemove_Click(object sender, EventArgs e)
        {
            certificatesListControl.RemoveFriendCertificate();
        }

        private void miCertificatesFriendsClear_Click(object sender, EventArgs e)
        {
            certificatesListControl.ClearFriendCertificate();
        }

        private void miCertificatesFriendsView_Click(object sender, EventArgs e)
        {
            certificatesListControl.ViewFriendCertificate();
        }

        private void miCertificatesFriendsImport_Click(object sender, EventArgs e)
        {
            certificatesListControl.ImportFriendCertificate();
        }

        #endregion

        #region keys menu events

        private void miKeysFromPassword_Click(object sender, EventArgs e)
        {
            // These two items behave like radio buttons: exactly one is checked, and it mirrors
            // the key type given to keyExchangeControl.
            miKeysFromPassword.Checked = true;
            miKeysFromCertificates.Checked = false;
            // Setting the key type on keyExchangeControl switches the key source to a password.
            keyExchangeControl.KeyType = Mode.KEYTYPE.PASSWORD;
        }

        private void miKeysFromCertificates_Click(object sender, EventArgs e)
        {
            miKeysFromPassword.Checked = false;
            miKeysFromCertificates.Checked = true;
            // Certificate-based keys use the friends' certificates as recipients.
            keyExchangeControl.KeyType = Mode.KEYTYPE.CERTIFICATE;
        }

        /// <summary>
        /// Enabled only while the last session-key state allows export.
        /// </summary>
        private void miKeysExport_Click(object sender, EventArgs e)
        {
            keyExchangeControl.Export();
        }

        /// <summary>
        /// Enabled only while the last session-key state allows import.
        /// </summary>
        private void miKeysImport_Click(object sender, EventArgs e)
        {
            keyExchangeControl.Import();
        }

        #endregion

        #region tools menu events

        /// <summary>
        /// Applies the options dialog to the settings and the controls; Cancel leaves everything as
        /// it was.
        /// </summary>
        private void miToolsOptions_Click(object sender, EventArgs e)
        {
            if (_optionsForm.ShowDialog() == DialogResult.OK)
            {
                // Changes are passed to the controls at once and written to disk by
                // ParametersSave on closing.
                _st.addMyToFriends = _optionsForm.chkAddMyToFriends.Checked;
                _st.lineBreak = _optionsForm.chkLineBreak.Checked;
                // The NumericUpDown value is a decimal and is cast to the int stored in the
                // settings.
                _st.lineSize = (int)_optionsForm.numLineSize.Value;
                _st.outputType = _optionsForm.cbOutputType.SelectedIndex;
                // The controls get the new output type and line length right away.
                SetOuputTextParams();
                // State 0 reapplies the add-my-certificate option and refreshes recipients, so a
                // newly enabled option takes effect without a restart.
                CertificateListMessage(0);
            }
        }

        #endregion

        #region help menu events

        /// <summary>
        /// Enabled in mainForm_Load only when the guide file exists under _docPath.
        /// </summary>
        private void miHelpView_Click(object sender, EventArgs e)
        {
            ViewGuide.ViewUserGuide(_docPath + Properties.Resources.USER_GUIDE);
        }

        private void miHelpQuick_Click(object sender, EventArgs e)
        {
            ViewGuide.ViewUserGuide(_docPath + Properties.Resources.USER_QUICKGUIDE);
        }

        /// <summary>
        /// Opens a mail message to the feedback address through SendFeedbackText.
        /// </summary>
        private void miHelpFeedback_Click(object sender, EventArgs e)
        {
            SendFeedbackText();
        }

        private void miHelpAbout_Click(object sender, EventArgs e)
        {
            // Shown modally, so the main window waits until it closes.
            var ab = new AboutBox();
            ab.ShowDialog();
        }

        #endregion

        #region crypto events

        /// <summary>
        /// The buttons go through the menu items, so each action has one code path, and
        /// PerformClick does nothing while the item is disabled.
        /// </summary>
        private void btEncryptText_Click(object sender, EventArgs e)
        {
            // Each button forwards to its menu item, which holds the action.
            miTextEncrypt.PerformClick();
        }

        private void btDecryptText_Click(object sender, EventArgs e)
        {
            miTextDecrypt.PerformClick();
        }

        private void btSignText_Click(object sender, EventArgs e)
        {
            miTextSign.PerformClick();
        }

        private void btVerifyText_Click(object sender, EventArgs e)
        {
            miTextVerify.PerformClick();
        }

        #endregion

        #region drag and drop events

        private void btTrashText_DragEnter(object sender, DragEventArgs e)
        {
            // Only string data is accepted. Any other drag shows the no-drop cursor, and DragDrop
            // is not raised.
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Raised only when DragEnter accepted string data.
        /// </summary>
        private void btTrashText_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped data itself is not read. The drop only triggers Trash on the editor.
            textProtectionMonoControl.Trash();
        }

        /// <summary>
        /// Same string-only rule as the trash button.
        /// </summary>
        private void btSend_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Builds the recipient list from the friends' certificates and asks the editor to send the
        /// text.
        /// </summary>
        private void btSend_DragDrop(object sender, DragEventArgs e)
        {
            var emails = "";
            // Each friend's email is followed by ';'. Two friends give "e1;e2;", and no friends
            // give an empty string.
            foreach (X509Certificate2 c in certificatesListControl.FriendsCertificates)
                emails += CertificateHelper.GetCertificateEmail(c) + ";";
            // Recipients are replaced, not added to, on each drop.
            textProtectionMonoControl.RecipientsEmails = emails;
            // The editor control performs the send with the recipients just set.
            textProtectionMonoControl.Send();
        }

        #endregion

        #region link events

        private void llgetCertificate_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            // The resource string is passed to Process.Start, which opens it with the program
            // registered for it.
            Process.Start(Properties.Resources.LINK_GETCERTIFICATE);
        }

        private void llFeedback_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            // Goes through the menu item so the link and the item share one code path.
            miHelpFeedback.PerformClick();
        }

        #endregion

        #region TCrypt events

        /// <summary>
        /// Called by the library's certificate list message and directly with state 0 from Load and
        /// from the options dialog.
        /// </summary>
        private void CertificateListMessage(int state)
        {
            // Crypto actions are disabled first; the next text state message turns on the ones
            // that apply.
            ViewStateAndOperations();

            // When the option is on, the user's own certificate is added to the friends list, so
            // text encrypted for friends can also be opened by the sender.
            if (_st.addMyToFriends)
                certificatesListControl.AddCertificateToFriends(certificatesListControl.MyCertificate);

            // State 0 refreshes the encryption recipients in both controls. Other states leave the
            // recipients as they were. The signing certificate is reassigned on every call.
            if (state == 0)
            {
                textProtectionMonoControl.EncryptCertificates = certificatesListControl.FriendsCertificates;
                keyExchangeControl.EncryptCertificates = certificatesListControl.FriendsCertificates;
            }
            // When there is no personal certificate, null is passed on as the signing certificate.
            textProtectionMonoControl.SignCertificate = certificatesListControl.MyCertificate;
        }

        /// <summary>
        /// Puts the exported certificate text on the clipboard and tells the user it is there.
        /// </summary>
        private void CertificateExportMessage(string exportedCertificate)
        {
            ClipboardCore.CopyTextToClipboad(exportedCertificate);
            UserMessage.InformationMessage(Properties.Resources.MSG_INFO_EXPORTED_CERTIFICATE_TOCLIPBOARD);
        }

        /// <summary>
        /// Enables certificate menu items from the list state.
        /// </summary>
        private void CertificateListStateMessage(CertificateListState state)
        {
            // Stores the latest state received from the list control.
            _listState = state;
            // View, remove and export of one's own certificate need a personal certificate to
            // exist.
            miCertificatesMyView.Enabled =
                miCertificatesMyRemove.Enabled = miCertificatesMyExport.Enabled = state.IsPersonal;
            // Sending one's own certificate needs both a personal certificate and at least one
            // friend. Viewing or removing a friend also needs a selection.
            miCertificatesMySend.Enabled = state.IsPersonal && state.IsFriends;
            miCertificatesFriendsView.Enabled =
                miCertificatesFriendsRemove.Enabled = state.IsFriends && state.IsFriendSelected;
            // The whole Friends submenu follows the friends view, which is shown only in
            // certificate key mode.
            miCertificatesFriends.Enabled = state.IsFriendsView;
            // Clear needs at least one friend, but no selection.
            miCertificatesFriendsClear.Enabled = state.IsFriends;
        }

        private void ChangeSourceKeyMessage(Mode.KEYTYPE keytype)
        {
            // The friends list is visible only for certificate-based keys. The editor gets the
            // same key type so that encryption uses the matching source.
            certificatesListControl.ViewFriends = keytype == Mode.KEYTYPE.CERTIFICATE;
            textProtectionMonoControl.KeyType = keytype;
        }

        /// <summary>
        /// The password chosen in the key-exchange control becomes the editor's encryption
        /// password.
        /// </summary>
        private void ChangeEncryptionPasswordMessage(SecureString password)
        {
            textProtectionMonoControl.EncryptPassword = password;
        }

        /// <summary>
        /// A session key from the key-exchange control is handed to the editor for encryption.
        /// </summary>
        private void ChangeEncryptionKeyMessage(SecureString encryptionKey)
        {
            textProtectionMonoControl.EncryptionKey = encryptionKey;
        }

        /// <summary>
        /// The decryption password goes to the editor separately from the encryption one.
        /// </summary>
        private void ChangeDecryptionPasswordMessage(SecureString password)
        {
            textProtectionMonoControl.DecryptPassword = password;
        }

        /// <summary>
        /// Enables key export and import from the session-key state.
        /// </summary>
        private void SessionKeysStateMessage(SessionKeysState state)
        {
            // Stores the latest state received from the library.
            _sessionState = state;
            miKeysExport.Enabled = state.Export;
            miKeysImport.Enabled = state.Import;
        }

        /// <summary>
        /// Maps the editor's state onto the menus, buttons, unsaved flag and status bar; it runs
        /// after every state message the editor raises.
        /// </summary>
        private void TextProtectionStateMessage(TextState textState)
        {
            // The first state message after a file load is absorbed here, so the load itself is
            // not counted as a user change.
            if (_loadedContent)
                _loadedContent = false;
            else _changedContent = textState.ContentChanged;

            // Stores the latest state received from the editor.
            _textState = textState;

            // Each button and its menu item share one flag, so they are always enabled together.
            btEncryptText.Enabled = miTextEncrypt.Enabled = textState.Encrypt;
            btDecryptText.Enabled = miTextDecrypt.Enabled = textState.Decrypt;
            btSignText.Enabled = miTextSign.Enabled = textState.Sign;
            btVerifyText.Enabled = miTextVerify.Enabled = textState.Verify;

            // Search, copy and cut are enabled only when there is text. Delete also needs a
            // selection.
            miEditCopy.Enabled =
                miEditCut.Enabled =
                    miEditGoTo.Enabled =
                        miEditReplace.Enabled =
                            miEditFind.Enabled = miEditFindNext.Enabled = !string.IsNullOrEmpty(textState.Content);
            // Delete depends only on a selection, not on the content check above.
            miEditDelete.Enabled = textState.ContentSelected;
            miFilePageSetup.Enabled =
                miFilePrint.Enabled = miFileSaveAs.Enabled = !string.IsNullOrEmpty(textState.Content);
            // Save writes the file last opened or saved, once the text has changed.
            miFileSave.Enabled = !string.IsNullOrEmpty(_fileName) && _changedContent;
            // Undo is tied to the unsaved flag, not to an undo history.
            miEditUndo.Enabled = _changedContent;

            // Importing a friend certificate from the text is allowed when the editor reports
            // importable content.
            miCertificatesFriendsImport.Enabled = textState.Import;

            // The line and column are shown only while the status bar item is checked.
            if (miViewStatusBar.Checked)
                tslbStatus.Text = string.Format(" Line: {0}  Column: {1}", textState.Line, textState.Column);
            else tslbStatus.Text = "Ready";

            // The send drop target is enabled only when the editor allows email.
            btSend.Enabled = textState.Email;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Resets the four crypto actions to disabled before certificate changes are applied.
        /// </summary>
        private void ViewStateAndOperations()
        {
            // Invoke runs the block on the UI thread, so this is callable from a message raised on
            // another thread. It needs the window handle to exist; the first call comes from
            // mainForm_Load, when it does.
            Invoke(
                new MethodInvoker(
                    delegate
                        {
                            // All four crypto actions are disabled until the next text state
                            // message enables them again.
                            btEncryptText.Enabled = miTextEncrypt.Enabled = false;
                            btSignText.Enabled = miTextSign.Enabled = false;
                            btDecryptText.Enabled = miTextDecrypt.Enabled = false;
                            btVerifyText.Enabled = miTextVerify.Enabled = false;
                        }));
        }

        /// <summary>
        /// Restores settings, certificates, window placement, key type and option values; it must
        /// run before SetOuputTextParams.
        /// </summary>
        private void ParametersLoad()
        {
            // Reload rereads the persisted values, discarding any unsaved changes in _st.
            _st.Reload();

            if (!string.IsNullOrEmpty(_st.textSignSerial))
            {
                // Looks up the signing certificate in the personal store by its saved serial; the
                // result is used as returned.
                certificatesListControl.MyCertificate = StoreHelper.StoreGetPersonalBySerial(_st.textSignSerial);
            }

            if (!string.IsNullOrEmpty(_st.textEncryptSerials))
            {
                // Serials are stored colon-separated, for example "A1:B2" leads to two
                // address-book lookups. Serials no longer found in the store are skipped without
                // notice.
                var serials = _st.textEncryptSerials.Split(':');
                // Each serial is looked up in the address-book store.
                foreach (var s in serials)
                {
                    X509Certificate2 c = StoreHelper.StoreGetAddressBookBySerial(s);
                    if (c != null)
                    {
                        X509Certificate2Collection certs =
                            certificatesListControl.FriendsCertificates.Find(X509FindType.FindBySerialNumber,
                                c.SerialNumber, false);
                        // The duplicate check by serial number keeps a certificate already in the
                        // list from being added twice.
                        if (certs.Count == 0) certificatesListControl.FriendsCertificates.Add(c);
                    }
                }
            }
            // The list is refreshed once after all additions so it shows the restored friends.
            certificatesListControl.UpdateCertificatesList();

            // Size and location are set before WindowState, so a maximized window still keeps its
            // restored bounds.
            Size = _st.size;
            Location = _st.location;
            WindowState = _st.state;

            // A stored size of zero or less leaves the control's own value untouched. This keeps
            // an unset setting from being pushed into the NumericUpDown.
            if (_st.lineSize > 0)
            {
                _optionsForm.numLineSize.Value = _st.lineSize;
            }

            // Setting the key type restores the key source; the two menu items are checked to
            // match.
            keyExchangeControl.KeyType = _st.keyType == 0 ? Mode.KEYTYPE.PASSWORD : Mode.KEYTYPE.CERTIFICATE;
            miKeysFromPassword.Checked = _st.keyType == 0;
            miKeysFromCertificates.Checked = _st.keyType != 0;


            _optionsForm.chkAddMyToFriends.Checked = _st.addMyToFriends;
            _optionsForm.chkLineBreak.Checked = _st.lineBreak;
            // The stored index selects the output format in the options dialog's combo box.
            _optionsForm.cbOutputType.SelectedIndex = _st.outputType;
            // The line size field is editable only while line breaking is on.
            _optionsForm.numLineSize.Enabled = _st.lineBreak;
        }

        /// <summary>
        /// Writes certificate selections, window placement and key type into the settings and saves
        /// them; called from FormClosing.
        /// </summary>
        private void ParametersSave()
        {
            // An empty serial makes ParametersLoad skip the personal certificate on the next
            // start.
            if (certificatesListControl.MyCertificate != null)
                _st.textSignSerial = certificatesListControl.MyCertificate.SerialNumber;
            else _st.textSignSerial = "";

            if (certificatesListControl.FriendsCertificates.Count > 0)
            {
                var size = certificatesListControl.FriendsCertificates.Count;
                var list = new string[size];
                // Serials are taken in list order, so ParametersLoad adds them back in that order.
                for (var i = 0; i < certificatesListControl.FriendsCertificates.Count; i++)
                {
                    list[i] = certificatesListControl.FriendsCertificates[i].SerialNumber;
                }
                // This is the inverse of the split in ParametersLoad. Three friends give
                // "A1:B2:C3", and an empty list gives "", which ParametersLoad skips.
                _st.textEncryptSerials = String.Join(":", list);
            }
            else _st.textEncryptSerials = "";

            // The window state is stored on its own so ParametersLoad can maximize again after
            // restoring the bounds.
            _st.state = WindowState;

            if (WindowState == FormWindowState.Normal)
            {
                _st.size = Size;
                _st.location = Location;
            }
            else
            {
                // When the window is maximized or minimized, the normal bounds are saved, so the
                // next start restores a usable size and position. WindowState is stored
                // separately.
                _st.size = RestoreBounds.Size;
                _st.location = RestoreBounds.Location;
            }

            // The key type is stored as an int: 0 means PASSWORD and 1 means CERTIFICATE.
            // ParametersLoad reads any non-zero value as CERTIFICATE.
            _st.keyType = keyExchangeControl.KeyType == Mode.KEYTYPE.PASSWORD ? 0 : 1;

            // A failure to write settings is swallowed so that closing the form is never blocked
            // by it.
            try
            {
                _st.Save();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clearing the reference lets the next Find or Find Next click create a new form.
        /// </summary>
        private void _findForm_FormClosed(object sender, EventArgs e)
        {
            _findForm = null;
        }

        /// <summary>
        /// Allows the next Replace click to open a new replace form.
        /// </summary>
        private void _replaceForm_FormClosed(object sender, EventArgs e)
        {
            _replaceForm = null;
        }

        /// <summary>
        /// Allows the next Go to click to open a new go-to form.
        /// </summary>
        private void _gotoForm_FormClosed(object sender, EventArgs e)
        {
            _gotoForm = null;
        }

        /// <summary>
        /// Draws as much remaining text as fits on one page and keeps the rest for the next call.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // _printText is null only at the start of a print job, because both print handlers
            // reset it and the last page resets it again. A new job therefore snapshots the
            // current Content, and a null Content prints as an empty page.
            if (_printText == null) _printText = textProtectionMonoControl.Content ?? "";
            // The local copy is shortened after drawing and then stored back.
            var printPageText = _printText;
            int numChars,
                numLines;
            // Measuring and drawing use the form's Font and the same GenericTypographic format, so
            // numChars matches what DrawString actually fits in the margin bounds.
            e.Graphics.MeasureString(printPageText, Font, e.MarginBounds.Size,
                StringFormat.GenericTypographic, out numChars, out numLines);
            e.Graphics.DrawString(printPageText, Font, Brushes.Black, e.MarginBounds,
                StringFormat.GenericTypographic);
            // Whatever MeasureString reports as fitting is dropped, and the rest carries over to
            // the next PrintPage call. For example, 5000 characters with 1800 fitting on a page
            // leaves 3200, so HasMorePages is true. The next page then starts at character 1800.
            printPageText = printPageText.Substring(numChars);
            // numChars is at most the text length, so Substring never goes past the end.
            e.HasMorePages = printPageText.Length > 0;
            // Clearing to null after the last page lets the next job take a fresh snapshot.
            _printText = e.HasMorePages ? printPageText : null;
        }

        // True when the text is saved, false on cancel or on error.
        private bool SaveContentToFile(string fileName)
        {
            // A null or empty name opens the Save dialog. Cancelling returns before _fileName or
            // the title is touched.
            if (string.IsNullOrEmpty(fileName))
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen name becomes the current file even if the write below fails.
                    _fileName = saveFileDialog.FileName;
                }
                else return false;
            }
            else
            {
                // A given name is adopted as the current file before writing.
                _fileName = fileName;
            }

            try
            {
                // Empty content writes nothing and leaves any existing file and the title as they
                // were.
                if (!string.IsNullOrEmpty(textProtectionMonoControl.Content))
                {
                    // Written beside the file first, so that a failed write leaves the old file.
                    string temporaryName = _fileName + ".tmp";
                    File.WriteAllText(temporaryName, textProtectionMonoControl.Content);
                    // File.Delete does nothing when the target does not exist, so a first save
                    // also goes through.
                    File.Delete(_fileName);
                    File.Move(temporaryName, _fileName);
                    // The title shows the file name only after a successful write.
                    Text = _baseTitle + " - " + Path.GetFileName(_fileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported and the base title is restored; _fileName keeps the name
                // that failed.
                UserMessage.ErrorMessage(ex.Message);
                Text = _baseTitle;
                return false;
            }
            // Empty content also returns true, though nothing was written.
            return true;
        }

        /// <summary>
        /// Asks for a file and returns its text, or null when cancelled or unreadable.
        /// </summary>
        private string LoadContentFromFile()
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The file name is set before reading, so it stays the chosen name even when the
                // read fails.
                _fileName = openFileDialog.FileName;
                try
                {
                    // The loaded flag and the title are set before reading. On an exception both
                    // are reset and null is returned, the same as on cancel.
                    _loadedContent = true;
                    Text = _baseTitle + " - " + Path.GetFileName(_fileName);
                    // The file is decoded as UTF-8. A leading byte-order mark is not part of the
                    // text.
                    return File.ReadAllText(_fileName, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    UserMessage.ErrorMessage(ex.Message);
                    _loadedContent = false;
                    Text = _baseTitle;
                }
            }
            // Reached on cancel and after a read error.
            return null;
        }

        /// <summary>
        /// Opens a mail message addressed to the feedback resource with an empty body; MAPI errors
        /// are shown to the user.
        /// </summary>
        private void SendFeedbackText()
        {
            // The body is empty so the user writes the feedback in the mail window.
            var message = "";
            var mapi = new MAPI();
            try
            {
                mapi.AddRecipientTo(Properties.Resources.EMAIL_FEEDBACK);
                mapi.SendMailPopup(Properties.Resources.EMAIL_FEEDBACK_TITLE, message);
            }
            catch (Exception ex)
            {
                // The resource prefix is followed by the exception text in one message.
                UserMessage.ErrorMessage(Properties.Resources.MSG_ERROR_FEEDBACK_EMAIL + ex.Message);
            }
        }

        /// <summary>
        /// Pushes output type and line length from the settings into the controls; called on Load
        /// and after the options dialog.
        /// </summary>
        private void SetOuputTextParams()
        {
            // All the controls get the same output type index, so text, keys and exported
            // certificates share one format.
            textProtectionMonoControl.Format = certificatesListControl.Format = keyExchangeControl.Format = _st.outputType;

            // A LineSize of 0 is passed when line breaking is off. Otherwise the stored line
            // length is used.
            if (_st.lineBreak)
                textProtectionMonoControl.LineSize = _st.lineSize;
            else
                textProtectionMonoControl.LineSize = 0;
        }

        #endregion

        #region dispose

        /// <summary>
        /// Releases the designer's component container when disposing, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
