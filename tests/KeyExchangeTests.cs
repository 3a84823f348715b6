/*
 * Tests drive the shared Host window in three key exchange scenarios. Each test resets the editor,
 * presses the key control's buttons while TestHelpers.Answer fills in any dialogs, and then checks
 * the editor's content and the states the controls last sent.
 */
using System.Security.Cryptography.X509Certificates;
using Pelteza.Helper;
using Pelteza.TCrypt.Controls;
using Xunit;

namespace Pelteza.Tests
{
	public class KeyExchangeTests
	{
		[Fact]
		public void PasswordButtonsGiveTheEditorItsPasswords()
		{
			// Host is shared by every test, so the editor's stores are emptied first.
			Host.Reset(Mode.KEYTYPE.PASSWORD);
			Host.Editor.Content = "Lunch at one";
			// The click opens a password dialog, and Answer types "tulip" into both fields and
			// presses OK.
			TestHelpers.Answer(() => Host.Click(Host.Keys, "btEncrypt"), new[] { "tulip" });
			TestHelpers.Answer(() => Host.Click(Host.Keys, "btDecrypt"), new[] { "tulip" });
			// The editor holds copies: clearing the dialogs' shared string changes nothing.
			Password.Psw.Clear();

			Host.Editor.Encrypt();
			Assert.StartsWith("CIPHER:", Host.Editor.Content);
			Host.Editor.Decrypt();
			Assert.Equal("Lunch at one", Host.Editor.Content);
		}

		[Fact]
		public void CertificateKeysEncryptForFriendsAndTheSessionKeysComeBackForDecryption()
		{
			Host.Reset(Mode.KEYTYPE.CERTIFICATE);
			Assert.Equal(Mode.KEYTYPE.CERTIFICATE, Host.Editor.KeyType);
			// After an empty import message, the assertion expects that neither export nor import
			// is on offer.
			SessionKeysMessages.SendSessionKeysImportMessage("");
			Assert.False(Host.KeysState.Export || Host.KeysState.Import);

			Host.Keys.EncryptCertificates = new X509Certificate2Collection();
			// Errors gathers every error log message, so it is cleared before the button is
			// pressed, letting the assertion see only this click's error.
			TestHelpers.Errors.Clear();
			TestHelpers.Answer(() => Host.Click(Host.Keys, "btEncrypt"));
			Assert.Equal(new[] { "Add your friends' certificates first." }, TestHelpers.Errors);

			X509Certificate2 me = TestHelpers.MakePersonal("Kim Keys", "kim@example.org");
			X509Certificate2 friend = new X509Certificate2(TestHelpers.MakeCertificate("Lee Keys", "lee@example.org").Cer);
			// The editor gets the collection directly because Host hands it over only on a
			// certificate list message. Only my public part is added, taken through RawData.
			Host.Keys.EncryptCertificates = Host.Editor.EncryptCertificates = new X509Certificate2Collection(new[] { friend, new X509Certificate2(me.RawData) });
			Host.Click(Host.Keys, "btEncrypt");
			Host.Editor.Content = "For friends only";
			Assert.True(Host.Text.Encrypt);

			Host.Editor.Encrypt();
			Assert.Equal(Objects.TYPE.CIPHER, Host.Text.ContentType);
			Assert.True(Host.KeysState.Export && Host.KeysState.Import);

			// The friend is first in the collection, so the exported keys begin with the friend's
			// serial number.
			Host.Keys.Export();
			Assert.Equal(Objects.TYPE.ENKEYS, Host.Text.ContentType);
			Assert.StartsWith("ENKEY:" + friend.SerialNumber, Host.Editor.Content);

			Host.Keys.Import();
			Assert.True(Host.Text.Decrypt);
			Host.Editor.Decrypt();
			Assert.Equal("For friends only", Host.Editor.Content);
		}

		[Fact]
		public void SessionKeysForNobodyInTheStoreAreNotImported()
		{
			Host.Reset(Mode.KEYTYPE.CERTIFICATE);
			X509Certificate2 stranger = new X509Certificate2(TestHelpers.MakeCertificate("Sid Stranger", "sid@example.org").Cer);
			// This serial number belongs to a certificate that was never saved in the personal
			// store.
			SessionKeysMessages.SendSessionKeysImportMessage("ENKEY:" + stranger.SerialNumber + ":AAAA");
			Assert.True(Host.KeysState.Import);

			TestHelpers.Errors.Clear();
			TestHelpers.Answer(Host.Keys.Import);
			Assert.Equal(new[] { "None of your personal certificates can open these session keys." }, TestHelpers.Errors);
			Assert.False(Host.Text.Decrypt);
		}
	}
}
