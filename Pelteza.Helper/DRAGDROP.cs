using System.Windows.Forms;

namespace Pelteza.Helper
{
	/// <summary>
	/// Drag and drop definitions.
	/// </summary>
	public class DRAGDROP
	{
		/// <summary>
		/// Instances carry no state; the class only groups the DRAGTYPE enum. Its members take
		/// implicit values from 0 (SERIAL) to 11 (UNKNOWN), so inserting or reordering members
		/// changes the numeric value of every later member.
		/// </summary>
		public DRAGDROP()
		{
		}
        /// <summary>
        /// drag and drop types
        /// </summary>
        public enum DRAGTYPE 
        {
            /// <summary>
            /// serial number of a certificate
            /// </summary>
            SERIAL,
            /// <summary>
            /// filename
            /// </summary>
            FILENAME, 
            /// <summary>
            /// certificate file
            /// </summary>
            CERTIFICATEFILE, 
            /// <summary>
            /// certificate URL
            /// </summary>
            CERTIFICATEURL,
            /// <summary>
            /// text file
            /// </summary>
            TEXTFILE, 
            /// <summary>
            /// unencrypted text
            /// </summary>
            PLAINTEXT, 
            /// <summary>
            /// encrypted text
            /// </summary>
            CIPHERTEXT, 
            /// <summary>
            /// signed text or file
            /// </summary>
            SIGNATURE, 
            /// <summary>
            /// encrypted session keys
            /// </summary>
            SESSIONKEYS, 
            /// <summary>
            /// certificate
            /// </summary>
            CERTIFICATE, 
            /// <summary>
            /// a certificate store
            /// </summary>
            STORAGE,
            /// <summary>
            /// unknown content
            /// </summary>
            UNKNOWN
        }
    }
}
