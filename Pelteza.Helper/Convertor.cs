/*
 * Converts between the text and binary forms the library handles: hex and Base64 strings, packed
 * binary-coded decimal, SecureString and plain string, and a CMS blob wrapped as S/MIME text.
 * Every method is static and keeps no state, so calls can come in any order. Several methods
 * reject null or empty input with ArgumentNullException carrying a message from Resources.
 * CmsToSMIME relies on BytesToBase64 and SplitStringByLength to build its body, and SMIMEToCms
 * finds the Base64 encoding text and decodes whatever follows it.
 */
using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Pelteza.Helper
{
    public class Convertor
    {
        /// <summary>
        /// Convert Hexa string to nimber array
        /// </summary>
        /// <param name="strInput"></param>
        /// <returns></returns>
        public static byte[] HexToBytes(string strInput)
        {
            // Only the empty string is rejected here; spaces and line breaks are stripped before
            // decoding, so a formatted dump such as "0A 1f" becomes "0A1f" and yields {0x0A,
            // 0x1F}.
            if (strInput == "")
            {
                throw new ArgumentNullException(Resources.ERROR_SOURCESTRING_EMPTY);
            }

            strInput = strInput.Replace(Environment.NewLine, "");
            strInput = strInput.Replace(" ", "");

            int i = 0,j=0;
            // The length divides down and the loop needs two characters left, so an odd trailing
            // character is dropped; Convert.ToByte with base 16 throws FormatException on any pair
            // that is not hex.
            byte[] bytes = new byte[strInput.Length / 2];
            while (strInput.Length > i+1)
            {
                //Deal with 2 char into byte
                bytes[j] = Convert.ToByte(strInput.Substring(i, 2), 16);

                i = i + 2;
                j++;
            }
            return bytes;
        }

        /// <summary>
        /// Convert bytes from array to Hexa string
        /// </summary>
        /// <param name="bytesInput"></param>
        /// <returns></returns>
        public static string BytesToHex(byte[] bytesInput)
        {
            // Each byte becomes two uppercase hex digits in array order, so {0x0A, 0xFF} gives
            // "0AFF" and the output is twice the input length.
            if ((bytesInput == null) || (bytesInput.Length == 0))
            {
                throw new ArgumentNullException(Resources.ERROR_SOURCEBYTES_EMPTY);
            }

            string strRet = "";
            for (int i = 0; (i <= bytesInput.GetUpperBound(0)); i++)
            {
                strRet = strRet + bytesInput[i].ToString("X2");
            }
            return strRet;
        }


        public static string BytesToBase64(byte[] bytesInput)
        {
            if ((bytesInput == null) || (bytesInput.Length == 0))
            {
                throw new ArgumentNullException(Resources.ERROR_SOURCEBYTES_EMPTY);
            }
            return Convert.ToBase64String(bytesInput);
        }

        public static byte[] BytesFromBase64(string stringInput)
        {
            // Null and empty are refused here; other invalid text fails inside
            // Convert.FromBase64String with FormatException.
            if (String.IsNullOrEmpty(stringInput))
            {
                throw new ArgumentNullException(Resources.ERROR_CONVERT_FROMBASE64_EMPTY);
            }
            return Convert.FromBase64String(stringInput);
        }

        public static string SplitStringByLength(string inputString, int lineSize)
        {
            if (inputString == null ||(inputString.Length == 0))
            {
                throw new ArgumentNullException(Resources.ERROR_SOURCESTRING_EMPTY);
            }
            // A lineSize of 1 to 9 or above 100 is rejected; zero means no splitting.
            if ((lineSize > 0 && lineSize < 10) || lineSize > 100)
            {
                throw new ArgumentNullException(Resources.ERROR_COUNT_ERROR);
            }

            //Check & return
            if (inputString.Contains(Environment.NewLine) || lineSize == 0)
            {
                // Text that already holds a line break is returned unchanged, as is any text when
                // lineSize is zero.
                return inputString;
            }
         
            StringBuilder encodeString = new StringBuilder();
            // Every chunk, the last one too, is followed by Environment.NewLine; 150 characters at
            // 64 per line give lines of 64, 64 and 22 characters plus a trailing line break.
            for (int i = 0; i < inputString.Length; i += lineSize)
            {
                if (i + lineSize <= inputString.Length)
                {
                    encodeString.AppendLine(inputString.Substring(i, lineSize));
                }
                else
                {
                    encodeString.AppendLine(inputString.Substring(i));
                }
            }
            return encodeString.ToString();
        }

        public static string TrimStringByLength(string inputString)
        {
            if (inputString == null || (inputString.Length == 0))
            {
                throw new ArgumentNullException(Resources.ERROR_SOURCESTRING_EMPTY);
            }

            //Remove spaces & new-line
            inputString = inputString.Replace(" ", "");
            // Only the exact Environment.NewLine sequence is removed; other line-break forms and
            // tabs stay in the result.
            inputString = inputString.Replace(Environment.NewLine, "");
            return inputString;
        }

        public static string BytesToBinaryCodedDecimal(bool isLittleEndian, params byte[] bytes)
        {
            // Each byte yields two decimal digits, high nibble first; an empty array returns an
            // empty string.
            StringBuilder result = new StringBuilder(bytes.Length * 2);

            // The flag only reverses byte order: {0x12, 0x34} gives "1234" normally and "3412"
            // when isLittleEndian is true.
            if (isLittleEndian)
            {
                for (int i = bytes.Length - 1; i >= 0; --i)
                {
                    byte b = bytes[i];
                    int dec1 = b >> 4;
                    int dec2 = b & 0x0F;

                    // A nibble above 9, as in 0x1A, is not a decimal digit, so the byte and its
                    // array index are reported.
                    if ((dec1 > 9) || (dec2 > 9))
                    {
                        throw new ArgumentException(String.Format(
                            "One of the argument bytes was not in binary-coded decimal format: byte[{0}] = 0x{1:X2}.",
                            i,
                            b));
                    }

                    result.Append(String.Format("{0}{1}", dec1, dec2));
                }
            }
            else
            {
                for (int i = 0; i < bytes.Length; ++i)
                {
                    byte b = bytes[i];
                    int dec1 = b >> 4;
                    int dec2 = b & 0x0F;

                    if ((dec1 > 9) || (dec2 > 9))
                    {
                        throw new ArgumentException(String.Format(
                            "One of the argument bytes was not in binary-coded decimal format: byte[{0}] = 0x{1:X2}.",
                            i,
                            b));
                    }

                    result.Append(String.Format("{0}{1}", dec1, dec2));
                }
            }
            return result.ToString();
        }

        public static byte[] ToBinaryCodedDecimal(bool isLittleEndian, string bcdString)
        {
            bool validInput = true;
            // Null or empty input fails this first check, and && then skips the regex, so it
            // reaches the ArgumentException below instead of a regex error; the pattern expects
            // pairs of ASCII digits such as "1234".
            validInput = validInput && !String.IsNullOrEmpty(bcdString);
            validInput = validInput && Regex.IsMatch(bcdString, "^([0-9]{2})+$");

            byte[] output;

            if (validInput)
            {
                char[] bcdChars = bcdString.ToCharArray();
                // Two characters pack into one byte with the first digit in the upper nibble, so
                // "1234" gives {0x12, 0x34}.
                int byteCount = bcdChars.Length / 2;
                output = new byte[byteCount];

                if (isLittleEndian)
                {
                    // Pairs are read from the end: for "1234", i = 0 takes characters 2 and 3 for
                    // 0x34 and i = 1 takes 0 and 1 for 0x12, giving {0x34, 0x12}, which
                    // BytesToBinaryCodedDecimal with the same flag turns back into "1234".
                    for (int i = 0; i < byteCount; ++i)
                    {
                        byte first = byte.Parse(bcdChars[2 * (byteCount - 1) - 2 * i].ToString());
                        byte second = byte.Parse(bcdChars[(2 * (byteCount - 1) - 2 * i) + 1].ToString());
                        output[i] = (byte)((first << 4) | second);
                    }
                }
                else
                {
                    for (int i = 0; i < byteCount; ++i)
                    {
                        byte first = byte.Parse(bcdChars[2 * i].ToString());
                        byte second = byte.Parse(bcdChars[2 * i + 1].ToString());
                        output[i] = (byte)((first << 4) | second);
                    }
                }
            }
            else
            {
                throw new ArgumentException(String.Format("Input string ({0}) was invalid.", bcdString));
            }
            return output;
        }

        /// <summary>
        /// Convert SecureString to string
        /// </summary>
        /// <param name="securePassword"></param>
        /// <returns></returns>
        public static string ToUnsecureString(SecureString securePassword)
        {
            if (securePassword == null)
            {
                // A null SecureString yields an empty string rather than an exception.
                return "";
            }
            IntPtr unmanagedString = IntPtr.Zero;

            try
            {
                // The secret is copied into an unmanaged Unicode buffer and read into a managed
                // string; the finally block zeroes and frees that buffer even if reading throws.
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        public static SecureString ToSecureString(string password)
        {
            // Characters are appended one by one and the result is left writable and undisposed,
            // so its lifetime belongs to the caller; a null password throws when the loop starts.
            SecureString secureString = new SecureString();

            foreach (char ch in password)
            {
                secureString.AppendChar(ch);
            }
            return secureString;
        }

        public static bool SecureStringEqual(SecureString secureString1, SecureString secureString2)
        {
            // Null arguments throw with the names "s1" and "s2" as written; unequal lengths return
            // false before either value is decrypted.
            if (secureString1 == null) throw new ArgumentNullException("s1");
            if (secureString2 == null) throw new ArgumentNullException("s2");
            if (secureString1.Length != secureString2.Length) return false;

            IntPtr ptr1 = IntPtr.Zero;
            IntPtr ptr2 = IntPtr.Zero;
            try
            {
                // Both values go to BSTRs and then to managed strings, and string.Equals compares
                // them ordinally and case-sensitively.
                ptr1 = Marshal.SecureStringToBSTR(secureString1);
                ptr2 = Marshal.SecureStringToBSTR(secureString2);

                var str1 = Marshal.PtrToStringBSTR(ptr1);
                var str2 = Marshal.PtrToStringBSTR(ptr2);

                return str1.Equals(str2);
            }
            finally
            {
                // Each BSTR is zeroed and freed only if it was allocated, so a failure on the
                // second conversion still releases the first.
                if (ptr1 != IntPtr.Zero) Marshal.ZeroFreeBSTR(ptr1);
                if (ptr2 != IntPtr.Zero) Marshal.ZeroFreeBSTR(ptr2);
            }
        }

        /// <summary>
        /// Change CMS format to S/MIME format
        /// </summary>
        /// <param name="cms"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string CmsToSMIME(byte[] cms, Cms.Type type)
        {
          
            // The message is built from Resources text: header, attachment line, an optional
            // content-type line, the encoding line, a blank line, then the Base64 body.
            string message = Resources.SMIME_HEADER + Environment.NewLine +
                string.Format(Resources.SMIME_ATTACHMENT, Resources.SMIME_FILE) + Environment.NewLine;

            //ATTACHMENT
            switch (type)
            {
                // Only Signed and Encrypted add a content-type line; every other Cms.Type,
                // including Signed64 and the SMIME variants, falls through with none.
                case Cms.Type.Signed:
                    message += (string.Format(Resources.SMIME_TYPE, Resources.SMIME_SIGNED_DATA, Resources.SMIME_FILE) + Environment.NewLine);
                    break;

                case Cms.Type.Encrypted:
                    message += (string.Format(Resources.SMIME_TYPE, Resources.SMIME_ENVELOPED_DATA, Resources.SMIME_FILE) + Environment.NewLine);
                    break;
            }

            //CONTENT
            message += (string.Format(Resources.SMIME_ENCODING, Resources.SMIME_BASE64)) + Environment.NewLine + Environment.NewLine;

            // BytesToBase64 rejects an empty cms; its output holds no line break, so
            // SplitStringByLength always wraps it into 64-character lines, and two more line
            // breaks end the message.
            message += (SplitStringByLength(Convertor.BytesToBase64(cms), 64)) + Environment.NewLine + Environment.NewLine;
           
            return message;
        }

        public static byte[] SMIMEToCms(string smimeMessage)
        {
            // Without both marker strings the text is not treated as S/MIME, and null is returned
            // instead of an exception.
            if (!smimeMessage.Contains(Resources.SMIME_MARKER_1) ||
                !smimeMessage.Contains(Resources.SMIME_MARKER_2))
            {
                return null;
            }

            string valueForCheck = Resources.SMIME_BASE64;
            //Get length of string to remove.
            int lenght = smimeMessage.IndexOf(valueForCheck) + valueForCheck.Length;
            // Convert.FromBase64String skips whitespace, so the line breaks that CmsToSMIME
            // inserts and the trailing blank lines do not stop decoding.
            string cmsString = smimeMessage.Substring(lenght, smimeMessage.Length - lenght);

            //Convert back to CMS
            return Convert.FromBase64String(cmsString);
        }
    }
}
