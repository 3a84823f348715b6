using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Pelteza.Certificates.Helper
{
	/// <summary>
	/// Reads and writes the certificate stores: the personal store (My) holds one's own
	/// certificates with their private keys, the address book (AddressBook) those of friends.
	/// Without an X509Store argument the current user's stores are used.
	/// </summary>
	public static class StoreHelper
	{
		public static X509Certificate2Collection StoreGetCertificates(X509Store store)
		{
			try
			{
				store.Open(OpenFlags.ReadOnly);
				return new X509Certificate2Collection(store.Certificates);
			}
			catch (Exception ex)
			{
				throw new Exception(Resources.ERROR_STORE_GETLIST + " " + ex.Message);
			}
			finally
			{
				store.Close();
			}
		}

		/// <summary>
		/// Returns null when the store holds no certificate with this serial number.
		/// </summary>
		public static X509Certificate2 StoreGetBySerial(X509Store store, string serial)
		{
			if (string.IsNullOrEmpty(serial))
				throw new ArgumentNullException(Resources.ERROR_SERIAL_EMPTY);

			X509Certificate2Collection found = StoreGetCertificates(store).Find(X509FindType.FindBySerialNumber, serial, false);
			return found.Count > 0 ? found[0] : null;
		}

		/// <summary>
		/// Looks in the personal store first, then in the address book.
		/// </summary>
		public static X509Certificate2 StoreGetBySerial(string serial)
		{
			return StoreGetPersonalBySerial(serial) ?? StoreGetAddressBookBySerial(serial);
		}

		public static X509Certificate2 StoreGetPersonalBySerial(string serial)
		{
			return StoreGetBySerial(new X509Store(StoreName.My, StoreLocation.CurrentUser), serial);
		}

		public static X509Certificate2 StoreGetAddressBookBySerial(string serial)
		{
			return StoreGetBySerial(new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser), serial);
		}

		public static bool StoreIsInPersonal(X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);

			return StoreGetPersonalBySerial(certificate.SerialNumber) != null;
		}

		/// <summary>
		/// Saves one's own certificate with its private key, which stays readable from the store.
		/// </summary>
		public static void StoreSaveCertificateInPersonal(X509Certificate2 certificate)
		{
			if (StoreIsInPersonal(certificate))
				throw new Exception(Resources.ERROR_MYCERT_EXIST);

			try
			{
				if (certificate.HasPrivateKey)
				{
					// Mono's store keeps only the public certificate; it loads the private key
					// back from the key container named after the certificate's hash. The key is
					// stored first, so that the certificate is never read without it.
					using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(KeyContainer(certificate)))
					{
						// Imported first: setting PersistKeyInCsp saves the key the provider holds then.
						rsa.ImportParameters(((RSA)certificate.PrivateKey).ExportParameters(true));
						rsa.PersistKeyInCsp = true;
					}
				}
				StoreSave(new X509Store(StoreName.My, StoreLocation.CurrentUser), certificate);
			}
			catch (Exception ex)
			{
				throw new Exception(Resources.ERROR_MYCERT_SAVE + " " + ex.Message);
			}
		}

		/// <summary>
		/// The private key of a personal certificate: Mono's store gives some certificates back
		/// without it (a key part that starts with a zero byte), while its key container still
		/// holds it. Null when there is none.
		/// </summary>
		public static RSA StoreGetPrivateKey(X509Certificate2 certificate)
		{
			RSA rsa = certificate.GetRSAPrivateKey();
			if (rsa != null)
				return rsa;

			CspParameters parameters = KeyContainer(certificate);
			parameters.Flags = CspProviderFlags.UseExistingKey;
			try
			{
				return new RSACryptoServiceProvider(parameters);
			}
			catch (CryptographicException)
			{
				return null;
			}
		}

		// The key container in which Mono's store looks for a certificate's private key
		private static CspParameters KeyContainer(X509Certificate2 certificate)
		{
			CspParameters parameters = new CspParameters();
			parameters.KeyContainerName = Mono.Security.Cryptography.CryptoConvert.ToHex(new Mono.Security.X509.X509Certificate(certificate.RawData).Hash);
			return parameters;
		}

		public static void StoreSaveCertificateInAddressBook(X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
			if (StoreGetAddressBookBySerial(certificate.SerialNumber) != null)
				throw new Exception(Resources.ERROR_FRIENDCERT_EXIST);

			try
			{
				StoreSave(new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser), certificate);
			}
			catch (Exception ex)
			{
				throw new Exception(Resources.ERROR_FRIENDCERT_SAVE + " " + ex.Message);
			}
		}

		private static void StoreSave(X509Store store, X509Certificate2 certificate)
		{
			store.Open(OpenFlags.ReadWrite);
			try
			{
				store.Add(certificate);
			}
			finally
			{
				store.Close();
			}
		}
	}
}
