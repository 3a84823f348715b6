/*
 * A text editor control that keeps five separate stores (plain text, ciphertext, signature,
 * session keys and certificate) and shows one of them at a time in a single text box. Text arrives
 * by typing, by paste, by drag and drop, from dropped text files or through static message events,
 * and GetContentAndView sorts marked text into its store by its leading marker. Encrypt, Decrypt,
 * Sign and the verify methods pass the stores to Cryptography.Core, write the result into another
 * store and then switch the view. Every change ends in InitControl, which redraws the current
 * view, recomputes the enable flags on both menus and in the TextState, resets the drag type and
 * broadcasts the state. The operations are gated by the flags of that last refresh. Keys,
 * certificates and format come in through write properties before the operations can be enabled.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Drawing;
using System.Security;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;

using Pelteza.Helper;
using Pelteza.Common;
using Pelteza.MAPI.Helper;
using Pelteza.Cryptography;
using Pelteza.Certificates.Helper;
using Pelteza.TCrypt.Controls.Properties;

namespace Pelteza.TCrypt.Controls
{
	/// <summary>
	/// Editing state lives in the private fields below, and the Windows Forms controls only display
	/// it: tbText shows one store at a time, and only the PLAIN view copies edits back.
	/// </summary>
	public class TextProtectionMonoControl : System.Windows.Forms.UserControl
	{
		// MSDN: 
		// The theoretical maximum character length of a TextBox is 32 K. 
		// To accommodate the theoretical maximum, set Multiline to true and WordWrap to false. 
		// However, even this maximum is possible only if all Unicode characters are 
		// being used and if the machine being run on has sufficient memory.
		private const long MAX_TXT_FILE_SIZE = 32 * 1024 - 1;

		// Keys and certificates
		private X509Certificate2 _signCertificate;
		/// <summary>
		/// Recipient certificates for CERTIFICATE mode; Encrypt is enabled there only when this is
		/// non-null and non-empty and an encryption key is set.
		/// </summary>
		private X509Certificate2Collection _encryptCertificates;
		/// <summary>
		/// Output format handed to the password encrypt, decrypt and sign parameters; InitControl
		/// overwrites it with the value it is given.
		/// </summary>
		private Mode.OUTPUTFORMAT _format;
		/// <summary>
		/// Line width used when ciphertext, signature, session keys or certificate are shown; plain
		/// text is shown as stored.
		/// </summary>
		private int _lineSize;
		/// <summary>
		/// Selects which branch Encrypt, Decrypt and the flag computation in InitControl take:
		/// PASSWORD or CERTIFICATE.
		/// </summary>
		private Mode.KEYTYPE _type;
		/// <summary>
		/// Password for encryption in PASSWORD mode; Encrypt stays disabled while it is null or has
		/// zero length.
		/// </summary>
		private SecureString _encryptPassword;
		/// <summary>
		/// Encryption key for CERTIFICATE mode, held as the copy made by the EncryptionKey setter.
		/// </summary>
		private SecureString _encryptKey;
		/// <summary>
		/// Password for decryption in PASSWORD mode, kept apart from the encryption password so the
		/// two can differ.
		/// </summary>
		private SecureString _decryptPassword;

		// Content state
		private Objects.TYPE _contentType;
		/// <summary>
		/// Caret position recorded by tbText_TextChanged at each plain-text edit.
		/// </summary>
		private int _textPosition;
		/// <summary>
		/// Pattern and last match of the current find run; FindText compares a new pattern with
		/// this one to decide whether to restart, and otherwise continues from match.Index + 1.
		/// </summary>
		private Regex regex;
		private Match match;
		/// <summary>
		/// True only while Undo assigns the box's text, so that change is not pushed back onto the
		/// undo list.
		/// </summary>
		private bool _ignoreChange;
		/// <summary>
		/// Kind of the content being dragged. tbText_MouseDown and the DragEnter handlers set it,
		/// the DragDrop handlers and Trash read it, and every InitControl puts it back to UNKNOWN.
		/// </summary>
		private DRAGDROP.DRAGTYPE _dragType = DRAGDROP.DRAGTYPE.UNKNOWN;
		/// <summary>
		/// True only while DoDragDrop runs from this box's own MouseDown; tbText_DragDrop returns
		/// at once while it is set.
		/// </summary>
		private bool _inOwnDrag;
		/// <summary>
		/// Recipient addresses passed as one string to MAPI.AddRecipientTo; an empty value makes
		/// both send methods return without mailing.
		/// </summary>
		private string _recipientsEmails = "";
		/// <summary>
		/// The five content stores; an empty string means absent, and String.IsNullOrEmpty on them
		/// drives view switching, the button images and the enable flags.
		/// </summary>
		private string _plaintext = "";
		private string _ciphertext = "";
		private string _signature = "";
		private string _sessionKeys = "";
		private string _certificate = "";
		/// <summary>
		/// Snapshot of the control's state, filled by InitControl and broadcast through
		/// TextMessages; its Encrypt, Decrypt, Sign and Verify flags also gate the public
		/// operations.
		/// </summary>
		private TextState _textState = new TextState();
		/// <summary>
		/// Folder of the executing assembly with a trailing backslash, set in the constructor; the
		/// email body templates are read from it.
		/// </summary>
		private string _currentDirectory = "";
		/// <summary>
		/// Set when the next FindText must start a new search from the beginning of the text.
		/// </summary>
		private bool isFirstFind = true;
		/// <summary>
		/// Undo list of whole plain-text snapshots, newest last; nothing here trims it, so it grows
		/// with each edit.
		/// </summary>
		private StringCollection _undoStorage = new StringCollection();

		/// <summary>
		/// Wires the text box and view buttons for drag and drop and subscribes to the shared
		/// message events. It finishes with a refresh, so the buttons and TextState start out
		/// matching the empty stores.
		/// </summary>
		public TextProtectionMonoControl()
		{
			// Must run first, because every handler below attaches to controls that
			// InitializeComponent creates.
			InitializeComponent();

			// plaintext events
			tbText.AllowDrop = true;
			// Before the drag start below: the box has already moved the caret, and the drag type
			// that tbText_MouseDown sets then stays until the drop.
			tbText.MouseDown += new MouseEventHandler(tbText_KeyUp);
			tbText.MouseDown += new MouseEventHandler(tbText_MouseDown);
			tbText.DragEnter += new DragEventHandler(tbText_DragEnter);
			tbText.DragDrop += new DragEventHandler(tbText_DragDrop);
			// tbText_KeyUp takes plain EventArgs, so the one method serves both as this
			// KeyEventHandler and as the MouseEventHandler added above.
			tbText.KeyUp += new KeyEventHandler(tbText_KeyUp);

			// content view
			btPlain.AllowDrop = true;
			// Each view button takes drops: btPlain decrypts, verifies or stores the text,
			// btCipher encrypts it and btSignature signs it.
			btPlain.DragEnter += new DragEventHandler(btPlain_DragEnter);
			btPlain.DragDrop += new DragEventHandler(btPlain_DragDrop);
			btCipher.AllowDrop = true;
			btCipher.DragEnter += new DragEventHandler(btCipher_DragEnter);
			btCipher.DragDrop += new DragEventHandler(btCipher_DragDrop);
			btSignature.AllowDrop = true;
			btSignature.DragEnter += new DragEventHandler(btSignature_DragEnter);
			btSignature.DragDrop += new DragEventHandler(btSignature_DragDrop);

			// Waiting messages
			TcryptMessages.CertificateExportMessage += new Pelteza.Helper.TcryptMessages.CertificateExportMessageEventHandler(CertificateExportMessage);
			// These events are reached through their type names, so they are static and outlive
			// the control; Dispose removes each of these six handlers again.
			SessionKeysMessages.SessionKeysExportMessage += new SessionKeysMessages.SessionKeysExportMessageEventHandler(SessionKeysExportMessage);
			TcryptMessages.ChangeDecryptionKeyMessage += new Pelteza.Helper.TcryptMessages.ChangeDecryptionKeyMessageHandlerEventHandler(ChangeDecryptionKeyMessage);

			// Find, replace and goto requests arrive here as messages; TextFindMessage and
			// TextGotoMessage bring the control to the front after acting.
			TextMessages.TextFindMessage += new TextMessages.TextFindMessageEventHandler(TextFindMessage);
			TextMessages.TextReplaceMessage += new TextMessages.TextReplaceMessageEventHandler(TextReplaceMessage);
			TextMessages.TextGotoMessage += new TextMessages.TextGotoMessageEventHandler(TextGotoMessage);

			// Save current directory for future reference
			_currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

			// Init control
			InitControl(_textState.ViewMenu);
		}

		// Store text change and save current state
		private void tbText_TextChanged(object sender, System.EventArgs e)
		{
			// Outside the PLAIN view the box shows a derived store and is read-only, so the text
			// changes that SetViewContent causes there are not stored anywhere.
			if (_contentType == Objects.TYPE.PLAIN)
			{
				// Each edit pushes a snapshot of the whole text before the change, and Undo pops
				// from the end. The flag stops Undo's own text change from being pushed back.
				if(!_ignoreChange && _plaintext != tbText.Text)
				_undoStorage.Add(_plaintext);

				// This is how typed text reaches _plaintext; the other stores are never written
				// from the box.
				_plaintext = tbText.Text;
				_textPosition = tbText.SelectionStart;

				// ContentChanged is only ever set to true in this control; nothing here clears it.
				_textState.ContentChanged = true;

				// Refreshing on each change keeps the flags current: deleting the last character
				// makes _plaintext empty, which turns Encrypt, Sign and Verify off.
				InitControl(_textState.ViewMenu);
			}
		}

		// A key or a click moved the caret or changed the text. Save current state
		private void tbText_KeyUp(object sender, System.EventArgs e)
		{
			// Selection changes made by keys or by the mouse do not raise TextChanged, so this
			// refresh is what updates Cut, Copy and Delete and the line and column.
			InitControl(_textState.ViewMenu);
		}

		#region Files main manu events

		/// <summary>
		/// Toolbar and context menu items call the same public methods, so each operation keeps its
		/// gating in one place.
		/// </summary>
		private void tsbtEncrypt_Click(object sender, System.EventArgs e)
		{
			Encrypt();
		}

		private void tsbtDecrypt_Click(object sender, System.EventArgs e)
		{
			Decrypt();
		}

		private void tsbtSign_Click(object sender, System.EventArgs e)
		{
			Sign();
		}

		private void tsbtVerify_Click(object sender, System.EventArgs e)
		{
			VerifySignature();
		}

		private void tsbtImportCertificate_Click(object sender, System.EventArgs e)
		{
			// Resends the stored certificate to the listeners of the certificate import message;
			// with no certificate stored the click does nothing.
			if (!String.IsNullOrEmpty(_certificate))
				TcryptMessages.SendCertificateImportMessage(_certificate);
		}

		private void tsbtImportKey_Click(object sender, System.EventArgs e)
		{
			// Resends the stored session keys for import in the same way; with none stored the
			// click does nothing.
			if (!String.IsNullOrEmpty(_sessionKeys))
				SessionKeysMessages.SendSessionKeysImportMessage(_sessionKeys);
		}

		#endregion Files main manu events

		#region Edit contend menu events

		private void tsbtCut_Click(object sender, System.EventArgs e)
		{
			Cut();
		}

		private void tsbtCopy_Click(object sender, System.EventArgs e)
		{
			Copy();
		}

		private void tsbtFontSize_Click(object sender, System.EventArgs e)
		{
			ChangeFont();
		}

		private void tsbtPaste_Click(object sender, System.EventArgs e)
		{
			// The toolbar paste routes the whole clipboard text through GetContentAndView, which
			// replaces the matching store, whereas Paste from the context menu inserts plain text
			// at the caret.
			GetContentAndView(ClipboardCore.PasteTextFromClipboad());
		}

		private void tsbtClear_Click(object sender, System.EventArgs e)
		{
			// Passes true, so the user is asked before the current store is emptied.
			ClearTextBox(true);
		}

		#endregion Edit contend menu events

		#region Context men0u events

		private void cmiEncrypt_Click(object sender, System.EventArgs e)
		{
			Encrypt();
		}

		private void cmiSign_Click(object sender, System.EventArgs e)
		{
			Sign();
		}

		private void cmiDecrypt_Click(object sender, System.EventArgs e)
		{
			Decrypt();
		}

		private void cmiVerify_Click(object sender, System.EventArgs e)
		{
			VerifySignature();
		}

		private void cmiCut_Click(object sender, System.EventArgs e)
		{
			Cut();
		}

		private void cmiCopy_Click(object sender, System.EventArgs e)
		{
			Copy();
		}

		private void cmiPaste_Click(object sender, System.EventArgs e)
		{
			Paste();
		}

		private void cmiDelete_Click(object sender, System.EventArgs e)
		{
			Delete();
		}

		private void cmiSelectAll_Click(object sender, System.EventArgs e)
		{
			SelectAll();
		}

		#endregion Context men0u events

		#region Content view events

		private void btPlain_Click(object sender, System.EventArgs e)
		{
			// The plain view is always available, even when _plaintext is empty.
			_contentType = Objects.TYPE.PLAIN;
			InitControl(_textState.ViewMenu);
		}

		private void btCipher_Click(object sender, System.EventArgs e)
		{
			// A view whose store is empty cannot be selected, and the click then leaves the
			// current view as it is.
			if (!String.IsNullOrEmpty(_ciphertext))
			{
				_contentType = Objects.TYPE.CIPHER;
				InitControl(_textState.ViewMenu);
			}
		}

		private void btSignature_Click(object sender, System.EventArgs e)
		{
			if (!String.IsNullOrEmpty(_signature))
			{
				_contentType = Objects.TYPE.SIGNATURE;
				InitControl(_textState.ViewMenu);
			}
		}

		private void btSessionKeys_Click(object sender, System.EventArgs e)
		{
			if (!String.IsNullOrEmpty(_sessionKeys))
			{
				_contentType = Objects.TYPE.ENKEYS;
				InitControl(_textState.ViewMenu);
			}
		}

		private void btCertificate_Click(object sender, System.EventArgs e)
		{
			if (!String.IsNullOrEmpty(_certificate))
			{
				_contentType = Objects.TYPE.CERTIFICATE;
				InitControl(_textState.ViewMenu);
			}
		}

		#endregion Content view events

		#region Decrypted text drag and drop

		private void tbText_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// An empty box starts no drag, and only the left button starts one. The drag carries
			// the box's shown text, not the raw store, so wrapped views go out with their line
			// breaks.
			if (!String.IsNullOrEmpty(tbText.Text))
			{
				if (e.Button == MouseButtons.Left)
				{
					// Tags the drag with the view it came from, so a drop on a view button knows
					// whether it carries plain text, ciphertext or a signature.
					switch (_contentType)
					{
						case Objects.TYPE.PLAIN:
							_dragType = DRAGDROP.DRAGTYPE.PLAINTEXT;
							break;
						case Objects.TYPE.CIPHER:
							_dragType = DRAGDROP.DRAGTYPE.CIPHERTEXT;
							break;
						case Objects.TYPE.SIGNATURE:
							_dragType = DRAGDROP.DRAGTYPE.SIGNATURE;
							break;
						case Objects.TYPE.ENKEYS:
							_dragType = DRAGDROP.DRAGTYPE.SESSIONKEYS;
							break;
						case Objects.TYPE.CERTIFICATE:
							_dragType = DRAGDROP.DRAGTYPE.CERTIFICATE;
							break;
					}

					// Under Mono DoDragDrop returns before the drop's handler runs, which then
					// reads the _dragType set above, as no refresh follows this handler. A drop
					// onto this box inside DoDragDrop is ignored: under Mono a press that does
					// not move ends in one that carries the previous drag's data, and on .NET it
					// would only bring back the text the box already holds.
					_inOwnDrag = true;
					// Offers copy only, so the source box keeps its text whatever the target does.
					tbText.DoDragDrop(tbText.Text, DragDropEffects.Copy);
					_inOwnDrag = false;
				}
			}
		}

		private void tbText_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Text takes precedence over files. Only a pure file drop sets TEXTFILE.
			if (e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
			else if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Set here rather than in MouseDown because a file drag starts outside the
				// control.
				_dragType = DRAGDROP.DRAGTYPE.TEXTFILE;
				e.Effect = DragDropEffects.Copy;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		private void tbText_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (_inOwnDrag)
				return;

			try
			{
				// The drag type picks which store the dropped text replaces, and the view follows
				// it; a certificate is also sent out for import.
				switch (_dragType)
				{
					case DRAGDROP.DRAGTYPE.PLAINTEXT:
						_plaintext = e.Data.GetData(DataFormats.Text).ToString();
						_contentType = Objects.TYPE.PLAIN;
						break;
					case DRAGDROP.DRAGTYPE.CIPHERTEXT:
						_ciphertext = e.Data.GetData(DataFormats.Text).ToString();
						_contentType = Objects.TYPE.CIPHER;
						break;
					case DRAGDROP.DRAGTYPE.SIGNATURE:
						_signature = e.Data.GetData(DataFormats.Text).ToString();
						_contentType = Objects.TYPE.SIGNATURE;
						break;
					case DRAGDROP.DRAGTYPE.SESSIONKEYS:
						_sessionKeys = e.Data.GetData(DataFormats.Text).ToString();
						_contentType = Objects.TYPE.ENKEYS;
						break;
					case DRAGDROP.DRAGTYPE.CERTIFICATE:
						_certificate = e.Data.GetData(DataFormats.Text).ToString();
						_contentType = Objects.TYPE.CERTIFICATE;
						TcryptMessages.SendCertificateImportMessage(_certificate);
						break;
					case DRAGDROP.DRAGTYPE.TEXTFILE:
						// FileDrop data is an array of paths and only the first is used; any
						// further dropped files are ignored.
						string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
						string file = files[0]; // Only one file...

						// Each entry is compared with the file's upper-cased extension plus a
						// leading dot, so an entry must be upper-case and without the dot to
						// match. A file that matches no entry or does not exist leaves _plaintext
						// unchanged.
						string[] extension = Resources.TEXTFILE_EXT.Split(' ');
						if (File.Exists(file))
						{
							// Check extensions
							foreach (string ext in extension)
								if (Path.GetExtension(file).ToUpper() == "." + ext)
								{
									FileInfo fileInfo = new FileInfo(file);
									// Length is in bytes and the limit is 32767, so a UTF-8 file
									// with multibyte characters is refused before its character
									// count reaches that limit.
									if (fileInfo.Length > MAX_TXT_FILE_SIZE)
									{
										UserMessage.ErrorMessage(Resources.MSG_ERROR_TOOBIG);
										// This break leaves only the extension loop; the drop
										// still switches to the PLAIN view, which shows the
										// earlier plain text.
										break;
									}

									// Decoded as UTF-8 whatever the file's real encoding;
									// GetString keeps a leading byte order mark as a character in
									// the string.
									_plaintext = Encoding.UTF8.GetString(File.ReadAllBytes(file));
								}
						}

						_contentType = Objects.TYPE.PLAIN;

						break;
					case DRAGDROP.DRAGTYPE.UNKNOWN:
						// A drag from elsewhere arrives as UNKNOWN, so its text is sorted into a
						// store by its leading marker and not by where it came from.
						string text = e.Data.GetData(DataFormats.Text).ToString();
						GetContentAndView(text);
						break;
					default:
						_plaintext = e.Data.GetData(DataFormats.Text).ToString();
						_contentType = Objects.TYPE.PLAIN;
						break;
				}

				// Redraws the view for the new _contentType and recomputes the flags from the
				// updated stores.
				InitControl(_textState.ViewMenu);
			}
			catch (Exception msg)
			{
				// Any failure, such as text data missing from the drop or an unreadable file, is
				// shown to the user, and the stores keep whatever was assigned before it.
				UserMessage.ErrorMessage(msg.Message);
			}
		}

		#endregion Decrypted text drag and drop

		#region Plain text drag and drop

		private void btPlain_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// btPlain accepts text only, never files.
			if (e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Whatever kind was dropped, the view ends on PLAIN: after a decrypt or a verify it shows
		/// the result, and otherwise it shows the dropped text.
		/// </summary>
		private void btPlain_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				switch (_dragType)
				{
					case DRAGDROP.DRAGTYPE.CIPHERTEXT:
						_ciphertext = e.Data.GetData(DataFormats.Text).ToString();
						// Decrypt checks the Decrypt flag of the last refresh, which was computed
						// before this ciphertext was stored.
						Decrypt();
						break;
					case DRAGDROP.DRAGTYPE.SIGNATURE:
						_signature = e.Data.GetData(DataFormats.Text).ToString();
						// VerifySignature is not gated by a flag and reports its outcome in a form
						// or a message.
						VerifySignature();
						break;
					default:
						_plaintext = e.Data.GetData(DataFormats.Text).ToString();
						break;
				}

				_contentType = Objects.TYPE.PLAIN;
				InitControl(_textState.ViewMenu);
			}
			catch
			{
			}
		}

		#endregion Plain text drag drop

		#region Ciphertext text drag and drop

		private void btCipher_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Drops are offered only while encryption is enabled; otherwise e.Effect is left as it
			// came in.
			if (_textState.Encrypt)
			{
				if (e.Data.GetDataPresent(DataFormats.Text))
					e.Effect = DragDropEffects.Copy;
				else if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					// Marks a file drag, so btCipher_DragDrop reads the path list instead of text.
					_dragType = DRAGDROP.DRAGTYPE.TEXTFILE;
					e.Effect = DragDropEffects.Copy;
				}
				else
					e.Effect = DragDropEffects.None;
			}
		}

		private void btCipher_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// Only PLAINTEXT and TEXTFILE drags trigger encryption. For any other drag type this
				// just switches the view to CIPHER. On a rejected file, Encrypt runs on the
				// earlier plaintext.
				switch (_dragType)
				{
					case DRAGDROP.DRAGTYPE.PLAINTEXT:
						_plaintext = e.Data.GetData(DataFormats.Text).ToString();
						Encrypt();
						break;
					case DRAGDROP.DRAGTYPE.TEXTFILE:
						string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
						string file = files[0]; // Get Only one file...

						string[] extension = Resources.TEXTFILE_EXT.Split(' ');
						if (File.Exists(file))
						{
							// Check extensions
							foreach (string ext in extension)
								if (Path.GetExtension(file).ToUpper() == "." + ext)
								{
									FileInfo fileInfo = new FileInfo(file);
									if (fileInfo.Length > MAX_TXT_FILE_SIZE)
									{
										UserMessage.ErrorMessage(Resources.MSG_ERROR_TOOBIG);
										break;
									}

									_plaintext = Encoding.UTF8.GetString(File.ReadAllBytes(file));
								}
						}

						Encrypt();
						break;
				}

				// The view is set to CIPHER even when Encrypt did nothing; InitControl falls back
				// to PLAIN only when all four derived stores are empty.
				_contentType = Objects.TYPE.CIPHER;
				InitControl(_textState.ViewMenu);
			}
			catch
			{
			}
		}

		#endregion Ciphertext drag and drop

		#region Signature text drag and drop

		private void btSignature_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Same rules as btCipher_DragEnter, gated on the Sign flag instead.
			if (_textState.Sign)
			{
				if (e.Data.GetDataPresent(DataFormats.Text))
					e.Effect = DragDropEffects.Copy;
				else if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					_dragType = DRAGDROP.DRAGTYPE.TEXTFILE;
					e.Effect = DragDropEffects.Copy;
				}
				else
					e.Effect = DragDropEffects.None;
			}
		}

		private void btSignature_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// Same flow as btCipher_DragDrop with Sign in place of Encrypt; other drag types
				// only switch the view to SIGNATURE.
				switch (_dragType)
				{
					case DRAGDROP.DRAGTYPE.PLAINTEXT:
						_plaintext = e.Data.GetData(DataFormats.Text).ToString();
						Sign();
						break;
					case DRAGDROP.DRAGTYPE.TEXTFILE:
						string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
						string file = files[0]; // Get Only one file...

						string[] extension = Resources.TEXTFILE_EXT.Split(' ');
						if (File.Exists(file))
						{
							// Check extensions
							foreach (string ext in extension)
								if (Path.GetExtension(file).ToUpper() == "." + ext)
								{
									FileInfo fileInfo = new FileInfo(file);
									if (fileInfo.Length > MAX_TXT_FILE_SIZE)
									{
										UserMessage.ErrorMessage(Resources.MSG_ERROR_TOOBIG);
										break;
									}

									_plaintext = Encoding.UTF8.GetString(File.ReadAllBytes(file));
								}
						}

						// Sign reads the flag of the last refresh, so a drop onto an empty editor
						// that fills _plaintext here still finds Sign disabled and leaves
						// _signature unchanged.
						Sign();
						break;
				}

				// The view switches to SIGNATURE whether or not a signature was made, unless all
				// four derived stores are empty, in which case InitControl shows PLAIN.
				_contentType = Objects.TYPE.SIGNATURE;
				InitControl(_textState.ViewMenu);
			}
			catch
			{
			}
		}

		#endregion Signature drag and drop

		// Set Encrypt password
		public SecureString EncryptPassword
		{
			// Each setter below stores its value and refreshes, so the enable flags follow the new
			// key, certificate or format at once.
			set
			{
				_encryptPassword = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Set Decrypt password
		public SecureString DecryptPassword
		{
			set
			{
				_decryptPassword = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Set encryption key (a copy is kept)
		public SecureString EncryptionKey
		{
			set
			{
				// Copy lets the caller dispose of or change its own SecureString without affecting
				// the stored key.
				_encryptKey = value.Copy();
				InitControl(_textState.ViewMenu);
			}
		}

		// Certificates of recipients
		public X509Certificate2Collection EncryptCertificates
		{
			get
			{
				return _encryptCertificates;
			}
			set
			{
				// Kept by reference: later changes the caller makes to this collection change what
				// Encrypt uses, but the flags update only on the next refresh.
				_encryptCertificates = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// The sign certificate
		public X509Certificate2 SignCertificate
		{
			get
			{
				return _signCertificate;
			}
			set
			{
				_signCertificate = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Encrypted session keys
		public string EncryptedSessionKeys
		{
			get
			{
				return _sessionKeys;
			}
			set
			{
				// In CERTIFICATE mode the Decrypt flag requires these keys, so setting them can
				// enable or disable decryption.
				_sessionKeys  = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Recepients email addresses
		public string RecipientsEmails
		{
			get
			{
				return _recipientsEmails;
			}
			set
			{
				_recipientsEmails  = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Format 
		public int Format
		{
			set
			{
				// Any int is accepted and cast straight to Mode.OUTPUTFORMAT.
				_format = (Mode.OUTPUTFORMAT)value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Wrap text after line size
		public int LineSize
		{
			set
			{
				// Read by SetViewContent when it wraps the non-plain views; the refresh redraws
				// the current view with the new width.
				_lineSize = value;
				InitControl(_textState.ViewMenu);
			}
		}

		// Protect by key or by password
		public Mode.KEYTYPE KeyType
		{
			get
			{
				return _type;
			}
			set
			{
				// Also decides the TextState Email flag, which is set only in CERTIFICATE mode.
				_type = value;
				InitControl(_textState.ViewMenu);
			}
		}

		/// <summary>
		/// Edit control - Get or Set content of editor
		/// </summary>
		public string Content
		{
			get
			{
				// Returns the box's shown text, which for a non-plain view is the wrapped store
				// and not the raw string.
				return tbText.Text;
			}
			set
			{
				// Setting sorts the value by its marker as a paste does; an empty or null value
				// changes nothing.
				GetContentAndView(value);
			}
		}

		// Init control 
		public void InitControl()
		{
			// Reapplies the current key type and format and forces the toolbar visible.
			InitControl(_type, _format, true);
		}

		// Init control with viewMenu
		public void InitControl(bool viewMenu)
		{
			// Keeps key type and format and only sets toolbar visibility; every call inside this
			// control passes _textState.ViewMenu, so it refreshes without changing the toolbar.
			_textState.ViewMenu = viewMenu;
			InitControl(_type, _format, _textState.ViewMenu);
		}

		// Init control 
		public void InitControl(Mode.KEYTYPE type, Mode.OUTPUTFORMAT format, bool viewMenu)
		{
			// Init text protection
			_type = type;
			// All refreshes funnel into this overload, and its steps run in order: settings,
			// read-only state, view fallback, redraw, enable flags, images, drag reset and then
			// the state broadcast.
			_format = format;

			// Set viewMenu and toolbar
			_textState.ViewMenu = viewMenu;

			// Toobar visible
			toolStripText.Visible = viewMenu;

			// read only mode
			if (_contentType == Objects.TYPE.PLAIN)
				tbText.ReadOnly = false;
			else
				tbText.ReadOnly = true;

			// no elements to display
			if (String.IsNullOrEmpty(_ciphertext) && String.IsNullOrEmpty(_signature) &&
				String.IsNullOrEmpty(_sessionKeys) && String.IsNullOrEmpty(_certificate))
				_contentType = Objects.TYPE.PLAIN;

			// Redrawn before the flags, so the selection and text checks below read what the box
			// now shows.
			SetViewContent();

			if (type == Mode.KEYTYPE.PASSWORD)
			{
				// These flags gate the public Encrypt, Decrypt, Sign and Verify methods as well as
				// the buttons. A key type other than PASSWORD or CERTIFICATE leaves the encrypt and
				// decrypt flags as they were.
				_textState.Encrypt = tsbtEncrypt.Enabled = cmiEncrypt.Enabled = (!String.IsNullOrEmpty(_plaintext)
					&& _encryptPassword != null && _encryptPassword.Length > 0);

				_textState.Decrypt = tsbtDecrypt.Enabled = cmiDecrypt.Enabled = (!String.IsNullOrEmpty(_ciphertext)
					&& _decryptPassword != null && _decryptPassword.Length > 0);
			}
			else if (type == Mode.KEYTYPE.CERTIFICATE)
			{
				_textState.Encrypt = tsbtEncrypt.Enabled = cmiEncrypt.Enabled = (!String.IsNullOrEmpty(_plaintext) 
					&& _encryptKey != null && _encryptKey.Length > 0 && _encryptCertificates != null && _encryptCertificates.Count > 0);

				// This check runs on every refresh in CERTIFICATE mode, and that includes each keystroke
				// in the plain view.
				_textState.Decrypt = tsbtDecrypt.Enabled = cmiDecrypt.Enabled = (!String.IsNullOrEmpty(_ciphertext)
					&& !String.IsNullOrEmpty(_sessionKeys) && Cryptography.Core.IsCanDecryptSessionKey(_sessionKeys));
			}

			// Signing needs only plain text and a sign certificate, in either key type.
			_textState.Sign = tsbtSign.Enabled = cmiSign.Enabled = (!String.IsNullOrEmpty(_plaintext) &&
				_signCertificate != null);

			// Verify needs both plain text and a signature; no certificate is checked for it.
			_textState.Verify = tsbtVerify.Enabled = cmiVerify.Enabled = (!String.IsNullOrEmpty(_plaintext) &&
				!String.IsNullOrEmpty(_signature));

			tsbtImportKey.Enabled = !String.IsNullOrEmpty(_sessionKeys);
			tsbtImportCertificate.Enabled = !String.IsNullOrEmpty(_certificate);

			// Clear and Font Size share the selection test with Cut and Copy, so they stay off
			// until some text is selected.
			tsbtCut.Enabled = tsbtCopy.Enabled = tsbtClear.Enabled = tsbtFontSize.Enabled
				= cmiCut.Enabled = cmiCopy.Enabled = cmiDelete.Enabled = 
				!String.IsNullOrEmpty(tbText.SelectedText);

			cmiSelectAll.Enabled =  !String.IsNullOrEmpty(tbText.Text);

			// Do content view
			btPlain.Image = (!String.IsNullOrEmpty(_plaintext)) ? imlistView.Images[Resources.IMAGE_PLAIN_ON] : 
				imlistView.Images[Resources.IMAGE_PLAIN_OFF];

			// Each view button shows its ON image whenever its store is non-empty, whichever view
			// is active.
			btCipher.Image = (!String.IsNullOrEmpty(_ciphertext)) ? imlistView.Images[Resources.IMAGE_CIPHER_ON] : 
				imlistView.Images[Resources.IMAGE_CIPHER_OFF];

			btSignature.Image = (!String.IsNullOrEmpty(_signature)) ? imlistView.Images[Resources.IMAGE_SIGN_ON] : 
				imlistView.Images[Resources.IMAGE_SIGN_OFF];

			btSessionKeys.Image = (!String.IsNullOrEmpty(_sessionKeys)) ? imlistView.Images[Resources.IMAGE_SESSIONKEYS_ON] :
				imlistView.Images[Resources.IMAGE_SESSIONKEYS_OFF];

			btCertificate.Image = (!String.IsNullOrEmpty(_certificate)) ? imlistView.Images[Resources.IMAGE_CERT_ON] :
				imlistView.Images[Resources.IMAGE_CERT_OFF];

			// Reset on every refresh. A drop that did not begin in this box's MouseDown therefore
			// arrives as UNKNOWN, or as TEXTFILE if a DragEnter saw files, and is classified by
			// GetContentAndView.
			_dragType = DRAGDROP.DRAGTYPE.UNKNOWN;

			// Content is the shown text, so for a non-plain view it is the wrapped store.
			_textState.Content = tbText.Text;
			_textState.ContentSelected = !String.IsNullOrEmpty(tbText.SelectedText);
			_textState.ContentType = _contentType;
			// Counted from the text, since Mono counts the lines of GetLineFromCharIndex from 1.
			string beforeCaret = tbText.Text.Substring(0, tbText.SelectionStart);
			// Example: for the text ab, newline, cd with the caret at 4, beforeCaret is ab,
			// newline, c, which splits into two parts, so Line is 2.
			_textState.Line = beforeCaret.Split('\n').Length;
			// Column is 1-based: in that example the last newline is at index 2, so Column is 4 -
			// 2 = 2; before the first newline LastIndexOf gives -1, so at the very start Column is
			// 0 + 1 = 1.
			_textState.Column = beforeCaret.Length - beforeCaret.LastIndexOf('\n');
			// Uses the KeyType property, which returns the _type just set above.
			_textState.Email = KeyType == Mode.KEYTYPE.CERTIFICATE;
			_textState.Import = !String.IsNullOrEmpty(_certificate);

			// Sent only after all the fields above are filled.
			TextMessages.SendTextProtectionStateMessage(_textState);
		}

		// Encrypt plain text protected text by password or by key
		public void Encrypt()
		{
			// Do encryption if user allowed click on button
			// button will be ON only with plain text and clicked the right ey
			// Encrypt text with password or key
			try
			{
				// The flag comes from the last refresh, so changing _plaintext directly and
				// calling Encrypt without a refresh uses the old verdict.
				if (_textState.Encrypt)
				{
					if (_type == Mode.KEYTYPE.PASSWORD)
					{
						// Only the format is set here; the password goes as a separate argument.
						EncryptParameters encryptParameters = new EncryptParameters();
						// format
						encryptParameters.Format = _format;
						// Encrypt text with password
						_ciphertext = Cryptography.Core.EncryptText(_plaintext, _encryptPassword, encryptParameters);
					}
					else if (_type == Mode.KEYTYPE.CERTIFICATE)
					{
						// The key and the recipient certificates travel in the parameters object;
						// the format setting is not passed on this path.
						SessionKeysParameters sessionKeysParameters = new SessionKeysParameters();
						sessionKeysParameters.EncryptionKey = _encryptKey;
						sessionKeysParameters.RecipientCertificates = _encryptCertificates;

						// Session keys
						_ciphertext = Cryptography.Core.EncryptTextSessionKey(_plaintext, sessionKeysParameters, ref _sessionKeys);

						// Export session key to control
						SessionKeysMessages.SendSessionKeysImportMessage(_sessionKeys);

						// The CERTIFICATE path first shows the session keys, which are filled through
						// ref, and sends them out. It then falls through to the CIPHER view below,
						// so the ciphertext is what ends up on screen.
						_contentType = Objects.TYPE.ENKEYS;
						InitControl(_textState.ViewMenu);
					}

					// Reached after either branch; a failure in the crypto call jumps to the catch
					// and skips the view change.
					_contentType = Objects.TYPE.CIPHER;
					InitControl(_textState.ViewMenu);
				}
			}
			catch (Exception msg)
			{
				// The library's message is appended to the resource prefix for the user.
				UserMessage.ErrorMessage(Resources.MSG_ERROR_ENCRYPT + msg.Message);
			}
		}

		// Decrypt text with password or key
		public void Decrypt()
		{
			// Do decryption if user allowed click on button
			// Decrypt ciphertext with password or key
			try
			{
				// Gated like Encrypt by the flag of the last refresh. Unlike Encrypt and Sign, a
				// failure shows only the fixed decrypt message, without the exception text.
				if (_textState.Decrypt)
				{
					if (_type == Mode.KEYTYPE.PASSWORD)
					{
						// The password path uses _format, which must match the format the text was
						// encrypted with.
						EncryptParameters encryptParameters = new EncryptParameters();

						// format
						encryptParameters.Format = _format;

						// Decrypt text with password
						_plaintext = Cryptography.Core.DecryptText(_ciphertext, _decryptPassword, encryptParameters);
					}
					else if (_type == Mode.KEYTYPE.CERTIFICATE)
					{
						SessionKeysParameters sessionKeysParameters = new SessionKeysParameters();
						// Only the session keys are given; no key or certificate held by this
						// control is passed.
						sessionKeysParameters.SessionKeys = _sessionKeys;

						// Decrypt text with session key
						_plaintext = Cryptography.Core.DecryptTextSessionKey(_ciphertext, sessionKeysParameters);
					}

					// Show plain text
					_contentType = Objects.TYPE.PLAIN;
					// On success the decrypted text replaces _plaintext and the PLAIN view shows
					// it.
					InitControl(_textState.ViewMenu);
				}
			}
			catch
			{
				// Decrypt error
				UserMessage.ErrorMessage(Resources.MSG_ERROR_DECRYPT);
			}
		}

		// Sign plain text
		public void Sign()
		{
			// Do signature if user allowed click on button
			// Button will be ON only with plain text and choosen sign key.
			try
			{
				// The Sign flag means plain text and a certificate were present at the last
				// refresh.
				if (_textState.Sign)
				{
					SignParameters signParameters = new SignParameters();

					// Format
					signParameters.Format = _format;
					signParameters.SignCertificate = _signCertificate;

					// Sign text
					_signature = Cryptography.Core.SignText(_plaintext, signParameters);

					// Show signature
					_contentType = Objects.TYPE.SIGNATURE;
					// Shows the new signature, wrapped at _lineSize.
					InitControl(_textState.ViewMenu);
				}
			}
			catch (Exception msg)
			{
				// Sign error
				UserMessage.ErrorMessage(Resources.MSG_ERROR_SIGN + msg.Message);
			}
		}

		// Only verify signature
		public bool Verify()
		{
			// Verificato text
			try
			{
				// Returns false both when verification fails and when it is not enabled, so false
				// alone does not tell the two apart; an exception shows a message and also returns
				// false.
				if (_textState.Verify)
				{
					SignParameters signParameters = new SignParameters();

					// The parameters object is passed as created, with no format or certificate
					// set.
					return Cryptography.Core.VerifyTextSignature(_plaintext, _signature, signParameters);
				}

				return false;
			}
			catch (Exception msg)
			{
				// Verify error
				UserMessage.ErrorMessage(Resources.MSG_ERROR_VERIFY + msg.Message);
				return false;
			}
		}

		// Verify text signature
		public void VerifySignature()
		{
			// Verify text
			SignParameters signParameters = new SignParameters();
			// Not gated by _textState.Verify. An exception from the verification or from
			// GetCertificateFromSignature is shown as a verify error.
			try
			{
				// Runs even with empty plain text or an empty signature; the library's handling of
				// them then decides the result or the error shown.
				if (Cryptography.Core.VerifyTextSignature(_plaintext, _signature, signParameters))
				{
					// On success the signer's certificate is looked up by the serial inside the
					// signature and shown in a non-modal form; the lookup yields null when the
					// certificate is in neither store.
					signatureForm signatureForm = new signatureForm(GetCertificateFromSignature(_signature));
					signatureForm.Show();
				}
				else
					UserMessage.WarningMessage(Resources.MSG_VERIFY_BAD);
			}
			catch (Exception msg)
			{
				UserMessage.ErrorMessage(Resources.MSG_ERROR_VERIFY + msg.Message);
			}
		}

		/// <summary>
		/// Trash store state in one temp variable and clear
		/// </summary>
		public void Trash()
		{
			// Keys off _dragType, which MouseDown sets and InitControl resets to UNKNOWN. With UNKNOWN
			// or TEXTFILE no store is cleared and only the view returns to PLAIN.
			switch (_dragType)
			{
				// Clear store temp variable
				case DRAGDROP.DRAGTYPE.PLAINTEXT:
					_plaintext = "";
					break;
				case DRAGDROP.DRAGTYPE.CIPHERTEXT:
					_ciphertext = "";
					break;
				case DRAGDROP.DRAGTYPE.SIGNATURE:
					_signature = "";
					break;
				case DRAGDROP.DRAGTYPE.SESSIONKEYS:
					_sessionKeys = "";
					break;
				case DRAGDROP.DRAGTYPE.CERTIFICATE:
					_certificate = "";
					break;
			}

			// The view returns to PLAIN in every case and shows _plaintext, even when that is the
			// store just cleared.
			_contentType = Objects.TYPE.PLAIN;
			InitControl(_textState.ViewMenu);
		}

		/// <summary>
		/// Email dispatcher - Asses content and user, and send mail. 
		/// </summary>
		public void Send()
		{
			// Send email
			switch (_contentType)
			{
				// Only the CIPHER and SIGNATURE views send mail; the plain view and any other type
				// do nothing.
				case Objects.TYPE.PLAIN:
					break;
				case Objects.TYPE.CIPHER:
					SendEncryptedText();
					break;
				case Objects.TYPE.SIGNATURE:
					SendSignedText();
					break;
			}
		}

		// Date and time
		public void DateTime()
		{
			// Date time
			tbText.SelectedText = System.DateTime.Now.ToShortTimeString() + " " + System.DateTime.Now.ToShortDateString();
			// Inserts the time and then the date at the caret, replacing the selection.
			InitControl(_textState.ViewMenu);
		}

		// Delete selected sextion
		public void Delete()
		{
			// Delete character
			tbText.SelectedText = "";
			// The refresh updates the selection-based buttons, which turn off now that nothing is
			// selected.
			InitControl(_textState.ViewMenu);
		}

		// Change font in control
		public void ChangeFont()
		{
			// Font
			if (fontDialog.ShowDialog() == DialogResult.OK)
				tbText.Font = fontDialog.Font;

			// Refreshes whether or not the dialog was confirmed.
			InitControl(_textState.ViewMenu);
		}

		// Undo to current changes
		public void Undo()
		{
			// Example: typing a and then b leaves the list holding the empty text and a; one Undo
			// shows a and removes it, and a second shows the empty text.
			if (_undoStorage.Count > 0)
			{
				_ignoreChange = true;
				// The restored text reaches _plaintext through tbText_TextChanged, and only while
				// the PLAIN view is active; the flag keeps that change from being pushed again.
				tbText.Text = _undoStorage[_undoStorage.Count - 1];
				_undoStorage.RemoveAt(_undoStorage.Count - 1);
				_ignoreChange = false;
			}
		}

		// Word wrap
		public void WordWrap(bool wordWrap)
		{
			// Only the display wrapping changes; the stored text and the undo list are untouched,
			// and no refresh is sent.
			tbText.WordWrap = wordWrap;
		}

		// Clear content
		public void ClearTextBox(bool question)
		{
			// Ask user
			if (question)
			{
				// Answering No leaves every store as it is.
				if (MessageBox.Show(Resources.MSG_QUESTION_DELETE, Resources.MSG_QUESTION_TITLE,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
			}

			// Only the store behind the current view is emptied; the other stores and their view
			// buttons stay.
			switch (_contentType)
			{
				// Clear store temp variable
				case Objects.TYPE.CIPHER:
					_ciphertext = "";
					break;
				case Objects.TYPE.SIGNATURE:
					_signature = "";
					break;
				case Objects.TYPE.CERTIFICATE:
					_certificate = "";
					break;
				case Objects.TYPE.ENKEYS:
					_sessionKeys = "";
					break;
				case Objects.TYPE.PLAIN:
					_plaintext = "";
					break;
			}

			// Because the store was emptied first, in the PLAIN view the change event sees equal
			// texts and pushes no undo snapshot.
			tbText.Text = "";
			_contentType = Objects.TYPE.PLAIN;
			InitControl(_textState.ViewMenu);
		}

		/// <summary>
		/// Edit control - Cut selected text to clipboard
		/// </summary>
		public void Cut()
		{
			// Cut selected text
			if (!String.IsNullOrEmpty(tbText.SelectedText))
			{
				// ClipboardCore takes the text, and then the selection is removed as Delete does.
				ClipboardCore.CopyTextToClipboad(tbText.SelectedText);
				// Replace selected text
				tbText.SelectedText = "";
				InitControl(_textState.ViewMenu);
			}
		}

		/// <summary>
		/// Edit control - Copy text
		/// </summary>
		public void Copy()
		{
			// Copy selected text
			if (!String.IsNullOrEmpty(tbText.SelectedText))
			{
				// The refresh after a copy only re-sends the state; no store changes.
				ClipboardCore.CopyTextToClipboad(tbText.SelectedText);
				InitControl(_textState.ViewMenu);
			}
		}

		/// <summary>
		/// Edit control - Paste text from clipboard
		/// </summary>
		public void Paste()
		{
			// A text that begins with a marker goes into its view, as the toolbar Paste does. Any
			// other text goes into the plain text at the caret, in place of the selection.
			string text = ClipboardCore.PasteTextFromClipboad();
			// The type test uses Objects.GetObjectType, and GetContentAndView then re-sorts the
			// text by its own marker checks.
			if (Objects.GetObjectType(text) != Objects.TYPE.PLAIN)
				GetContentAndView(text);
			else
			{
				// Switching to PLAIN and refreshing first puts the plain text in the box and makes
				// it writable, so the insertion lands in the plain text and not in a derived view.
				_contentType = Objects.TYPE.PLAIN;
				InitControl(_textState.ViewMenu);
				// Inserting raises tbText_TextChanged, which stores the new plain text and pushes
				// the old one for Undo.
				tbText.SelectedText = text;
			}
			InitControl(_textState.ViewMenu);
		}

		/// <summary>
		/// Edit control - Select all text in control
		/// </summary>
		public void SelectAll()
		{
			// Select All
			tbText.SelectAll();
			InitControl(_textState.ViewMenu);
		}

		// Send encrypted text by email
		private void SendEncryptedText()
		{
			// In PASSWORD mode the user is warned, but sending still goes on if the stores are
			// filled.
			if (KeyType == Mode.KEYTYPE.PASSWORD)
			{
				UserMessage.WarningMessage(Resources.MSG_WARNING_EMAIL);
			}

			// Ciphertext and session keys go in the body text
			if ((String.IsNullOrEmpty(_ciphertext)) || String.IsNullOrEmpty(_sessionKeys) || String.IsNullOrEmpty(_recipientsEmails))
				return;

			string bodyText = "";

			Pelteza.MAPI.Helper.MAPI map = new Pelteza.MAPI.Helper.MAPI();

			// temp name for body text
			try
			{
				// The template file is read as ASCII; its {0} receives the ciphertext and {1} the
				// session keys, and the sign certificate owner's name is appended after it.
				bodyText = string.Format(Encoding.ASCII.GetString(File.ReadAllBytes(_currentDirectory + Resources.EMAIL_CIPHER_BODYTEXT)),
						_ciphertext, _sessionKeys) + CertificateHelper.GetCertificateOwnerName(_signCertificate);
			}
			catch (Exception msg)
			{
				// Error in email text file
				UserMessage.ErrorMessage(Resources.MSG_ERROR_NOBODYTEXT + Resources.EMAIL_CIPHER_BODYTEXT + "  " + msg.Message);
				// A missing or malformed template stops the send after the message, and no mail is
				// created.
				return;
			}

			try
			{
				// Create email
				map.AddRecipientTo(_recipientsEmails);
				// The addresses are added as one string, then the mail is handed to MAPI with the
				// fixed title and the filled body.
				map.SendMailPopup(Resources.EMAIL_CIPHER_TITLE, bodyText);
			}
			catch (Exception msg)
			{
				// Error in Email Crypt control
				UserMessage.ErrorMessage(Resources.MSG_ERROR_CIPHER_EMAIL + msg.Message);
			}
		}

		// Send signed text by email
		private void SendSignedText()
		{
			// Plaintext and signature go in the body text
			if ((_signature == "") || (tbText.Text == "") || (_signCertificate == null) || (_recipientsEmails == ""))
				return;

			// Verify sign
			if (!Verify())
			{
				// A signature that does not verify is not mailed; VerifySignature then shows the
				// user the result.
				VerifySignature();
				return;
			}

			string bodyText = "";

			Pelteza.MAPI.Helper.MAPI map = new Pelteza.MAPI.Helper.MAPI();

			// temp name for body text
			try
			{
				// Here {0} receives the plain text and {1} the signature, followed by the sign
				// certificate owner's name.
				bodyText = string.Format(Encoding.ASCII.GetString(File.ReadAllBytes(_currentDirectory + Resources.EMAIL_SIGN_BODYTEXT)),
						_plaintext, _signature) + CertificateHelper.GetCertificateOwnerName(_signCertificate);
			}
			catch (Exception msg)
			{
				// Error in email text file
				UserMessage.ErrorMessage(Resources.MSG_ERROR_NOBODYTEXT + Resources.EMAIL_SIGN_BODYTEXT + "  " + msg.Message);
				return;
			}

			try
			{
				// Create email
				map.AddRecipientTo(_recipientsEmails);
				map.SendMailPopup(Resources.EMAIL_SIGN_TITLE, bodyText);
			}
			catch (Exception msg)
			{
				// Error in Email Crypt control
				UserMessage.ErrorMessage(Resources.MSG_ERROR_SIGNED_EMAIL + msg.Message);
			}
		}

		// Certificate export message
		private void CertificateExportMessage(string certificate)
		{
			// A certificate sent by another part of the program replaces the stored one and is
			// shown at once.
			_certificate = certificate;
			_contentType = Objects.TYPE.CERTIFICATE;
			InitControl(_textState.ViewMenu);
		}

		// Find text message
		private void TextFindMessage(string findText, bool matchCase)
		{
			FindText(findText, matchCase);

			// Set as active child window
			BringToFront();
			Focus();
		}

		// Replace text message
		private void TextReplaceMessage(string findText, string replaceText, bool replaceAll, bool matchCase)
		{
			// The pattern is the escaped findText, so it matches literally, and replaceText is
			// inserted literally: its "$" is escaped as "$$".
			if (replaceAll)
			{
				// Get reg exp
				Regex regex = GetRegExpression(findText, false, false, false, matchCase);
				// The caret position is saved so it can be put back after the whole text is
				// replaced.
				int position = tbText.SelectionStart;
				// Replace all
				string text = regex.Replace(tbText.Text, replaceText.Replace("$", "$$"));

				// No replacements no text
				if (tbText.Text != text)
				{
					// Assigning the text raises tbText_TextChanged, so in the PLAIN view a
					// replace-all is a single undo step.
					tbText.Text = text;
					UserMessage.InformationMessage("Replacements are made.    ");
					tbText.SelectionStart = position;
				}
				else
					UserMessage.WarningMessage(String.Format("Cannot find '{0}'.   ", findText));

				tbText.Focus();
			}
			else
			{
				// A single replace acts only when the current selection is exactly one match, for
				// example after a find; FindText then selects the next occurrence.
				Regex regex = GetRegExpression(findText, false, false, false, matchCase);

				// Get Selection value
				Match match = regex.Match(tbText.SelectedText);

				// Match and selection
				if (match.Success && match.Value == tbText.SelectedText)
					tbText.SelectedText = replaceText;

				// Select next Match if available or warning if not
				FindText(findText, matchCase);
			}
		}

		// Goto line message
		private void TextGotoMessage(int line)
		{
			// Goto Line
			try
			{
				// Keeps the selected line visible while focus is elsewhere.
				tbText.HideSelection = false;
				// line is 1-based; a line outside the text throws, and the empty catch drops the
				// request without a message.
				tbText.SelectionStart = tbText.GetFirstCharIndexFromLine(line - 1);
				// Selects the whole line, without its line break.
				tbText.SelectionLength = tbText.Lines[line - 1].Length;
				tbText.ScrollToCaret();

				// Set as active child window
				BringToFront();
				Focus();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds the pattern in stages: wildcards or escaping first, then optional word
		/// boundaries, then the case option.
		/// </summary>
		private Regex GetRegExpression(String findText, bool useRegulatExpression, bool useWildcards, bool matchWholeWord, bool matchCase)
		{
			Regex regEx;

			string search = findText;

			// With escaping, a text such as a.b becomes the pattern a\.b, so the dot matches only
			// a dot.
			if (!useRegulatExpression)
			{
				if (useWildcards)
				{
					//* represents zero or more 'word' characters - \w*
					//? represents a single 'word' character - \w

					search = search.Replace("*", @"\w*");
					search = search.Replace("?", @"\w");
					search = String.Format("{0}{1}{0}", @"\b", search);
				}
				else
				{
					// Escape special character '.' / '\'
					search = Regex.Escape(search);
				}
			}

			if (matchWholeWord)
			{
				search = String.Format("{0}{1}{0}", @"\b", search);
			}

			// Ignoring case is the only option ever added; FindText compares Options to notice a
			// change of matchCase.
			if (matchCase)
				regEx = new Regex(search);
			else
				regEx = new Regex(search, RegexOptions.IgnoreCase);

			return regEx;
		}

		/// <summary>
		/// A search run starts on the first call and again after a miss or with a new findText or
		/// matchCase. Each next search starts one character past the last match, so overlapping
		/// matches are found: "aa" in "aaa" is matched at 0 and then at 1.
		/// </summary>
		private void FindText(string findText, bool matchCase)
		{
			// Get reg exp
			Regex current = GetRegExpression(findText, false, false, false, matchCase);

			// First find, or a new text or case
			if (isFirstFind || current.ToString() != regex.ToString() || current.Options != regex.Options)
			{
				// isFirstFind is tested first, so regex.ToString is never called while regex is
				// still null.
				regex = current;

				// Get Selection value
				match = regex.Match(tbText.Text);

				// Next match
				isFirstFind = false;
			}
			else
				// A text shortened since the last match is searched from its end, which finds nothing.
				match = regex.Match(tbText.Text, Math.Min(match.Index + 1, tbText.Text.Length));

			// Match and selection
			if (match.Success)
			{
				// Selecting the match is how the result is shown; the next call continues from its
				// start plus one.
				tbText.SelectionStart = match.Index;
				tbText.SelectionLength = match.Length;
			}
			else
			{
				// A miss ends the run, and the next call searches again from the start of the
				// text.
				UserMessage.WarningMessage(string.Format("Cannot find '{0}'.   ", findText));
				// We go next match on next find
				isFirstFind = true;
			}
		}

		/// <summary>
		/// Send Session Keys
		/// </summary>
		/// <param name="sessionKeys">Session key</param>
		private void SessionKeysExportMessage(String sessionKeys)
		{
			_sessionKeys = sessionKeys;

			_contentType = Objects.TYPE.ENKEYS;
			InitControl(_textState.ViewMenu);
		}

		// Change Cipher Protection
		private void ChangeDecryptionKeyMessage(String encryptedKeys)
		{
			// Replaces the keys without changing the view; in CERTIFICATE mode the refresh
			// rechecks whether they can be decrypted.
			_sessionKeys = encryptedKeys;
			InitControl(_textState.ViewMenu);
		}

		// Show the content of the current type
		private void SetViewContent()
		{
			// Assigning tbText.Text below raises tbText_TextChanged, which in the PLAIN view
			// writes the box's text back into _plaintext; restoring the saved value keeps the
			// store exactly as it was before drawing.
			string savedPlain = _plaintext;

			// Do content view
			switch (_contentType)
			{
				// Plain text is shown as stored, without wrapping, and it is the only editable
				// view.
				case Objects.TYPE.PLAIN:
					tbText.Text = _plaintext;
					gbContent.Text = Resources.CONTENTNAME_PLAIN;
					break;
				case Objects.TYPE.CIPHER:
					// Derived stores are shown wrapped at _lineSize; an empty store leaves the box
					// and its title unchanged.
					if (!string.IsNullOrEmpty(_ciphertext))
					{
						tbText.Text = Convertor.SplitStringByLength(_ciphertext, _lineSize);
						gbContent.Text = Resources.CONTENTNAME_CIPHER;
					}
					break;
				case Objects.TYPE.SIGNATURE:
					if (!string.IsNullOrEmpty(_signature))
					{
						tbText.Text = Convertor.SplitStringByLength(_signature, _lineSize);
						gbContent.Text = Resources.CONTENTNAME_SIGNATURE;
					}
					break;
				case Objects.TYPE.ENKEYS:
					if (!string.IsNullOrEmpty(_sessionKeys))
					{
						tbText.Text = Convertor.SplitStringByLength(_sessionKeys, _lineSize);
						gbContent.Text = Resources.CONTENTNAME_ENKEYS;
					}
					break;
				case Objects.TYPE.CERTIFICATE:
					if (!string.IsNullOrEmpty(_certificate))
					{
						tbText.Text = Convertor.SplitStringByLength(_certificate, _lineSize);
						gbContent.Text = Resources.CONTENTNAME_CERTIFICATE;
					}
					break;
			}
			_plaintext = savedPlain;
		}

		/// <summary>
		/// Get the right content and view it
		/// </summary>
		/// <param name="text">Edit text string</param>
		private  void  GetContentAndView(string text)
		{
			// paste
			if (!String.IsNullOrEmpty(text))
			{
				// Markers are tested in this order with ordinal, case-sensitive prefix checks, and
				// the first match wins; text with no marker becomes plain text.
				if (text.StartsWith(Markers.CIPHER, StringComparison.Ordinal))
				{
					_contentType = Objects.TYPE.CIPHER;
					_ciphertext = text;
				}
				else if (text.StartsWith(Markers.CERTIFICATE, StringComparison.Ordinal))
				{
					_contentType = Objects.TYPE.CERTIFICATE;
					_certificate = text;
					// Certificates and session keys are also sent out for import as soon as they
					// arrive.
					TcryptMessages.SendCertificateImportMessage(_certificate);
				}
				else if (text.StartsWith(Markers.SESSIONKEYS, StringComparison.Ordinal))
				{
					_contentType = Objects.TYPE.ENKEYS;
					_sessionKeys = text;
					SessionKeysMessages.SendSessionKeysImportMessage(_sessionKeys);
				}
				else if (text.StartsWith(Markers.SIGNATURE, StringComparison.Ordinal))
				{
					_contentType = Objects.TYPE.SIGNATURE;
					_signature = text;
				}
				else
				{
					_contentType = Objects.TYPE.PLAIN;
					_plaintext = text;
				}

				// Null or empty text skips everything, including the refresh.
				InitControl(_textState.ViewMenu);
			}		
		}

		// Find the signer certificate by the serial number in the signature
		private X509Certificate2 GetCertificateFromSignature(string signature)
		{
			// Certificate
			X509Certificate2 certificate = null;

			// An empty signature throws before parsing; a null one fails at Split inside the try
			// and is rethrown with the verify prefix.
			if (signature == "")
				throw new System.ArgumentNullException(Resources.ERROR_SIGNATURE_EMPTY);

			try
			{
				// Header:SERIAL:CONTENT
				string[] words = signature.Split(':');
				// Expects exactly three colon-separated parts, "SIGN:serial:content", with the
				// header compared case-insensitively. Any other shape returns null. The content
				// is not read here: the verification that runs before this lookup has decoded it,
				// in either form.
				if (words.Length != 3 || words[0].ToUpper() != Markers.SIGNATURE)
					return null; // not signature

				// Search certificates by serial number, first search in AddressBook second in Personal Store
				certificate = StoreHelper.StoreGetAddressBookBySerial(words[1]);

				// The address book is searched first, then the personal store; the result is null
				// if the serial is in neither.
				if (certificate == null)
					certificate = StoreHelper.StoreGetPersonalBySerial(words[1]);

				return certificate;
			}
			catch (Exception msg)
			{
				// Callers receive a plain Exception whose message is the verify prefix followed by
				// the original message.
				throw new Exception(Resources.MSG_ERROR_VERIFY + msg.Message);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the context menu, tooltip and image list that InitializeComponent
			// creates.
			if (disposing && components != null)
				components.Dispose();
			// The messages stop reaching a disposed control.
			if (disposing)
			{
				// Removal with a newly built delegate works because delegates compare equal by
				// target and method, so each one matches the handler added in the constructor.
				TcryptMessages.CertificateExportMessage -= new Pelteza.Helper.TcryptMessages.CertificateExportMessageEventHandler(CertificateExportMessage);
				SessionKeysMessages.SessionKeysExportMessage -= new SessionKeysMessages.SessionKeysExportMessageEventHandler(SessionKeysExportMessage);
				TcryptMessages.ChangeDecryptionKeyMessage -= new Pelteza.Helper.TcryptMessages.ChangeDecryptionKeyMessageHandlerEventHandler(ChangeDecryptionKeyMessage);
				TextMessages.TextFindMessage -= new TextMessages.TextFindMessageEventHandler(TextFindMessage);
				TextMessages.TextReplaceMessage -= new TextMessages.TextReplaceMessageEventHandler(TextReplaceMessage);
				TextMessages.TextGotoMessage -= new TextMessages.TextGotoMessageEventHandler(TextGotoMessage);
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Controls built by InitializeComponent, which also hooks tbText_TextChanged and the click
		/// handlers.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer3;
		private System.Windows.Forms.ContextMenuStrip cmText;
		private System.Windows.Forms.ToolStripMenuItem cmiCopy;
		private System.Windows.Forms.ToolStripMenuItem cmiPaste;
		private System.Windows.Forms.ToolStripMenuItem cmiDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem cmiEncrypt;
		private System.Windows.Forms.ToolStripMenuItem cmiSign;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.GroupBox gbContent;
		/// <summary>
		/// The one editing surface for all five views; SetViewContent sets its text and InitControl
		/// its ReadOnly state.
		/// </summary>
		private System.Windows.Forms.TextBox tbText;
		private System.Windows.Forms.ToolStripContainer toolStripContainer4;
		private System.Windows.Forms.ToolStrip toolStripText;
		private System.Windows.Forms.GroupBox gbView;
		private System.Windows.Forms.Button btPlain;
		/// <summary>
		/// Holds the on and off images for the view buttons, looked up by the key names held in
		/// Resources.
		/// </summary>
		private System.Windows.Forms.ImageList imlistView;
		private System.Windows.Forms.ToolStripButton tsbtEncrypt;
		private System.Windows.Forms.ToolStripButton tsbtDecrypt;
		private System.Windows.Forms.ToolStripButton tsbtSign;
		private System.Windows.Forms.ToolStripButton tsbtVerify;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbtImportCertificate;
		private System.Windows.Forms.Button btSignature;
		private System.Windows.Forms.Button btCipher;
		private System.Windows.Forms.Button btCertificate;
		private System.Windows.Forms.Button btSessionKeys;
		private System.Windows.Forms.ToolStripButton tsbtImportKey;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton tsbtCopy;
		private System.Windows.Forms.ToolStripButton tsbtPaste;
		private System.Windows.Forms.ToolStripButton tsbtClear;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton tsbtFontSize;
		private System.Windows.Forms.ToolStripMenuItem cmiDecrypt;
		private System.Windows.Forms.ToolStripMenuItem cmiVerify;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.ToolStripButton tsbtCut;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem cmiSelectAll;
		private System.Windows.Forms.ToolStripMenuItem cmiCut;

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextProtectionMonoControl));
			splitContainer1 = new System.Windows.Forms.SplitContainer();
			gbContent = new System.Windows.Forms.GroupBox();
			tbText = new System.Windows.Forms.TextBox();
			cmText = new System.Windows.Forms.ContextMenuStrip(components);
			cmiEncrypt = new System.Windows.Forms.ToolStripMenuItem();
			cmiSign = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			cmiDecrypt = new System.Windows.Forms.ToolStripMenuItem();
			cmiVerify = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			cmiCopy = new System.Windows.Forms.ToolStripMenuItem();
			cmiPaste = new System.Windows.Forms.ToolStripMenuItem();
			cmiDelete = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			cmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			toolStripText = new System.Windows.Forms.ToolStrip();
			tsbtEncrypt = new System.Windows.Forms.ToolStripButton();
			tsbtDecrypt = new System.Windows.Forms.ToolStripButton();
			tsbtSign = new System.Windows.Forms.ToolStripButton();
			tsbtVerify = new System.Windows.Forms.ToolStripButton();
			toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			tsbtImportCertificate = new System.Windows.Forms.ToolStripButton();
			tsbtImportKey = new System.Windows.Forms.ToolStripButton();
			toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			tsbtCut = new System.Windows.Forms.ToolStripButton();
			tsbtCopy = new System.Windows.Forms.ToolStripButton();
			tsbtPaste = new System.Windows.Forms.ToolStripButton();
			tsbtClear = new System.Windows.Forms.ToolStripButton();
			toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			tsbtFontSize = new System.Windows.Forms.ToolStripButton();
			gbView = new System.Windows.Forms.GroupBox();
			btSessionKeys = new System.Windows.Forms.Button();
			btCertificate = new System.Windows.Forms.Button();
			btSignature = new System.Windows.Forms.Button();
			btCipher = new System.Windows.Forms.Button();
			btPlain = new System.Windows.Forms.Button();
			toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			toolStripContainer3 = new System.Windows.Forms.ToolStripContainer();
			toolTip = new System.Windows.Forms.ToolTip(components);
			toolStripContainer4 = new System.Windows.Forms.ToolStripContainer();
			imlistView = new System.Windows.Forms.ImageList(components);
			fontDialog = new System.Windows.Forms.FontDialog();
			cmiCut = new System.Windows.Forms.ToolStripMenuItem();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			gbContent.SuspendLayout();
			cmText.SuspendLayout();
			toolStripText.SuspendLayout();
			gbView.SuspendLayout();
			toolStripContainer1.SuspendLayout();
			toolStripContainer3.SuspendLayout();
			toolStripContainer4.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainer1.Location = new System.Drawing.Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			splitContainer1.Panel1.Controls.Add(gbContent);
			splitContainer1.Panel1.Controls.Add(toolStripText);
			splitContainer1.Panel2.Controls.Add(gbView);
			splitContainer1.Size = new System.Drawing.Size(623, 520);
			splitContainer1.SplitterDistance = 430;
			splitContainer1.TabIndex = 0;
			// 
			// gbContent
			// 
			gbContent.Controls.Add(tbText);
			gbContent.Dock = System.Windows.Forms.DockStyle.Fill;
			gbContent.Location = new System.Drawing.Point(0, 25);
			gbContent.Name = "gbContent";
			gbContent.Size = new System.Drawing.Size(623, 405);
			gbContent.TabIndex = 1;
			gbContent.TabStop = false;
			gbContent.Text = "Content of control";
			// 
			// tbText
			// 
			tbText.AllowDrop = true;
			tbText.ContextMenuStrip = cmText;
			tbText.Dock = System.Windows.Forms.DockStyle.Fill;
			tbText.Location = new System.Drawing.Point(3, 18);
			tbText.Multiline = true;
			tbText.Name = "tbText";
			tbText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			tbText.Size = new System.Drawing.Size(617, 384);
			tbText.TabIndex = 0;
			toolTip.SetToolTip(tbText, "Plain, cipher text, signature, session keys or certificate. Please, press button in bottom of control");
			tbText.TextChanged += new System.EventHandler(tbText_TextChanged);
			// 
			// cmText
			// 
			cmText.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				cmiEncrypt,
				cmiSign,
				toolStripSeparator1,
				cmiDecrypt,
				cmiVerify,
				toolStripSeparator4,
				cmiCut,
				cmiCopy,
				cmiPaste,
				cmiDelete,
				toolStripSeparator6,
				cmiSelectAll});
			cmText.Name = "cmSource";
			cmText.Size = new System.Drawing.Size(197, 242);
			// 
			// cmiEncrypt
			// 
			cmiEncrypt.Enabled = false;
			cmiEncrypt.Image = Resources.locked;
			cmiEncrypt.Name = "cmiEncrypt";
			cmiEncrypt.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E;
			cmiEncrypt.Size = new System.Drawing.Size(196, 22);
			cmiEncrypt.Text = "&Encrypt";
			cmiEncrypt.ToolTipText = "Encrypt source text to Ciphertext";
			cmiEncrypt.Click += new System.EventHandler(cmiEncrypt_Click);
			// 
			// cmiSign
			// 
			cmiSign.Enabled = false;
			cmiSign.Image = Resources.preferences;
			cmiSign.Name = "cmiSign";
			cmiSign.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W;
			cmiSign.Size = new System.Drawing.Size(196, 22);
			cmiSign.Text = "&Sign";
			cmiSign.ToolTipText = "Sign source text and view signature in Signature box";
			cmiSign.Click += new System.EventHandler(cmiSign_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
			// 
			// cmiDecrypt
			// 
			cmiDecrypt.Name = "cmiDecrypt";
			cmiDecrypt.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D;
			cmiDecrypt.Size = new System.Drawing.Size(196, 22);
			cmiDecrypt.Text = "&Decrypt";
			cmiDecrypt.Click += new System.EventHandler(cmiDecrypt_Click);
			// 
			// cmiVerify
			// 
			cmiVerify.Name = "cmiVerify";
			cmiVerify.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
			cmiVerify.Size = new System.Drawing.Size(196, 22);
			cmiVerify.Text = "&Verify";
			cmiVerify.Click += new System.EventHandler(cmiVerify_Click);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new System.Drawing.Size(193, 6);
			// 
			// cmiCopy
			// 
			cmiCopy.Enabled = false;
			cmiCopy.Image = Resources.copy;
			cmiCopy.Name = "cmiCopy";
			cmiCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
			cmiCopy.Size = new System.Drawing.Size(196, 22);
			cmiCopy.Text = "&Copy";
			cmiCopy.ToolTipText = "Copy source text to Clipboard";
			cmiCopy.Click += new System.EventHandler(cmiCopy_Click);
			// 
			// cmiPaste
			// 
			cmiPaste.Image = Resources.paste;
			cmiPaste.Name = "cmiPaste";
			cmiPaste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
			cmiPaste.Size = new System.Drawing.Size(196, 22);
			cmiPaste.Text = "&Paste";
			cmiPaste.ToolTipText = "Paste source text from Clipboard";
			cmiPaste.Click += new System.EventHandler(cmiPaste_Click);
			// 
			// cmiDelete
			// 
			cmiDelete.Enabled = false;
			cmiDelete.Image = Resources.delete;
			cmiDelete.Name = "cmiDelete";
			cmiDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			cmiDelete.Size = new System.Drawing.Size(196, 22);
			cmiDelete.Text = "&Delete";
			cmiDelete.ToolTipText = "Clear source text";
			cmiDelete.Click += new System.EventHandler(cmiDelete_Click);
			// 
			// toolStripSeparator6
			// 
			toolStripSeparator6.Name = "toolStripSeparator6";
			toolStripSeparator6.Size = new System.Drawing.Size(193, 6);
			// 
			// cmiSelectAll
			// 
			cmiSelectAll.Name = "cmiSelectAll";
			cmiSelectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
			cmiSelectAll.Size = new System.Drawing.Size(196, 22);
			cmiSelectAll.Text = "S&elect All";
			cmiSelectAll.Click += new System.EventHandler(cmiSelectAll_Click);
			// 
			// toolStripText
			// 
			toolStripText.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				tsbtEncrypt,
				tsbtDecrypt,
				tsbtSign,
				tsbtVerify,
				toolStripSeparator2,
				tsbtImportCertificate,
				tsbtImportKey,
				toolStripSeparator3,
				tsbtCut,
				tsbtCopy,
				tsbtPaste,
				tsbtClear,
				toolStripSeparator5,
				tsbtFontSize});
			toolStripText.Location = new System.Drawing.Point(0, 0);
			toolStripText.Name = "toolStripText";
			toolStripText.Size = new System.Drawing.Size(623, 25);
			toolStripText.TabIndex = 0;
			toolStripText.Text = "toolStrip1";
			// 
			// tsbtEncrypt
			// 
			tsbtEncrypt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtEncrypt.Enabled = false;
			tsbtEncrypt.Image = Resources.locked;
			tsbtEncrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtEncrypt.Name = "tsbtEncrypt";
			tsbtEncrypt.Size = new System.Drawing.Size(23, 22);
			tsbtEncrypt.Text = "Encrypt ";
			tsbtEncrypt.ToolTipText = "Encrypt plain text to ciphertext and view result";
			tsbtEncrypt.Click += new System.EventHandler(tsbtEncrypt_Click);
			// 
			// tsbtDecrypt
			// 
			tsbtDecrypt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtDecrypt.Enabled = false;
			tsbtDecrypt.Image = Resources.opened;
			tsbtDecrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtDecrypt.Name = "tsbtDecrypt";
			tsbtDecrypt.Size = new System.Drawing.Size(23, 22);
			tsbtDecrypt.Text = "Decrypt";
			tsbtDecrypt.ToolTipText = "Decrypt plain text from ciphertext and view result";
			tsbtDecrypt.Click += new System.EventHandler(tsbtDecrypt_Click);
			// 
			// tsbtSign
			// 
			tsbtSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtSign.Enabled = false;
			tsbtSign.Image = Resources.preferences;
			tsbtSign.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtSign.Name = "tsbtSign";
			tsbtSign.Size = new System.Drawing.Size(23, 22);
			tsbtSign.Text = "Sign";
			tsbtSign.ToolTipText = "Sign plain text and view result";
			tsbtSign.Click += new System.EventHandler(tsbtSign_Click);
			// 
			// tsbtVerify
			// 
			tsbtVerify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtVerify.Enabled = false;
			tsbtVerify.Image = Resources.info;
			tsbtVerify.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtVerify.Name = "tsbtVerify";
			tsbtVerify.Size = new System.Drawing.Size(23, 22);
			tsbtVerify.Text = "Verify";
			tsbtVerify.ToolTipText = "Verify signature of plain text";
			tsbtVerify.Click += new System.EventHandler(tsbtVerify_Click);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbtImportCertificate
			// 
			tsbtImportCertificate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtImportCertificate.Enabled = false;
			tsbtImportCertificate.Image = Resources.certifcate_import2;
			tsbtImportCertificate.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtImportCertificate.Name = "tsbtImportCertificate";
			tsbtImportCertificate.Size = new System.Drawing.Size(23, 22);
			tsbtImportCertificate.Text = "Import certificate";
			tsbtImportCertificate.ToolTipText = "Import certificate from your friend";
			tsbtImportCertificate.Click += new System.EventHandler(tsbtImportCertificate_Click);
			// 
			// tsbtImportKey
			// 
			tsbtImportKey.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtImportKey.Enabled = false;
			tsbtImportKey.Image = Resources.key_import1_48;
			tsbtImportKey.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtImportKey.Name = "tsbtImportKey";
			tsbtImportKey.Size = new System.Drawing.Size(23, 22);
			tsbtImportKey.Text = "Import session key";
			tsbtImportKey.ToolTipText = "Import session key from your friend";
			tsbtImportKey.Click += new System.EventHandler(tsbtImportKey_Click);
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbtCut
			// 
			tsbtCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtCut.Enabled = false;
			tsbtCut.Image = Resources.cut;
			tsbtCut.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtCut.Name = "tsbtCut";
			tsbtCut.Size = new System.Drawing.Size(23, 22);
			tsbtCut.Text = "Cut";
			tsbtCut.ToolTipText = "Cut content to clipboard";
			tsbtCut.Click += new System.EventHandler(tsbtCut_Click);
			// 
			// tsbtCopy
			// 
			tsbtCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtCopy.Enabled = false;
			tsbtCopy.Image = Resources.copy;
			tsbtCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtCopy.Name = "tsbtCopy";
			tsbtCopy.Size = new System.Drawing.Size(23, 22);
			tsbtCopy.Text = "Copy";
			tsbtCopy.ToolTipText = "Copy content to clipboard";
			tsbtCopy.Click += new System.EventHandler(tsbtCopy_Click);
			// 
			// tsbtPaste
			// 
			tsbtPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtPaste.Image = Resources.paste;
			tsbtPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtPaste.Name = "tsbtPaste";
			tsbtPaste.Size = new System.Drawing.Size(23, 22);
			tsbtPaste.Text = "Paste";
			tsbtPaste.ToolTipText = "Paste content from clipboard";
			tsbtPaste.Click += new System.EventHandler(tsbtPaste_Click);
			// 
			// tsbtClear
			// 
			tsbtClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtClear.Enabled = false;
			tsbtClear.Image = Resources.delete;
			tsbtClear.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtClear.Name = "tsbtClear";
			tsbtClear.Size = new System.Drawing.Size(23, 22);
			tsbtClear.Text = "Clear";
			tsbtClear.ToolTipText = "Clear content";
			tsbtClear.Click += new System.EventHandler(tsbtClear_Click);
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbtFontSize
			// 
			tsbtFontSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			tsbtFontSize.Enabled = false;
			tsbtFontSize.Image = Resources.font;
			tsbtFontSize.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbtFontSize.Name = "tsbtFontSize";
			tsbtFontSize.Size = new System.Drawing.Size(23, 22);
			tsbtFontSize.Text = "Font Size";
			tsbtFontSize.Click += new System.EventHandler(tsbtFontSize_Click);
			// 
			// gbView
			// 
			gbView.Controls.Add(btSessionKeys);
			gbView.Controls.Add(btCertificate);
			gbView.Controls.Add(btSignature);
			gbView.Controls.Add(btCipher);
			gbView.Controls.Add(btPlain);
			gbView.Dock = System.Windows.Forms.DockStyle.Fill;
			gbView.Location = new System.Drawing.Point(0, 0);
			gbView.Name = "gbView";
			gbView.Size = new System.Drawing.Size(623, 86);
			gbView.TabIndex = 0;
			gbView.TabStop = false;
			gbView.Text = "Viewing content type ";
			// 
			// btSessionKeys
			// 
			btSessionKeys.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btSessionKeys.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			btSessionKeys.Image = Resources.world_keys2_48_gray;
			btSessionKeys.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btSessionKeys.Location = new System.Drawing.Point(424, 16);
			btSessionKeys.Name = "btSessionKeys";
			btSessionKeys.Size = new System.Drawing.Size(103, 64);
			btSessionKeys.TabIndex = 4;
			btSessionKeys.Text = "Session Keys";
			btSessionKeys.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			toolTip.SetToolTip(btSessionKeys, "View encrypted session key for or from your friends");
			btSessionKeys.UseVisualStyleBackColor = true;
			btSessionKeys.Click += new System.EventHandler(btSessionKeys_Click);
			// 
			// btCertificate
			// 
			btCertificate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btCertificate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			btCertificate.Image = Resources.certificate_user1_gray;
			btCertificate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btCertificate.Location = new System.Drawing.Point(533, 16);
			btCertificate.Name = "btCertificate";
			btCertificate.Size = new System.Drawing.Size(84, 64);
			btCertificate.TabIndex = 3;
			btCertificate.Text = "Certificate";
			btCertificate.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			toolTip.SetToolTip(btCertificate, "View your certificate or your friend's certificate");
			btCertificate.UseVisualStyleBackColor = true;
			btCertificate.Click += new System.EventHandler(btCertificate_Click);
			// 
			// btSignature
			// 
			btSignature.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			btSignature.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			btSignature.Image = Resources.sign3_48_gray;
			btSignature.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btSignature.Location = new System.Drawing.Point(186, 16);
			btSignature.Name = "btSignature";
			btSignature.Size = new System.Drawing.Size(84, 64);
			btSignature.TabIndex = 2;
			btSignature.Text = "Signature";
			btSignature.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			toolTip.SetToolTip(btSignature, "View plain (source) text signature");
			btSignature.UseVisualStyleBackColor = true;
			btSignature.Click += new System.EventHandler(btSignature_Click);
			// 
			// btCipher
			// 
			btCipher.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			btCipher.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			btCipher.Image = Resources.safe5_48_gray;
			btCipher.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btCipher.Location = new System.Drawing.Point(96, 16);
			btCipher.Name = "btCipher";
			btCipher.Size = new System.Drawing.Size(84, 64);
			btCipher.TabIndex = 1;
			btCipher.Text = "Cipher";
			btCipher.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			toolTip.SetToolTip(btCipher, "View encrypted text (ciphertext)");
			btCipher.UseVisualStyleBackColor = true;
			btCipher.Click += new System.EventHandler(btCipher_Click);
			// 
			// btPlain
			// 
			btPlain.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			btPlain.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			btPlain.Image = Resources.Plain1_48_gray;
			btPlain.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btPlain.Location = new System.Drawing.Point(6, 16);
			btPlain.Name = "btPlain";
			btPlain.Size = new System.Drawing.Size(84, 64);
			btPlain.TabIndex = 0;
			btPlain.Text = "Plain";
			btPlain.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			toolTip.SetToolTip(btPlain, "View plain(source) or decrypted text");
			btPlain.UseVisualStyleBackColor = true;
			btPlain.Click += new System.EventHandler(btPlain_Click);
			// 
			// toolStripContainer1
			// 
			toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(623, 495);
			toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			toolStripContainer1.Name = "toolStripContainer1";
			toolStripContainer1.Size = new System.Drawing.Size(623, 520);
			toolStripContainer1.TabIndex = 0;
			toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer3
			// 
			toolStripContainer3.ContentPanel.Size = new System.Drawing.Size(623, 495);
			toolStripContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			toolStripContainer3.Location = new System.Drawing.Point(0, 0);
			toolStripContainer3.Name = "toolStripContainer3";
			toolStripContainer3.Size = new System.Drawing.Size(623, 520);
			toolStripContainer3.TabIndex = 0;
			toolStripContainer3.Text = "toolStripContainer3";
			// 
			// toolTip
			// 
			toolTip.AutomaticDelay = 5000;
			toolTip.AutoPopDelay = 5000;
			toolTip.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			toolTip.InitialDelay = 5000;
			toolTip.IsBalloon = true;
			toolTip.ReshowDelay = 1000;
			toolTip.ToolTipTitle = "pkiNote Help";
			// 
			// toolStripContainer4
			// 
			toolStripContainer4.ContentPanel.Size = new System.Drawing.Size(623, 495);
			toolStripContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
			toolStripContainer4.Location = new System.Drawing.Point(0, 0);
			toolStripContainer4.Name = "toolStripContainer4";
			toolStripContainer4.Size = new System.Drawing.Size(623, 520);
			toolStripContainer4.TabIndex = 0;
			toolStripContainer4.Text = "toolStripContainer4";
			// 
			// imlistView
			// 
			imlistView.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imlistView.ImageStream");
			imlistView.TransparentColor = System.Drawing.Color.Transparent;
			imlistView.Images.SetKeyName(0, "plain_on");
			imlistView.Images.SetKeyName(1, "plain_off");
			imlistView.Images.SetKeyName(2, "cipher_on");
			imlistView.Images.SetKeyName(3, "cipher_off");
			imlistView.Images.SetKeyName(4, "sign_on");
			imlistView.Images.SetKeyName(5, "sign_off");
			imlistView.Images.SetKeyName(6, "sessionkeys_on");
			imlistView.Images.SetKeyName(7, "sessionkeys_off");
			imlistView.Images.SetKeyName(8, "certificate_on");
			imlistView.Images.SetKeyName(9, "certificate_off");
			// 
			// cmiCut
			// 
			cmiCut.Name = "cmiCut";
			cmiCut.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
			cmiCut.Size = new System.Drawing.Size(196, 22);
			cmiCut.Text = "C&ut";
			cmiCut.Click += new System.EventHandler(cmiCut_Click);
			// 
			// TextProtectionMonoControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(splitContainer1);
			this.Controls.Add(toolStripContainer1);
			this.Controls.Add(toolStripContainer3);
			this.Controls.Add(toolStripContainer4);
			this.Name = "TextProtectionMonoControl";
			this.Size = new System.Drawing.Size(623, 520);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.ResumeLayout(false);
			gbContent.ResumeLayout(false);
			gbContent.PerformLayout();
			cmText.ResumeLayout(false);
			toolStripText.ResumeLayout(false);
			toolStripText.PerformLayout();
			gbView.ResumeLayout(false);
			toolStripContainer1.ResumeLayout(false);
			toolStripContainer1.PerformLayout();
			toolStripContainer3.ResumeLayout(false);
			toolStripContainer3.PerformLayout();
			toolStripContainer4.ResumeLayout(false);
			toolStripContainer4.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
