using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelteza.Common;
using Pelteza.Helper;
using Pelteza.TCrypt.Controls;
using Xunit;

namespace Pelteza.Tests
{
	public class EditorTests
	{
		[Fact]
		public void PastedTextGoesToTheStoreOfItsMarker()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			SessionKeysMessages.SendSessionKeysImportMessage("");
			List<string> imported = new List<string>();
			TcryptMessages.CertificateImportMessageEventHandler handler = text => imported.Add(text);
			TcryptMessages.CertificateImportMessage += handler;
			try
			{
				var cases = new Dictionary<string, Objects.TYPE>
				{
					{ "CIPHER:AAAA", Objects.TYPE.CIPHER },
					{ "SIGN:01:AAAA", Objects.TYPE.SIGNATURE },
					{ "ENKEY:01:AAAA", Objects.TYPE.ENKEYS },
					{ "CERT:AAAA", Objects.TYPE.CERTIFICATE },
					{ "Dear friend", Objects.TYPE.PLAIN },
				};
				foreach (var pair in cases)
				{
					ClipboardCore.CopyTextToClipboad(pair.Key);
					Host.Editor.Paste();
					Assert.Equal(pair.Value, Host.Text.ContentType);
					Assert.Equal(pair.Key, Host.Editor.Content);
				}
				Assert.Equal(new[] { "CERT:AAAA" }, imported);
				// The other stores kept their content: the certificate can still be imported.
				Assert.True(Host.Text.Import);
				// The session keys reached the key exchange.
				Assert.True(Host.KeysState.Import);

				// Other text goes in at the caret, in place of the selection.
				Host.EditorBox.Select(5, 6);
				ClipboardCore.CopyTextToClipboad("old pal");
				Host.Editor.Paste();
				Assert.Equal("Dear old pal", Host.Editor.Content);
			}
			finally
			{
				TcryptMessages.CertificateImportMessage -= handler;
			}
		}

		[Fact]
		public void PasswordEncryptedTextDecryptsInTheEditor()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Host.Editor.Content = "Top secret";
			Host.Editor.EncryptPassword = Convertor.ToSecureString("pass");
			Assert.True(Host.Text.Encrypt);
			Assert.False(Host.Text.Decrypt);

			Host.Editor.Encrypt();
			Assert.Equal(Objects.TYPE.CIPHER, Host.Text.ContentType);
			Assert.StartsWith("CIPHER:", Host.Editor.Content);

			Host.Editor.DecryptPassword = Convertor.ToSecureString("wrong");
			TestHelpers.Errors.Clear();
			TestHelpers.Answer(Host.Editor.Decrypt);
			Assert.Single(TestHelpers.Errors);
			Assert.Equal(Objects.TYPE.CIPHER, Host.Text.ContentType);

