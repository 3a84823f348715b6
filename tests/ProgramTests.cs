/*
 * Tests drive the program's main window through its menu items and its private handlers, which are
 * reached by reflection. TestHelpers.Answer supplies the replies to the file dialogs, message
 * boxes and the options form that these actions open. All tests share one static window, so each
 * test sets up the text and certificates it needs. The last test then starts a second window to
 * check that the options, certificates and key source it saved come back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Pelteza.Helper;
using Pelteza.TCrypt.Controls;
using pkiNote;
using Xunit;

namespace Pelteza.Tests
{
	/// <summary>
	/// The program's own window. Its controls listen to the static message hubs for the rest of
	/// the run, so the windows made here stay open.
	/// </summary>
	public class ProgramTests
	{
		/// <summary>
		/// The window is made once, when the class is first used, and stays open for every test.
		/// </summary>
		private static readonly mainForm Window = Start();

		private static mainForm Start()
		{
			mainForm window = new mainForm();
			window.Show();
			return window;
		}

		/// <summary>
		/// The lookup searches only the instance fields of the owner's own runtime type. A wrong
		/// name gives a null field, and the test then fails.
		/// </summary>
		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// This invokes a private instance method, such as an event handler, with the given
		/// arguments.
		/// </summary>
		private static void Call(object owner, string name, params object[] arguments)
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
		}

		private static void Click(ToolStripMenuItem item)
		{
			item.PerformClick();
		}

		private static TextProtectionMonoControl Editor(mainForm window)
		{
			return Field<TextProtectionMonoControl>(window, "textProtectionMonoControl");
		}

		[Fact]
		public void TextIsSavedAndOpenedAgain()
		{
			string path = Path.Combine(TestHelpers.Dir, "note.txt");
			Editor(Window).Content = "A note to keep";
			// Answer types the path into the Save dialog and presses Save.
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileSaveAs")), null, new[] { path });
			Assert.Equal("A note to keep", File.ReadAllText(path));

			Editor(Window).Content = "Something else";
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileOpen")), null, new[] { path });
			Assert.Equal("A note to keep", Editor(Window).Content);
			// The assertion expects an opened file's name in the window title, after " - ".
			Assert.EndsWith(" - note.txt", Window.Text);

			// A byte-order mark is not part of the text.
			File.WriteAllText(path, "A marked note", new System.Text.UTF8Encoding(true));
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileOpen")), null, new[] { path });
			Assert.Equal("A marked note", Editor(Window).Content);

			// A cancelled Open or Save As leaves the text changed, so closing still offers to save it.
			Editor(Window).Content = "Not saved yet";
			foreach (string item in new[] { "miFileOpen", "miFileSaveAs" })
			{
				// A null name makes Answer press Cancel in the file dialog.
				TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, item)), null, new string[] { null });
				Assert.Equal("Not saved yet", Editor(Window).Content);
				// A cancelled dialog must leave the changed flag set.
				Assert.True(Field<bool>(Window, "_changedContent"));
			}
		}

		[Fact]
		public void SaveWritesTheOpenedFileAndNewStartsAnEmptyText()
		{
			string path = Path.Combine(TestHelpers.Dir, "opened.txt");
			File.WriteAllText(path, "one");
			// The file is opened first so that Save has a path to write back to.
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileOpen")), null, new[] { path });
			TextBox box = (TextBox)Editor(Window).Controls.Find("tbText", true)[0];
			// Appending through the text box marks the text as changed, as typing does, so Save
			// becomes enabled.
			box.AppendText(" two");
			box.AppendText(" three");
			ToolStripMenuItem save = Field<ToolStripMenuItem>(Window, "miFileSave");
			Assert.True(save.Enabled);
			Click(save);
			Assert.Equal("one two three", File.ReadAllText(path));

			string copy = Path.Combine(TestHelpers.Dir, "copy.txt");
			// New saves the changed text through the Save dialog into copy.txt before it empties
			// the editor.
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileNew")), null, new[] { copy });
			Assert.Equal("one two three", File.ReadAllText(copy));
			Assert.Equal("", Editor(Window).Content);
			// After New, no file name is left in the title and Save is disabled.
			Assert.DoesNotContain(".txt", Window.Text);
			Assert.False(save.Enabled);
		}

		[Fact]
		public void ClosingAsksToQuitAndNoKeepsTheWindowOpen()
		{
			FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
			// With a null sender, the handler is called as the form would call it. Answering "No"
			// to the quit question sets Cancel.
			TestHelpers.Answer(() => Call(Window, "mainForm_FormClosing", null, closing), button: "No");
			Assert.True(closing.Cancel);

			// Yes to quit and to save a new changed text, then Cancel in the Save dialog, keeps it open too.
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileNew")), null, new string[] { null });
			Editor(Window).Content = "Not saved at closing";
			closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
			// Both message boxes are answered "Yes", and the Save dialog gets Cancel.
			TestHelpers.Answer(() => Call(Window, "mainForm_FormClosing", null, closing), null, new string[] { null }, button: "Yes");
			Assert.True(closing.Cancel);
		}

		[Fact]
		public void EachShortcutBelongsToOneMenuItem()
		{
			// Every shortcut other than None is gathered. Grouping by key leaves only the
			// shortcuts used more than once, and the Empty assertion reports them.
			List<Keys> keys = Items(Window.MainMenuStrip.Items).Select(i => i.ShortcutKeys).Where(k => k != Keys.None).ToList();
			Assert.Empty(keys.GroupBy(k => k).Where(g => g.Count() > 1).Select(g => g.Key));
		}

		/// <summary>
		/// The walk goes depth-first, with each item yielded before its children. OfType skips
		/// separators and other non-menu items.
		/// </summary>
		private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
		{
			foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
			{
				yield return item;
				foreach (ToolStripMenuItem child in Items(item.DropDownItems))
					yield return child;
			}
		}

		[Fact]
		public void FindReplaceAndGoToDialogsActOnTheText()
		{
			TextBox box = (TextBox)Editor(Window).Controls.Find("tbText", true)[0];
			Editor(Window).Content = "red green\r\nblue red";

			// Find opens a form that the window keeps in a field, and the field is read to fill in
			// the search text.
			Click(Field<ToolStripMenuItem>(Window, "miEditFind"));
			findForm find = Field<findForm>(Window, "_findForm");
			find.Controls.Find("tbFind", true)[0].Text = "red";
			TestHelpers.Answer(() => ((Button)find.AcceptButton).PerformClick());
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miEditFindNext")));
			// The second "red" starts at 16: 11 characters for "red green\r\n" plus 5 for "blue ".
			Assert.Equal(16, box.SelectionStart);
			find.Close();

			Click(Field<ToolStripMenuItem>(Window, "miEditGoTo"));
			gotoForm go = Field<gotoForm>(Window, "_gotoForm");
			((NumericUpDown)go.Controls.Find("numLine", true)[0]).Value = 2;
			((Button)go.AcceptButton).PerformClick();
			Assert.Equal("blue red", box.SelectedText);
			go.Close();

			Click(Field<ToolStripMenuItem>(Window, "miEditReplace"));
			replaceForm replace = Field<replaceForm>(Window, "_replaceForm");
			replace.Controls.Find("tbFind", true)[0].Text = "red";
			// The "$" in the replacement appears unchanged in the result, so it gets no special
			// meaning.
			replace.Controls.Find("tbReplace", true)[0].Text = "$ black";
			TestHelpers.Answer(() => ((Button)replace.Controls.Find("btReplaceAll", true)[0]).PerformClick());
			Assert.Equal("$ black green\r\nblue $ black", Editor(Window).Content);
			replace.Close();
		}

		[Fact]
		public void SendButtonAndFeedbackLeaveMessagesInTheOutbox()
		{
			CertificatesListControl certificates = Field<CertificatesListControl>(Window, "certificatesListControl");
			certificates.MyCertificate = TestHelpers.MakePersonal("Rob Sender", "rob@example.org");
			certificates.ClearFriendCertificate();
			certificates.AddCertificateToFriends(new X509Certificate2(TestHelpers.MakeCertificate("Sue Reader", "sue@example.org").Cer));
			Editor(Window).Content = "Signed greetings";
			Editor(Window).Sign();
			// This empties the outbox so that the Single call after sending sees only the sent
			// message.
			TestHelpers.TakeMail();

			TestHelpers.Errors.Clear();
			// Sending is started through the button's drop handler, with a null sender and null
			// event arguments.
			TestHelpers.Answer(() => Call(Window, "btSend_DragDrop", null, null));
			Assert.Empty(TestHelpers.Errors);
			string mail = TestHelpers.TakeMail().Single();
			// The recipient is taken from the friend certificate's e-mail address.
			Assert.Contains("To: sue@example.org;", mail);
			Assert.Contains("Subject: Signed text", mail);
			Assert.Contains("Signed greetings", mail);
			// The signed block carries the signer's serial number after "SIGN:".
			Assert.Contains("SIGN:" + certificates.MyCertificate.SerialNumber, mail);
			Assert.EndsWith("Rob Sender\n", mail);

			Click(Field<ToolStripMenuItem>(Window, "miHelpFeedback"));
			Assert.Contains("To: feedback@example.com", TestHelpers.TakeMail().Single());
		}

		[Fact]
		public void OptionsApplyAtOnceAndSettingsSurviveARestart()
		{
			CertificatesListControl certificates = Field<CertificatesListControl>(Window, "certificatesListControl");
			certificates.MyCertificate = TestHelpers.MakePersonal("Tia Restart", "tia@example.org");
			certificates.ClearFriendCertificate();
			X509Certificate2 friend = new X509Certificate2(TestHelpers.MakeCertificate("Uma Restart", "uma@example.org").Cer);
			// The friend is also saved in the address book, so the restarted window can list it
			// again.
			Pelteza.Certificates.Helper.StoreHelper.StoreSaveCertificateInAddressBook(friend);
			certificates.AddCertificateToFriends(friend);

			// The options form is filled in before it is opened. Answer then presses the OK button
			// of the form named "optionsForm".
			optionsForm options = Field<optionsForm>(Window, "_optionsForm");
			options.cbOutputType.SelectedIndex = 1;
			options.chkLineBreak.Checked = false;
			options.chkAddMyToFriends.Checked = true;
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miToolsOptions")), null, null, "optionsForm");
			// Index 1 of the output type list gives the hexadecimal format to the key control.
			Assert.Equal((int)Mode.OUTPUTFORMAT.HEXADECIMAL, Field<KeyExchangeControl>(Window, "keyExchangeControl").Format);
			// Adding my own certificate to friends puts it after the friend already there.
			Assert.Equal(new[] { friend.SerialNumber, certificates.MyCertificate.SerialNumber },
				certificates.FriendsCertificates.Cast<X509Certificate2>().Select(c => c.SerialNumber));

			options.chkAddMyToFriends.Checked = false;
			// The options are applied again with my certificate left out before the settings are
			// saved.
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miToolsOptions")), null, null, "optionsForm");

			// This switches the key source to certificates, which the restarted window must show
			// as checked.
			Click(Field<ToolStripMenuItem>(Window, "miKeysFromCertificates"));
			// Yes to quitting; a changed text is saved when asked, through the Save dialog.
			string unsaved = Path.Combine(TestHelpers.Dir, "unsaved.txt");
			// New first saves the earlier changed text into unsaved.txt. Closing then overwrites
			// that file with "Unsaved words".
			TestHelpers.Answer(() => Click(Field<ToolStripMenuItem>(Window, "miFileNew")), null, new[] { unsaved });
			Editor(Window).Content = "Unsaved words";
			// "Yes" answers both the quit question and the offer to save, and the Save dialog gets
			// the path.
			TestHelpers.Answer(() => Call(Window, "mainForm_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false)),
				null, new[] { unsaved }, null, "Yes");
			Assert.Equal("Unsaved words", File.ReadAllText(unsaved));

			// A second window is started. The first stays open because its controls keep listening
			// to the static message hubs.
			mainForm restarted = Start();
			CertificatesListControl restored = Field<CertificatesListControl>(restarted, "certificatesListControl");
			Assert.Equal(certificates.MyCertificate.SerialNumber, restored.MyCertificate.SerialNumber);
			Assert.Contains(friend.SerialNumber, restored.FriendsCertificates.Cast<X509Certificate2>().Select(c => c.SerialNumber));
			Assert.Equal(Mode.KEYTYPE.CERTIFICATE, Field<KeyExchangeControl>(restarted, "keyExchangeControl").KeyType);
			Assert.True(Field<ToolStripMenuItem>(restarted, "miKeysFromCertificates").Checked);
			Assert.False(Field<ToolStripMenuItem>(restarted, "miKeysFromPassword").Checked);
			// The chosen output type index comes back after the restart.
			Assert.Equal(1, Field<optionsForm>(restarted, "_optionsForm").cbOutputType.SelectedIndex);
			Assert.Equal((int)Mode.OUTPUTFORMAT.HEXADECIMAL, restored.Format);
		}
	}
}
