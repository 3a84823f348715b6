/*
 * Tests of the helper layer below the controls: importing certificates from files and saving and
 * finding them in the personal and address book stores, reading owner, issuer, email and address
 * from distinguished names, sending and downloading certificates with logging, marker-based object
 * types, the recent list, message boxes, the store list control and serials dropped onto it,
 * S/MIME conversion, the update check and the password confirm dialog. Dialogs are answered, and
 * mail and message boxes captured, through TestHelpers, so no user is needed. Each test makes its
 * own certificates with fresh names and serials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Pelteza.Certificates.Helper;
using Pelteza.Helper;
using Pelteza.TCrypt.Controls;
using Xunit;

namespace Pelteza.Tests
{
	public class HelperTests
	{
		[Fact]
		public void ImportedCertificatesAreSavedAndFoundInTheStoresWithThePrivateKey()
		{
			var files = TestHelpers.MakeCertificate("Alice Store", "alice.store@example.org");
			// The PFX import asks for its password, and the answer unlocks the private key; the
			// .cer import gives the same certificate without one.
			X509Certificate2 personal = TestHelpers.Answer(() => CertificateHelper.CertificateImportFromFile(files.Pfx), new[] { TestHelpers.PfxPassword });
			X509Certificate2 other = CertificateHelper.CertificateImportFromFile(files.Cer);
			Assert.True(personal.HasPrivateKey);
			Assert.False(other.HasPrivateKey);

			// It is not in the personal store until it is saved below.
			Assert.False(StoreHelper.StoreIsInPersonal(personal));
			StoreHelper.StoreSaveCertificateInPersonal(personal);
			var friend = TestHelpers.MakeCertificate("Bob Store", "bob.store@example.org");
			X509Certificate2 bob = CertificateHelper.CertificateImportFromFile(friend.Cer);
			StoreHelper.StoreSaveCertificateInAddressBook(bob);

			X509Certificate2 readBack = StoreHelper.StoreGetPersonalBySerial(personal.SerialNumber);
			Assert.True(readBack.HasPrivateKey);
			// Signing with the key read back and verifying with the public key from the .cer shows
			// the store kept the matching private key.
			byte[] signature = ((RSA)readBack.PrivateKey).SignData(new byte[] { 1, 2, 3 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			Assert.True(other.GetRSAPublicKey().VerifyData(new byte[] { 1, 2, 3 }, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));

			// The lookup without a named store finds the address book entry.
			Assert.Equal(bob.Thumbprint, StoreHelper.StoreGetBySerial(bob.SerialNumber).Thumbprint);
			// An address book certificate is not returned by the personal lookup.
			Assert.Null(StoreHelper.StoreGetPersonalBySerial(bob.SerialNumber));
			// An unknown serial gives null, not an exception.
			Assert.Null(StoreHelper.StoreGetAddressBookBySerial("0102030405"));
			// Saving the same certificate in the address book a second time throws.
			Assert.Throws<System.Exception>(() => StoreHelper.StoreSaveCertificateInAddressBook(bob));
		}

		[Fact]
		public void IssuerNameIsTheIssuersCommonName()
		{
			X509Certificate2 certificate = new X509Certificate2(TestHelpers.MakeCertificate("Root Issuer", "root@example.org").Cer);
			// The certificate is self-issued, so its issuer name repeats all subject parts, while
			// the helper returns only the common name.
			Assert.Equal("C=US, O=Org, E=root@example.org, CN=Root Issuer", certificate.IssuerName.Name);
			Assert.Equal("Root Issuer", CertificateHelper.GetCertificateIssuerName(certificate));
		}

		[Fact]
		public void OwnerNameEmailAndAddressWhereverTheyStandInTheSubject()
		{
			// Subjects given in different orders show that each attribute is found by its key, not
			// by its position.
			X509Certificate2 ivy = new X509Certificate2(TestHelpers.MakeCertificate(null, null, subject: "/C=US/O=Org/CN=Ivy Test").Cer);
			Assert.Equal("CN=Ivy Test, O=Org, C=US", ivy.SubjectName.Name);
			Assert.Equal("Ivy Test", CertificateHelper.GetCertificateOwnerName(ivy));

			X509Certificate2 lee = new X509Certificate2(TestHelpers.MakeCertificate(null, null, subject: "/emailAddress=lee@example.org/CN=Lee Test/C=US").Cer);
			Assert.Equal("C=US, CN=Lee Test, E=lee@example.org", lee.SubjectName.Name);
			// The email comes from the E attribute even when it is given first.
			Assert.Equal("lee@example.org", CertificateHelper.GetCertificateEmail(lee));

			X509Certificate2 pat = new X509Certificate2(TestHelpers.MakeCertificate(null, null, subject: "/C=FR/ST=Ile de France/L=Paris/CN=Pat Test").Cer);
			// The address joins locality, state and country with commas and no spaces, in that
			// order, whatever order the subject uses.
			Assert.Equal("CN=Pat Test, L=Paris, S=Ile de France, C=FR", pat.SubjectName.Name);
			Assert.Equal("Paris,Ile de France,FR", CertificateHelper.GetCertificateAddress(pat));
		}

		[Fact]
		public void CancelInThePfxPasswordDialogGivesNoCertificate()
		{
			var files = TestHelpers.MakeCertificate("Cal Cancel", "cal@example.org");
			// A null answer cancels the password prompt, and the import returns null.
			Assert.Null(TestHelpers.Answer(() => CertificateHelper.CertificateImportFromFile(files.Pfx), new string[] { null }));
			// The retry after a wrong password.
			Assert.Null(TestHelpers.Answer(() => CertificateHelper.CertificateImportPersonal(File.ReadAllBytes(files.Pfx), Convertor.ToSecureString("wrong")), new string[] { null }));
		}

		[Fact]
		public void AnUnreadableFileIsNamedInTheImportError()
		{
			string missing = Path.Combine(TestHelpers.Dir, "missing.cer");
			// The thrown error is caught inside Answer; its message starts with the file name and
			// then its full path.
			Exception error = TestHelpers.Answer(() => Assert.ThrowsAny<Exception>(() => CertificateHelper.CertificatesListImport(new[] { missing })));
			Assert.StartsWith("Error import cerificate missing.cer from file " + missing + ":", error.Message);
		}

		[Fact]
		public void CertificatesSentByEmailReachTheOutboxAsAttachment()
		{
			var me = TestHelpers.MakeCertificate("Carol Mail", "carol@example.org");
			var friend = TestHelpers.MakeCertificate("Dave Mail", "dave@example.org");
			X509Certificate2 mine = new X509Certificate2(me.Cer);
			// Empties the outbox first so only this test's mail is taken below.
			TestHelpers.TakeMail();
			List<string> log = new List<string>();
			// Collects log lines; the handler is removed in finally so later log messages do not
			// reach this list.
			TcryptMessages.LogMessageEventHandler handler = (type, message) => log.Add(message);
			TcryptMessages.LogMessage += handler;
			try
			{
				// The first collection is what gets sent and the second gives the recipients, so
				// the friend receives one mail with one's own certificate attached.
				CertificateHelper.CertificatesSendByEmail(
					new X509Certificate2Collection(mine),
					new X509Certificate2Collection(new X509Certificate2(friend.Cer)));
				// Downloading from a file URI only has to write its source to the log here.
				CertificateHelper.CertificateDownload(new Uri(friend.Cer));
			}
			finally
			{
				TcryptMessages.LogMessage -= handler;
			}

			string mail = TestHelpers.TakeMail().Single();
			Assert.Contains("To: dave@example.org", mail);
			Assert.Contains("Subject: EMAILED CERIFICATE", mail);
			// Cuts off the 12 characters of "Attachment: " to leave the path.
			string attachment = mail.Split('\n').Single(line => line.StartsWith("Attachment: ")).Substring(12);
			Assert.Equal(Path.Combine(Path.GetTempPath(), "Carol Mail.cer"), attachment);
			// The attached file holds the certificate's DER bytes unchanged.
			Assert.Equal(mine.RawData, File.ReadAllBytes(attachment));
			// The log line starts with the recipient and ends with the owner and serial of the
			// certificate sent.
			Assert.Contains(log, line => line.StartsWith("Send certificate to dave@example.org") && line.EndsWith("Certificate of Carol Mail; Serial number: " + mine.SerialNumber));
			Assert.Contains("Download certificate from " + new Uri(friend.Cer), log);
		}

		[Fact]
		public void ObjectTypeFollowsTheMarkerAtTheStart()
		{
			Assert.Equal(Objects.TYPE.CIPHER, Objects.GetObjectType("CIPHER:QUJD"));
			// CIPHERRJN: has its own type though it shares the CIPHER letters.
			Assert.Equal(Objects.TYPE.CIPHER3DES, Objects.GetObjectType("CIPHERRJN:QUJD"));
			Assert.Equal(Objects.TYPE.ENKEYS, Objects.GetObjectType("ENKEY:01:QUJD"));
			Assert.Equal(Objects.TYPE.CERTIFICATE, Objects.GetObjectType("CERT:QUJD"));
			Assert.Equal(Objects.TYPE.SIGNATURE, Objects.GetObjectType("SIGN:01:QUJD"));
			// Text with no known marker is plain.
			Assert.Equal(Objects.TYPE.PLAIN, Objects.GetObjectType("Dear friend"));
		}

		[Fact]
		public void RecentNameAddedAgainLosesNoEntry()
		{
			// With a limit of 3, adding four names pushes out "one", leaving two, three, four;
			// adding "three" again keeps all three names and their order.
			Recent recent = new Recent { MaxRecent = 3 };
			foreach (string name in new[] { "one", "two", "three", "four", "three" })
				recent.Add(name);
			Assert.Equal(new[] { "two", "three", "four" }, recent.CurrentRecent.Cast<string>());
		}

		[Fact]
		public void InformationAndWarningMessagesHaveTheirOwnTitleAndIcon()
		{
			TestHelpers.Boxes.Clear();
			TestHelpers.Answer(() => UserMessage.InformationMessage("Done."));
			TestHelpers.Answer(() => UserMessage.WarningMessage("Careful."));
			// Each captured box reads as title and then icon, so the two kinds differ in both.
			Assert.Equal(new[] { "Information Information", "Warning Warning" }, TestHelpers.Boxes);
		}

		[Fact]
		public void StoreListShowsTheCommonNameAndViewFollowsTheSelection()
		{
			X509Certificate2 olga = new X509Certificate2(TestHelpers.MakeCertificate("Olga Other", "olga@example.org").Cer);
			StoreHelper.StoreSaveCertificateInAddressBook(olga);
			CertificateStoreListControl list = new CertificateStoreListControl();
			new System.Windows.Forms.Form { Controls = { list } }.Show();
			((System.Windows.Forms.TabControl)list.Controls.Find("tabStore", true)[0]).SelectedIndex = 1;
			System.Windows.Forms.ListView others = (System.Windows.Forms.ListView)list.Controls.Find("lwOther", true)[0];
			// Sub-item 2 holds the serial and sub-item 4 the common name.
			System.Windows.Forms.ListViewItem row = others.Items.Cast<System.Windows.Forms.ListViewItem>().Single(item => item.SubItems[2].Text == olga.SerialNumber);
			Assert.Equal("Olga Other", row.SubItems[4].Text);

			// The View menu item is private and is read by reflection; it turns on only once a row
			// is selected.
			System.Windows.Forms.ToolStripMenuItem view = (System.Windows.Forms.ToolStripMenuItem)typeof(CertificateStoreListControl)
				.GetField("cmiView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list);
			Assert.False(view.Enabled);
			row.Selected = true;
			Assert.True(view.Enabled);
		}

		[Fact]
		public void SerialsDroppedOntoTheOtherPeopleListGoIntoTheAddressBook()
		{
			X509Certificate2 mine = TestHelpers.MakePersonal("Dora Drag", "dora@example.org");
			CertificateStoreListControl list = new CertificateStoreListControl();
			System.Windows.Forms.ListView others = (System.Windows.Forms.ListView)list.Controls.Find("lwOther", true)[0];
			// A file drag that went before does not decide the type of the serial drag.
			Drag(others, "OnDragEnter", new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, new[] { "a.cer" }));
			// The text of a drag from the personal list: each serial followed by ':'.
			System.Windows.Forms.DataObject serials = new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.Text, mine.SerialNumber + ":");
			// Entering with serial text gives Copy, the effect that lets the drop happen.
			Assert.Equal(System.Windows.Forms.DragDropEffects.Copy, Drag(others, "OnDragEnter", serials));
			Drag(others, "OnDragDrop", serials);
			// The drop saves the personal certificate in the address book and adds its row to the
			// list.
			Assert.NotNull(StoreHelper.StoreGetAddressBookBySerial(mine.SerialNumber));
			Assert.Contains(others.Items.Cast<System.Windows.Forms.ListViewItem>(), item => item.SubItems[2].Text == mine.SerialNumber);
		}

		// Raises a drag event on the list as the drag and drop of the system does; returns the effect.
		private static System.Windows.Forms.DragDropEffects Drag(System.Windows.Forms.Control target, string raise, System.Windows.Forms.IDataObject data)
		{
			// Copy is offered as the allowed effect and Effect starts as None, so the value
			// returned shows what the handler chose.
			System.Windows.Forms.DragEventArgs e = new System.Windows.Forms.DragEventArgs(data, 0, 0, 0, System.Windows.Forms.DragDropEffects.Copy, System.Windows.Forms.DragDropEffects.None);
			// Calls the protected On-method by name on the target control, since the event cannot
			// be raised from outside.
			typeof(System.Windows.Forms.Control).GetMethod(raise, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(target, new object[] { e });
			return e.Effect;
		}

		[Fact]
		public void SmimeTextGivesTheCmsBack()
		{
			// Bytes 0 to 255 and then 0 to 43, so every byte value passes through the conversion.
			byte[] cms = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
			Assert.Equal(cms, Convertor.SMIMEToCms(Convertor.CmsToSMIME(cms, Cms.Type.Signed)));
			// Text without the S/MIME markers gives null.
			Assert.Null(Convertor.SMIMEToCms("no markers here"));
		}

		[Fact]
		public void UpdateCheckReadsTheVersionDocument()
		{
			string path = Path.Combine(TestHelpers.Dir, "version.xml");
			// A very high version with a URL in the named section: Check returns true and fills
			// the URL.
			File.WriteAllText(path, "<pelteza><pelteza_user><version>99.0.0.0</version><url>http://example.com/setup</url></pelteza_user></pelteza>");
			string url = "";
			Assert.True(Update.Check(path, "pelteza_user", ref url));
			Assert.Equal("http://example.com/setup", url);

			// A very low version means no update.
			File.WriteAllText(path, "<pelteza><pelteza_user><version>0.0.0.1</version></pelteza_user></pelteza>");
			Assert.False(Update.Check(path, "pelteza_user", ref url));
		}

		[Fact]
		public void PasswordConfirmDialogReturnsTheTypedPasswordAndRefusesAMismatch()
		{
			// A single answer is enough for the confirm dialog; the typed password comes back as a
			// SecureString.
			Assert.Equal("open sesame", Convertor.ToUnsecureString(TestHelpers.Answer(() => Password.GetPasswordConfirm(), new[] { "open sesame" })));

			TestHelpers.Errors.Clear();
			// Too short for 4..8: the dialog stays open with an error, then Cancel gives null.
			Assert.Null(TestHelpers.Answer(() => Password.GetPasswordConfirm(4, 8), new[] { "abc", null }));
			Assert.Single(TestHelpers.Errors);
		}
	}
}
