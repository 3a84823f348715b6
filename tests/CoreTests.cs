/*
 * Tests of the Core text operations without any user interface: password encryption in Base64 and
 * hexadecimal, session-key encryption for several recipients, decryption with a key found in the
 * personal store, and signing with verification. Each output starts with a marker such as CIPHER:,
 * ENKEY: or SIGN:, followed by a serial wherever a certificate is involved. The tests split
 * outputs into lines before decoding them, which shows the decoders accept text laid out as the
 * editor shows it.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Pelteza.Certificates.Helper;
using Pelteza.Cryptography;
using Pelteza.Helper;
using Xunit;

namespace Pelteza.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Non-ASCII letters and a check mark make each round trip test the character encoding too.
		/// </summary>
		private const string Text = "Meet me at noon. Ünïcode ✓";

		[Theory]
		[InlineData(Mode.OUTPUTFORMAT.BASE64)]
		[InlineData(Mode.OUTPUTFORMAT.HEXADECIMAL)]
		public void PasswordEncryptedTextDecryptsWithItsPasswordOnly(Mode.OUTPUTFORMAT format)
		{
			EncryptParameters parameters = new EncryptParameters { Format = format };
			string cipher = Core.EncryptText(Text, Convertor.ToSecureString("right"), parameters);

			Assert.StartsWith("CIPHER:", cipher);
			// Skips the 7 characters of "CIPHER:"; only the hexadecimal format must leave nothing
			// but uppercase hex digits after it.
			Assert.Equal(format == Mode.OUTPUTFORMAT.HEXADECIMAL, System.Text.RegularExpressions.Regex.IsMatch(cipher.Substring(7), "^[0-9A-F]+$"));
			// As the editor shows it: split into lines.
			string shown = Convertor.SplitStringByLength(cipher, 20);
			// Decrypting with default parameters works for hexadecimal input as well, so the
			// format is taken from the text itself.
			Assert.Equal(Text, Core.DecryptText(shown, Convertor.ToSecureString("right"), new EncryptParameters()));
			// A wrong password must raise an error rather than give back altered text.
			Assert.ThrowsAny<Exception>(() => Core.DecryptText(cipher, Convertor.ToSecureString("wrong"), parameters));
		}

		[Fact]
		public void SessionKeysLetEitherRecipientInThePersonalStoreDecrypt()
		{
			X509Certificate2 alice = TestHelpers.MakePersonal("Alice Keys", "alice.keys@example.org");
			X509Certificate2 bob = TestHelpers.MakePersonal("Bob Keys", "bob.keys@example.org");
			X509Certificate2 stranger = new X509Certificate2(TestHelpers.MakeCertificate("Stranger", "stranger@example.org").Cer);
			string key = Convert.ToBase64String(new byte[32] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32 });

			// Each recipient in turn is listed after a stranger made only from a .cer, so
			// decryption must look past an entry it cannot use.
			foreach (X509Certificate2 recipient in new[] { alice, bob })
			{
				// The recipient is copied from its raw data, which carries no private key, so
				// decryption has to find the key in the personal store.
				SessionKeysParameters parameters = new SessionKeysParameters
				{
					EncryptionKey = Convertor.ToSecureString(key),
					RecipientCertificates = new X509Certificate2Collection(new[] { stranger, new X509Certificate2(recipient.RawData) })
				};
				string sessionKeys = "";
				string cipher = Core.EncryptTextSessionKey(Text, parameters, ref sessionKeys);

				// The session keys list the recipients in the order given, each by serial, so the
				// stranger comes first.
				Assert.StartsWith("ENKEY:" + stranger.SerialNumber + ":", sessionKeys);
				// One usable recipient anywhere in the list is enough for the check to pass.
				Assert.True(Core.IsCanDecryptSessionKey(sessionKeys));
				string shownKeys = Convertor.SplitStringByLength(sessionKeys, 64);
				// Both the cipher and the keys are split into 64-character lines before
				// decryption, as pasted text would be.
				Assert.Equal(Text, Core.DecryptTextSessionKey(Convertor.SplitStringByLength(cipher, 64), new SessionKeysParameters { SessionKeys = shownKeys }));
			}

			string forNobody = "";
			Core.EncryptTextSessionKey(Text, new SessionKeysParameters { EncryptionKey = Convertor.ToSecureString(key), RecipientCertificates = new X509Certificate2Collection(stranger) }, ref forNobody);
			// With no recipient whose key is in the personal store, nothing can be decrypted; text
			// without the marker is refused as well.
			Assert.False(Core.IsCanDecryptSessionKey(forNobody));
			Assert.False(Core.IsCanDecryptSessionKey("not keys"));
		}

		[Fact]
		public void PersonalKeyThatMonosStoreLosesStillDecryptsAndSigns()
		{
			X509Certificate2 saved = TestHelpers.MakePersonal("Zed Zero", "zed@example.org", true);
			// The copy read back from the personal store is the one used for signing below.
			X509Certificate2 fromStore = StoreHelper.StoreGetPersonalBySerial(saved.SerialNumber);
			string sessionKeys = "";
			string cipher = Core.EncryptTextSessionKey(Text, new SessionKeysParameters
			{
				EncryptionKey = Convertor.ToSecureString(Convert.ToBase64String(new byte[32])),
				RecipientCertificates = new X509Certificate2Collection(new X509Certificate2(saved.RawData))
			}, ref sessionKeys);

			Assert.True(Core.IsCanDecryptSessionKey(sessionKeys));
			Assert.Equal(Text, Core.DecryptTextSessionKey(cipher, new SessionKeysParameters { SessionKeys = sessionKeys }));
			// Verification gets empty parameters, so the signer must be found from the serial in
			// the signature.
			Assert.True(Core.VerifyTextSignature(Text, Core.SignText(Text, new SignParameters { SignCertificate = fromStore }), new SignParameters()));
		}

		[Fact]
		public void SignedTextVerifiesUntilItChangesAndOnlyWithAKnownSigner()
		{
			X509Certificate2 signer = TestHelpers.MakePersonal("Sam Signer", "sam@example.org");
			string signature = Core.SignText(Text, new SignParameters { Format = Mode.OUTPUTFORMAT.HEXADECIMAL, SignCertificate = signer });

			// The signature text is the SIGN: marker, the signer's serial, another colon, then the
			// data.
			Assert.StartsWith("SIGN:" + signer.SerialNumber + ":", signature);
			Assert.True(Core.VerifyTextSignature(Text, Convertor.SplitStringByLength(signature, 30), new SignParameters()));
			// Changing letters changes the text, so the old signature must fail.
			Assert.False(Core.VerifyTextSignature(Text.Replace('n', 'm'), signature, new SignParameters()));
			Assert.False(Core.VerifyTextSignature(Text, "just text", new SignParameters()));
			// Base64 signature data cut short does not decode.
			string base64 = Core.SignText(Text, new SignParameters { SignCertificate = signer });
			// A cut signature makes verification return false instead of throwing.
			Assert.False(Core.VerifyTextSignature(Text, base64.Substring(0, base64.Length - 3), new SignParameters()));

			// Loaded straight from the PFX and never saved to a store, so its signatures have no
			// known signer.
			X509Certificate2 unknown = new X509Certificate2(TestHelpers.MakeCertificate("Nobody Known", "nobody@example.org").Pfx, TestHelpers.PfxPassword, X509KeyStorageFlags.Exportable);
			string unknownSignature = Core.SignText(Text, new SignParameters { SignCertificate = unknown });
			Assert.False(Core.VerifyTextSignature(Text, unknownSignature, new SignParameters()));
			// Raw data alone has no private key, so signing must throw.
			Assert.ThrowsAny<Exception>(() => Core.SignText(Text, new SignParameters { SignCertificate = new X509Certificate2(unknown.RawData) }));
		}
	}
}
