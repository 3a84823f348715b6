using System;

namespace Pelteza.Helper
{
	public class ProtectedMedia
	{
		/// <summary>
		/// The values 1 to 4 line up with ProtectedImages.Type.
		/// </summary>
		public enum Type : int
		{
			MEDIA_NONE = 0,
			MEDIA_SOURCE = 1 ,
			MEDIA_SIGNEDONLY = 2 ,		//!< Signed Only
			MEDIA_ENSIGNED =  3 ,		//!< Encrypted and signed
			MEDIA_ENCRYPTED = 4 ,		//!< Encrypted
		}

	}
}
