/*
 * Holds enumerations that describe CMS message forms, each paired with binary, Base64 or S/MIME
 * encoding, and which certificates of a chain to include.
 */
using System;

namespace Pelteza.Helper
{
    public class Cms
    {

        /// <summary>
        /// Convertor.CmsToSMIME adds a content-type line only for Signed and Encrypted; other
        /// values get none.
        /// </summary>
        public enum Type
        {
            None,
            Signed,
            Signed64,
            SignedSMIME,
            Ensigned,
            Ensigned64,
            EnsignedSMIME,
            Encrypted,
            Encrypted64,
            EncryptedSMIME
        }

        public enum SignedType
        {
            None,
            Binary,
            BASE64,
            SMIME
        }

        public enum EncryptedType
        {
            None,
            Binary,
            BASE64,
            SMIME
        }

        public enum IncludeOptions
        {
            NONE,
            EXCLUDEROOT,
            ENDCERTONLY,
            WHOLECHAIN
        }
    }
}
