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
		/// Compares fixed-length prefixes of text. Strings shorter than the prefix length throw.
		/// Anything that matches no prefix is treated as PLAIN.
		/// </summary>
		public static Objects.TYPE GetObjectType(string text)
		{
			if (text.Substring(0, 7) == "CIPHER")
				return Objects.TYPE.CIPHER;
			else if (text.Substring(0, 7) == "CIPHERRJN")
				return Objects.TYPE.CIPHER3DES;
			else if (text.Substring(0, 4) == "CERT")
				return Objects.TYPE.CERTIFICATE;
			else if (text.Substring(0, 6) == "ENKEY")
				return Objects.TYPE.ENKEYS;
			else if (text.Substring(0, 4) == "SIGN")
				return Objects.TYPE.SIGNATURE;
			else
				return Objects.TYPE.PLAIN;
		}
	}
}
