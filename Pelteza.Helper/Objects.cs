using System;

namespace Pelteza.Helper
{
	public class Objects
	{
		public enum TYPE : int
		{
			PLAIN = 0,			//!< нет формирования объекта, открытый текст
			CIPHER ,			//!< шифрованный объект
			CIPHER3DES,			//!< 3DES шифрованный объект
			SIGNATURE ,			//!< объект с присоединенной подписью
			ENKEYS,				//!< ключи шифрования
			CERTIFICATE			//!< сертификаты
		};

		/// <summary>
		/// Compares the markers with the start of text, the longer CIPHERRJN before CIPHER.
		/// Anything that matches no marker is treated as PLAIN.
		/// </summary>
		public static Objects.TYPE GetObjectType(string text)
		{
			if (text.StartsWith(Markers.CIPHERRJN, StringComparison.Ordinal))
				return Objects.TYPE.CIPHER3DES;
			else if (text.StartsWith(Markers.CIPHER, StringComparison.Ordinal))
				return Objects.TYPE.CIPHER;
			else if (text.StartsWith(Markers.CERTIFICATE, StringComparison.Ordinal))
				return Objects.TYPE.CERTIFICATE;
			else if (text.StartsWith(Markers.SESSIONKEYS, StringComparison.Ordinal))
				return Objects.TYPE.ENKEYS;
			else if (text.StartsWith(Markers.SIGNATURE, StringComparison.Ordinal))
				return Objects.TYPE.SIGNATURE;
			else
				return Objects.TYPE.PLAIN;
		}
	}
}
