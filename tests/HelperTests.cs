using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Pelteza.Certificates.Helper;
using Pelteza.Helper;
using Xunit;

namespace Pelteza.Tests
{
	public class HelperTests
	{
		[Fact]
		public void ImportedCertificatesAreSavedAndFoundInTheStoresWithThePrivateKey()
		{
			var files = TestHelpers.MakeCertificate("Alice Store", "alice.store@example.org");
			X509Certificate2 personal = TestHelpers.Answer(() => CertificateHelper.CertificateImportFromFile(files.Pfx), new[] { TestHelpers.PfxPassword });
			X509Certificate2 other = CertificateHelper.CertificateImportFromFile(files.Cer);
			Assert.True(personal.HasPrivateKey);
			Assert.False(other.HasPrivateKey);

			Assert.False(StoreHelper.StoreIsInPersonal(personal));
			StoreHelper.StoreSaveCertificateInPersonal(personal);
			var friend = TestHelpers.MakeCertificate("Bob Store", "bob.store@example.org");
			X509Certificate2 bob = CertificateHelper.CertificateImportFromFile(friend.Cer);
			StoreHelper.StoreSaveCertificateInAddressBook(bob);

			X509Certificate2 readBack = StoreHelper.StoreGetPersonalBySerial(personal.SerialNumber);
			Assert.True(readBack.HasPrivateKey);
			byte[] signature = ((RSA)readBack.PrivateKey).SignData(new byte[] { 1, 2, 3 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			Assert.True(other.GetRSAPublicKey().VerifyData(new byte[] { 1, 2, 3 }, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));

			Assert.Equal(bob.Thumbprint, StoreHelper.StoreGetBySerial(bob.SerialNumber).Thumbprint);
			Assert.Null(StoreHelper.StoreGetPersonalBySerial(bob.SerialNumber));
			Assert.Null(StoreHelper.StoreGetAddressBookBySerial("0102030405"));
			Assert.Throws<System.Exception>(() => StoreHelper.StoreSaveCertificateInAddressBook(bob));
		}

		[Fact]
		public void IssuerNameIsTheIssuersCommonName()
		{
			X509Certificate2 certificate = new X509Certificate2(TestHelpers.MakeCertificate("Root Issuer", "root@example.org").Cer);
			Assert.Equal("C=US, O=Org, E=root@example.org, CN=Root Issuer", certificate.IssuerName.Name);
			Assert.Equal("Root Issuer", CertificateHelper.GetCertificateIssuerName(certificate));
		}

		[Fact]
		public void CertificatesSentByEmailReachTheOutboxAsAttachment()
		{
			var me = TestHelpers.MakeCertificate("Carol Mail", "carol@example.org");
			var friend = TestHelpers.MakeCertificate("Dave Mail", "dave@example.org");
			TestHelpers.TakeMail();

			CertificateHelper.CertificatesSendByEmail(
				new X509Certificate2Collection(new X509Certificate2(me.Cer)),
				new X509Certificate2Collection(new X509Certificate2(friend.Cer)));

			string mail = TestHelpers.TakeMail().Single();
			Assert.Contains("To: dave@example.org", mail);
			Assert.Contains("Subject: EMAILED CERIFICATE", mail);
			Assert.Contains("Carol Mail.cer", mail);
		}

		[Fact]
		public void SmimeTextGivesTheCmsBack()
		{
			byte[] cms = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
			Assert.Equal(cms, Convertor.SMIMEToCms(Convertor.CmsToSMIME(cms, Cms.Type.Signed)));
			Assert.Null(Convertor.SMIMEToCms("no markers here"));
		}

		[Fact]
		public void UpdateCheckReadsTheVersionDocument()
		{
			string path = Path.Combine(TestHelpers.Dir, "version.xml");
			File.WriteAllText(path, "<pelteza><pelteza_user><version>99.0.0.0</version><url>http://example.com/setup</url></pelteza_user></pelteza>");
			string url = "";
			Assert.True(Update.Check(path, "pelteza_user", ref url));
			Assert.Equal("http://example.com/setup", url);

			File.WriteAllText(path, "<pelteza><pelteza_user><version>0.0.0.1</version></pelteza_user></pelteza>");
			Assert.False(Update.Check(path, "pelteza_user", ref url));
		}

		[Fact]
		public void PasswordConfirmDialogReturnsTheTypedPasswordAndRefusesAMismatch()
		{
			Assert.Equal("open sesame", Convertor.ToUnsecureString(TestHelpers.Answer(() => Password.GetPasswordConfirm(), new[] { "open sesame" })));

			TestHelpers.Errors.Clear();
			// Too short for 4..8: the dialog stays open with an error, then Cancel gives null.
			Assert.Null(TestHelpers.Answer(() => Password.GetPasswordConfirm(4, 8), new[] { "abc", null }));
			Assert.Single(TestHelpers.Errors);
		}
	}
}
