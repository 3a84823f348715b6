using System;
using System.Collections.Generic;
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
					Host.Editor.Content = pair.Key;
					Assert.Equal(pair.Value, Host.Text.ContentType);
					Assert.Equal(pair.Key, Host.Editor.Content);
				}
				Assert.Equal(new[] { "CERT:AAAA" }, imported);
				// The other stores kept their content: the certificate can still be imported.
				Assert.True(Host.Text.Import);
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

			Host.Editor.Trash();
			Assert.Equal(Objects.TYPE.PLAIN, Host.Text.ContentType);
			Assert.Equal("I agree.", Host.Editor.Content);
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
