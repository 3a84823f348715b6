/*
 * Copies a byte array into a new array of equal length, one element at a time.
 */
using System;

namespace Pelteza.Helper
{
    public class BufferHelper
    {
	    public static byte[] Copy(byte[] source)
	    {
		    byte[] byte_dest = null;
           
		    try
		    {
			    byte_dest = new byte[source.Length];
                for (int i = 0; i < source.Length; i++)
                {
				    byte_dest[i] = source[i];
			    }
		    }
		    catch (Exception ex)
		    {		       
			    // A null source surfaces here as a plain Exception that keeps only the original
			    // message.
			    throw new Exception(ex.Message);
		    }
		    return byte_dest;
	    }
    }
}
