using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Pelteza.Certificates.Helper;
using Pelteza.Helper;

namespace Pelteza.Cryptography
{
	public class EncryptParameters
	{
		public Mode.OUTPUTFORMAT Format;
	}

	public class SessionKeysParameters
	{
		/// <summary>
		/// Base64 of the 32-byte session key.
		/// </summary>
		public SecureString EncryptionKey;
		public X509Certificate2Collection RecipientCertificates;
		public string SessionKeys;
	}

	public class SignParameters
	{
		public Mode.OUTPUTFORMAT Format;
		public X509Certificate2 SignCertificate;
	}

	/// <summary>
	/// Protects text. Results are a marker and colon-separated parts: "CIPHER:data",
	/// "ENKEY:serial:key[:serial:key...]" and "SIGN:serial:signature". Line breaks and spaces in
	/// a protected text are ignored, and its data is read as hexadecimal when it holds hex digits
	/// only, else as Base64.
	/// </summary>
	public static class Core
	{
		private const int SALT_SIZE = 16;
		private const int KEY_SIZE = 32;
		private const int ITERATIONS = 10000;

		/// <summary>
		/// CIPHER: + encode(salt, IV, AES-256-CBC of the UTF-8 text) with the key derived from the
		/// password by PBKDF2.
		/// </summary>
		public static string EncryptText(string plainText, SecureString password, EncryptParameters parameters)
		{
			byte[] salt = RandomBytes(SALT_SIZE);
			using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Convertor.ToUnsecureString(password), salt, ITERATIONS))
				return Markers.CIPHER + ":" + Encode(Concat(salt, Encrypt(plainText, kdf.GetBytes(KEY_SIZE))), parameters.Format);
		}

		/// <summary>
		/// A wrong password throws.
		/// </summary>
		public static string DecryptText(string cipherText, SecureString password, EncryptParameters parameters)
		{
			byte[] data = Decode(Parts(cipherText, Markers.CIPHER, 2)[1]);
			byte[] salt = new byte[SALT_SIZE];
			Array.Copy(data, salt, SALT_SIZE);
			using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Convertor.ToUnsecureString(password), salt, ITERATIONS))
				return Decrypt(data, SALT_SIZE, kdf.GetBytes(KEY_SIZE));
		}

		/// <summary>
		/// Encrypts with the session key of the parameters and wraps that key for each recipient
		/// certificate into sessionKeys.
		/// </summary>
		public static string EncryptTextSessionKey(string plainText, SessionKeysParameters parameters, ref string sessionKeys)
		{
			byte[] key = Convert.FromBase64String(Convertor.ToUnsecureString(parameters.EncryptionKey));
			StringBuilder keys = new StringBuilder(Markers.SESSIONKEYS);
			foreach (X509Certificate2 certificate in parameters.RecipientCertificates)
			{
				using (RSA rsa = certificate.GetRSAPublicKey())
					keys.Append(":" + certificate.SerialNumber + ":" + Convert.ToBase64String(rsa.Encrypt(key, RSAEncryptionPadding.Pkcs1)));
			}

			string cipherText = Markers.CIPHER + ":" + Convert.ToBase64String(Encrypt(plainText, key));
			sessionKeys = keys.ToString();
			return cipherText;
		}

		/// <summary>
		/// True when a serial number in the session keys names a personal certificate with a
		/// private key.
		/// </summary>
		public static bool IsCanDecryptSessionKey(string sessionKeys)
		{
			try
			{
				string wrappedKey;
				using (RSA rsa = FindSessionKey(sessionKeys, out wrappedKey))
					return rsa != null;
			}
			catch
			{
				return false;
			}
		}

		public static string DecryptTextSessionKey(string cipherText, SessionKeysParameters parameters)
		{
			string wrappedKey;
			byte[] key;
			using (RSA rsa = FindSessionKey(parameters.SessionKeys, out wrappedKey))
			{
				if (rsa == null)
					throw new CryptographicException(Resources.ERROR_STORE_GETCERT);
				key = rsa.Decrypt(Convert.FromBase64String(wrappedKey), RSAEncryptionPadding.Pkcs1);
			}
			return Decrypt(Decode(Parts(cipherText, Markers.CIPHER, 2)[1]), 0, key);
		}

		/// <summary>
		/// SIGN: + signer serial + : + encode(RSA SHA-256 signature of the UTF-8 text).
		/// </summary>
		public static string SignText(string plainText, SignParameters parameters)
		{
			X509Certificate2 certificate = parameters.SignCertificate;
			using (RSA rsa = certificate == null ? null : StoreHelper.StoreGetPrivateKey(certificate))
			{
				if (rsa == null)
					throw new CryptographicException(string.Format(Resources.ERROR_NOT_SECRETKEY, certificate == null ? "" : certificate.SerialNumber));
				return Markers.SIGNATURE + ":" + certificate.SerialNumber + ":" +
					Encode(rsa.SignData(Encoding.UTF8.GetBytes(plainText), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1), parameters.Format);
			}
		}

		/// <summary>
		/// The signer is looked up by serial in the address book, then in the personal store. A
		/// text that is not a signature, signature data that does not decode, or an unknown signer,
		/// gives false.
		/// </summary>
		public static bool VerifyTextSignature(string plainText, string signature, SignParameters parameters)
		{
			string[] parts;
			byte[] signed;
			try
			{
				parts = Parts(signature, Markers.SIGNATURE, 3);
				signed = Decode(parts[2]);
			}
			catch (FormatException)
			{
				return false;
			}

			X509Certificate2 certificate = StoreHelper.StoreGetAddressBookBySerial(parts[1]) ?? StoreHelper.StoreGetPersonalBySerial(parts[1]);
			if (certificate == null)
				return false;

			using (RSA rsa = certificate.GetRSAPublicKey())
				return rsa.VerifyData(Encoding.UTF8.GetBytes(plainText), signed, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		}

		/// <summary>
		/// Returns the private key of the personal certificate that one of the session keys was
		/// made for, and that session key; null when there is none.
		/// </summary>
		private static RSA FindSessionKey(string sessionKeys, out string wrappedKey)
		{
			string[] parts = Parts(sessionKeys, Markers.SESSIONKEYS, 3);
			for (int i = 1; i + 1 < parts.Length; i += 2)
			{
				X509Certificate2 certificate = StoreHelper.StoreGetPersonalBySerial(parts[i]);
				RSA rsa = certificate == null ? null : StoreHelper.StoreGetPrivateKey(certificate);
				if (rsa != null)
				{
					wrappedKey = parts[i + 1];
					return rsa;
				}
			}
			wrappedKey = null;
			return null;
		}

		/// <summary>
		/// Splits a protected text without its white space; the first part must be the marker.
		/// </summary>
		private static string[] Parts(string text, string marker, int minParts)
		{
			string[] parts = Regex.Replace(text ?? "", @"\s", "").Split(':');
			if (parts.Length < minParts || parts[0] != marker)
				throw new FormatException(marker);
			return parts;
		}

		/// <summary>
		/// Hexadecimal or Base64 by the output format.
		/// </summary>
		public static string Encode(byte[] data, Mode.OUTPUTFORMAT format)
		{
			return format == Mode.OUTPUTFORMAT.HEXADECIMAL ? Convertor.BytesToHex(data) : Convertor.BytesToBase64(data);
		}

		/// <summary>
		/// Data of hex digits only is hexadecimal, other data Base64.
		/// </summary>
		public static byte[] Decode(string data)
		{
			return Regex.IsMatch(data, "^[0-9A-Fa-f]+$") ? Convertor.HexToBytes(data) : Convertor.BytesFromBase64(data);
		}

		/// <summary>
		/// IV followed by the AES-256-CBC ciphertext of the UTF-8 text.
		/// </summary>
		private static byte[] Encrypt(string plainText, byte[] key)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					byte[] plain = Encoding.UTF8.GetBytes(plainText);
					return Concat(aes.IV, encryptor.TransformFinalBlock(plain, 0, plain.Length));
				}
			}
		}

		private static string Decrypt(byte[] data, int offset, byte[] key)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(data, offset, iv, 0, iv.Length);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					int start = offset + iv.Length;
					// A strict decoder makes a wrong key fail even when the padding happens to fit.
					return new UTF8Encoding(false, true).GetString(decryptor.TransformFinalBlock(data, start, data.Length - start));
				}
			}
		}

		private static byte[] RandomBytes(int size)
		{
			byte[] bytes = new byte[size];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
				rng.GetBytes(bytes);
			return bytes;
		}

		private static byte[] Concat(byte[] first, byte[] second)
		{
			byte[] result = new byte[first.Length + second.Length];
			Buffer.BlockCopy(first, 0, result, 0, first.Length);
			Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
			return result;
		}
	}
}
