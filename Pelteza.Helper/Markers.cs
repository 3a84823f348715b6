
namespace Pelteza.Helper
{
	/// <summary>
	/// Markers used when working with unknown documents.
	/// </summary>
	public class Markers
	{
        /// <summary>
        /// Ciphertext as defined in Pelteza 1
        /// </summary>
        public const string CIPHER = "CIPHER";
        /// <summary>
        /// Ciphertext marker (RJN)
        /// </summary>
        public const string CIPHERRJN = "CIPHERRJN";
        /// <summary>
        /// Ciphertext as defined usgin GOST
        /// </summary>
        public const string CIPHERGOST = "CIPHERGOST";
        /// <summary>
        /// Defines a certificate in a document
        /// </summary>
        public const string CERTIFICATE = "CERT";
        /// <summary>
        /// Defines the session keys in a document
        /// </summary>
        public const string SESSIONKEYS = "ENKEY";
        /// <summary>
        /// defines a signature object in a document
        /// </summary>
        public const string SIGNATURE = "SIGN";
         /// <summary>
        /// defines a hash object in a document
        /// </summary>
        public const string HASH = "HASH";
	}
}
