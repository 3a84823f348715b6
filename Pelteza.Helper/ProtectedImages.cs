/*
 * Enumerates the protection states of an image with explicit values, from none (0) to encrypted
 * (4).
 */
using System;

namespace Pelteza.Helper
{
    public class ProtectedImages
	{
		public enum Type : int
		{
			IMAGE_NONE = 0,
			IMAGE_SOURCE = 1,
			IMAGE_SIGNEDONLY = 2,
			IMAGE_ENSIGNED = 3,
			IMAGE_ENCRYPTED = 4,
		}	

	}
}