			Host.Editor.DecryptPassword = Convertor.ToSecureString("pass");
			Host.Editor.Decrypt();
			Assert.Equal(Objects.TYPE.PLAIN, Host.Text.ContentType);
			Assert.Equal("Top secret", Host.Editor.Content);
		}

		[Fact]
		public void SignedTextVerifiesInTheEditor()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Host.Editor.Content = "I agree.";
			Assert.False(Host.Text.Sign);
			Host.Editor.SignCertificate = TestHelpers.MakePersonal("Vera Verify", "vera@example.org");
			Assert.True(Host.Text.Sign);

			Host.Editor.Sign();
			Assert.Equal(Objects.TYPE.SIGNATURE, Host.Text.ContentType);
			Assert.True(Host.Text.Verify);
			Assert.True(Host.Editor.Verify());
			// Verified while the output format is hexadecimal, the Base64 signature shows its signer.
			TestHelpers.Errors.Clear();
			Host.Editor.Format = (int)Mode.OUTPUTFORMAT.HEXADECIMAL;
			TestHelpers.Answer(() => Host.Editor.VerifySignature());
			Host.Editor.Format = (int)Mode.OUTPUTFORMAT.BASE64;
			Assert.Empty(TestHelpers.Errors);
			Assert.Single(Application.OpenForms.OfType<signatureForm>()).Close();

			Host.Editor.Trash();
			Assert.Equal(Objects.TYPE.PLAIN, Host.Text.ContentType);
			Assert.Equal("I agree.", Host.Editor.Content);

			// A signature without a signer serial is shown as a verify error.
			TestHelpers.Errors.Clear();
			Host.Editor.Content = "SIGN::QUJD";
			TestHelpers.Answer(() => Host.Editor.VerifySignature());
			Assert.StartsWith("Cannot verify the signature: ", Assert.Single(TestHelpers.Errors));
		}

		[Fact]
		public void FindReplaceAndGotoMessagesActOnTheText()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Host.Editor.Content = "one two\r\nthree one";
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("ONE", false));
			Assert.Equal(0, Host.EditorBox.SelectionStart);
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("ONE", false));
			Assert.Equal(15, Host.EditorBox.SelectionStart);
			// A new text or case starts a new search.
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("two", false));
			Assert.Equal(4, Host.EditorBox.SelectionStart);
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("one", true));
			Assert.Equal(0, Host.EditorBox.SelectionStart);

			TextMessages.SendTextGotoMessage(2);
			Assert.Equal("three one", Host.EditorBox.SelectedText);

			TestHelpers.Answer(() => TextMessages.SendTextReplaceMessage("one", "$0$", true, false));
			Assert.Equal("$0$ two\r\nthree $0$", Host.Editor.Content);

			// Find Next in a text that became shorter than the last match's place finds nothing,
			// and the next find starts again from the top.
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("two", false));
			Host.Editor.Content = "two";
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("two", false));
			TestHelpers.Answer(() => TextMessages.SendTextFindMessage("two", false));
			Assert.Equal("two", Host.EditorBox.SelectedText);
		}

		[Fact]
		public void DisposedControlsNoLongerHearTheMessages()
		{
			Control[] controls = { new TextProtectionMonoControl(), new CertificateStoreListControl() };
			foreach (Control control in controls)
				control.Dispose();
			IEnumerable<object> listeners = new[] { typeof(TcryptMessages), typeof(TextMessages), typeof(SessionKeysMessages) }
				.SelectMany(hub => hub.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				.Select(field => field.GetValue(null)).OfType<Delegate>()
				.SelectMany(handlers => handlers.GetInvocationList()).Select(handler => handler.Target);
			Assert.DoesNotContain(listeners, controls.Contains);
		}

		[Fact]
		public void EachUndoTakesBackOneEdit()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			foreach (string key in new[] { "a", "b", "c" })
				Host.EditorBox.AppendText(key);
			foreach (string before in new[] { "ab", "a", "" })
			{
				Host.Editor.Undo();
				Assert.Equal(before, Host.Editor.Content);
			}
		}

		[Fact]
		public void LineAndColumnOfTheCaretCountFromOne()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Assert.Equal((1, 1), (Host.Text.Line, Host.Text.Column));
			Host.Editor.Content = "hello\r\nab";
			Host.EditorBox.Select(Host.Editor.Content.Length, 0);
			Host.Editor.InitControl();
			Assert.Equal((2, 3), (Host.Text.Line, Host.Text.Column));
			Host.Editor.SelectAll();
			Assert.Equal((1, 1), (Host.Text.Line, Host.Text.Column));
		}

		[Fact]
		public void DragOntoTrashEmptiesTheStoreOnShowAndAPressRefreshesTheLine()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Host.Editor.Content = "hello\r\nab";
			Host.Editor.EncryptPassword = Convertor.ToSecureString("pass");
			Host.Editor.Encrypt();
			Assert.Equal(Objects.TYPE.CIPHER, Host.Text.ContentType);

			// Under Mono the drop onto Trash arrives after DoDragDrop has returned.
			Press();
			Host.Editor.Trash();
			Host.Click(Host.Editor, "btCipher");
			Assert.Equal(Objects.TYPE.PLAIN, Host.Text.ContentType);

			Host.EditorBox.Select(Host.Editor.Content.Length, 0);
			Host.Editor.InitControl();
			Assert.Equal(2, Host.Text.Line);
			Press();
			Assert.Equal(1, Host.Text.Line);
		}

		[Fact]
		public void APressThatDoesNotMoveLeavesTheStoreOnShow()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			// Above the program's window, which other tests leave open, as the pointer finds the box.
			Host.Form.BringToFront();
			Host.Editor.Content = "hello\r\nab";
			Host.Editor.EncryptPassword = Convertor.ToSecureString("pass");
			// A drag that moves onto the box and is released there: Mono keeps its data.
			Cursor.Position = Point.Empty;
			Application.DoEvents();
			DragEventHandler release = (sender, e) => Post("WM_LBUTTONUP");
			Host.EditorBox.DragEnter += release;
			Press(null);
			Host.EditorBox.DragEnter -= release;
			Application.DoEvents();
			Host.Editor.Encrypt();
			string cipher = Host.Editor.Content;

			// A click: the press is released without moving.
			Press("WM_LBUTTONUP");
			Assert.Equal(cipher, Host.Editor.Content);
		}

		// A left press at the start of the editor box, as the mouse gives it. The message that
		// ends the drag it starts is posted before, as Mono's drag loop takes it at once; with
		// none, the caller posts it. The pointer is moved there only when it is elsewhere.
		private static void Press(string end = "WM_KEYDOWN")
		{
			Point start = Host.EditorBox.PointToScreen(new Point(2, 2));
			if (Cursor.Position != start)
				Cursor.Position = start;
			if (end != null)
				Post(end);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Host.EditorBox, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
		}

		// Posts a message to the editor box; a key press is one of Escape.
		private static void Post(string message)
		{
			Assembly forms = typeof(Control).Assembly;
			forms.GetType("System.Windows.Forms.XplatUI").GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
				.First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4)
				.Invoke(null, new object[] { Host.EditorBox.Handle, Enum.Parse(forms.GetType("System.Windows.Forms.Msg"), message), message == "WM_KEYDOWN" ? (IntPtr)Keys.Escape : IntPtr.Zero, IntPtr.Zero });
		}

		[Fact]
		public void DateTimeIsInsertedAtTheCaret()
		{
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Host.Editor.Content = "ab";
			Host.EditorBox.Select(1, 0);
			Host.Editor.DateTime();
			Assert.Equal("a" + DateTime.Now.ToShortTimeString() + " " + DateTime.Now.ToShortDateString() + "b", Host.Editor.Content);
		}
	}
}
