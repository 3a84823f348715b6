/*
 * Tests of the certificate list control on the shared Host: setting and removing the personal
 * certificate, adding, removing and clearing friends, exporting one's own certificate as text and
 * importing it back as a friend, and emailing it. Dialogs are answered through TestHelpers.Answer
 * with typed answers and file names, and shown errors are collected in TestHelpers.Errors. The
 * tests share the Host, so most begin by clearing the friends.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Pelteza.Certificates.Helper;
using Pelteza.Helper;
using Xunit;

namespace Pelteza.Tests
{
	public class CertificatesListTests
	{
		/// <summary>
		/// The friends list is found by name among all children of the certificates control and the
		/// first match is taken, so this throws if no control has that name.
		/// </summary>
		private static ListView Friends
		{
			get { return (ListView)Host.Certificates.Controls.Find("lwFriends", true)[0]; }
		}

		[Fact]
		public void PfxBecomesMyCertificateAndACerIsRefused()
		{
			var mine = TestHelpers.MakeCertificate("Mia Mine", "mia@example.org");
			// Imports the PFX, answering the password prompt and then the file choice.
			TestHelpers.Answer(Host.Certificates.AddPersonalCertificate, new[] { TestHelpers.PfxPassword }, new[] { mine.Pfx });

			Assert.Equal("Mia Mine", CertificateHelper.GetCertificateOwnerName(Host.Certificates.MyCertificate));
			Assert.True(StoreHelper.StoreGetPersonalBySerial(Host.Certificates.MyCertificate.SerialNumber).HasPrivateKey);
			Assert.True(Host.ListState.IsPersonal);

			// Errors left by earlier steps are dropped so the check below sees only the refusal.
			TestHelpers.Errors.Clear();
			// A .cer carries no private key, so it must be refused and the personal certificate
			// kept.
			TestHelpers.Answer(Host.Certificates.AddPersonalCertificate, null, new[] { TestHelpers.MakeCertificate("Not Mine", "no@example.org").Cer });
			Assert.Equal(new[] { "This certificate has no private key and cannot be your certificate." }, TestHelpers.Errors);
			Assert.Equal("Mia Mine", CertificateHelper.GetCertificateOwnerName(Host.Certificates.MyCertificate));

			Host.Certificates.RemovePersonalCertificate();
			Assert.Null(Host.Certificates.MyCertificate);
			Assert.False(Host.ListState.IsPersonal);
		}

		[Fact]
		public void FriendsAreAddedOnceRemovedAndCleared()
		{
			Host.Certificates.ClearFriendCertificate();
			string first = TestHelpers.MakeCertificate("Fay Friend", "fay@example.org").Cer;
			string second = TestHelpers.MakeCertificate("Gus Friend", "gus@example.org").Cer;
			// One answer with two quoted paths adds both files; the second call offers the first
			// file again, which must not add a duplicate, so the count stays 2.
			TestHelpers.Answer(Host.Certificates.AddFriendCertificate, null, new[] { "\"" + first + "\" \"" + second + "\"" });
			TestHelpers.Answer(Host.Certificates.AddFriendCertificate, null, new[] { first });

			Assert.Equal(2, Host.Certificates.FriendsCertificates.Count);
			// Each added friend is also saved in the address book store.
			Assert.NotNull(StoreHelper.StoreGetAddressBookBySerial(Host.Certificates.FriendsCertificates[1].SerialNumber));
			Assert.True(Host.ListState.IsFriends && Host.ListState.IsFriendsView);
			Assert.False(Host.ListState.IsFriendSelected);

			((TabControl)Host.Certificates.Controls.Find("tabCertificates", true)[0]).SelectedIndex = 1;
			// With the friends tab shown, the first row (the first friend added) is selected, and
			// removing it leaves only the second friend.
			Friends.Items[0].Selected = true;
			Assert.True(Host.ListState.IsFriendSelected);
			Host.Certificates.RemoveFriendCertificate();
			Assert.Equal("Gus Friend", CertificateHelper.GetCertificateOwnerName(Host.Certificates.FriendsCertificates.Cast<X509Certificate2>().Single()));

			Host.Certificates.ClearFriendCertificate();
			Assert.Empty(Host.Certificates.FriendsCertificates);
			Assert.False(Host.ListState.IsFriends);
		}

		[Fact]
		public void ExportedCertificateTextImportsAsAFriend()
		{
			// Puts the host in certificate key mode before the export.
			Host.Reset(Mode.KEYTYPE.CERTIFICATE);
			Host.Certificates.ClearFriendCertificate();
			Host.Certificates.MyCertificate = TestHelpers.MakePersonal("Ned Export", "ned@example.org");
			string exported = null;
			// Catches the exported text from the message hub; the handler is taken off right after
			// the export so later tests do not feed it.
			TcryptMessages.CertificateExportMessageEventHandler handler = text => exported = text;
			TcryptMessages.CertificateExportMessage += handler;
			// Exports in hexadecimal.
			Host.Certificates.Format = (int)Mode.OUTPUTFORMAT.HEXADECIMAL;
			// The program also puts it on the clipboard and says so.
			TestHelpers.Answer(Host.Certificates.ExportPersonalCertificate);
			TcryptMessages.CertificateExportMessage -= handler;

			// The export also loads the text into the editor, which now holds certificate content.
			Assert.StartsWith("CERT:", exported);
			Assert.Equal(Objects.TYPE.CERTIFICATE, Host.Text.ContentType);
			// As a friend pastes it, split into lines.
			Host.Editor.Content = Convertor.SplitStringByLength(exported, 64);
			// Splitting the text into 64-character lines must not stop the import; the friend read
			// back is the same certificate by serial.
			Host.Certificates.ImportFriendCertificate();
			Assert.Equal(Host.Certificates.MyCertificate.SerialNumber, Host.Certificates.FriendsCertificates[0].SerialNumber);
		}

		[Fact]
		public void SendViaEmailAttachesMyCertificateForTheFriends()
		{
			// No other friends, so the single mail taken below goes to the one friend added here.
			Host.Certificates.ClearFriendCertificate();
			Host.Certificates.MyCertificate = TestHelpers.MakePersonal("Ona Sender", "ona@example.org");
			Host.Certificates.AddCertificateToFriends(new X509Certificate2(TestHelpers.MakeCertificate("Pat Reader", "pat@example.org").Cer));
			// Empties the outbox so that only mail sent by this test is taken below.
			TestHelpers.TakeMail();

			Host.Certificates.EmailPersonalCertificate();

			string mail = TestHelpers.TakeMail().Single();
			Assert.Contains("To: pat@example.org", mail);
			// The certificate travels as a file in the temporary folder, named after its owner.
			Assert.Contains("Attachment: " + Path.GetTempPath(), mail);
			Assert.Contains("Ona Sender.cer", mail);
		}
	}
}
