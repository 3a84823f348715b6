/// CERTIFICATE.HELPER.CS
///  - Used to manipulate X509Certicates.
///  - Contain many functions
///  - Used MAPI for CertificatesSendByEmail


using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Security;
using System.IO;
using Pelteza.Helper;
using Pelteza.MAPI.Helper;


namespace Pelteza.Certificates.Helper
{
    /// <summary>
    /// Stateless static helpers. Subject fields are read by splitting the
    /// distinguished-name text, not by parsing it, so the slicing below depends on how .NET formats
    /// the Name text.
    /// </summary>
    public class CertificateHelper
    {

        /// <summary>
        ///   Used to get CERTIFICATE OWNER NAME
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   A string contain certificate's owner name.
        /// </returns>
        
        public static string GetCertificateOwnerName(X509Certificate2 certificate)
        {
            string ownerName = null;
            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }
            string[] subjectParts = SubjectParts(certificate);
            foreach (string part in subjectParts)
            {
                if (part.StartsWith("CN="))
                {
                    // The trimmed segment after CN=, wherever it stands: "CN=Test User" gives
                    // "Test User". The first segment starting with CN= wins; null when none does.
                    ownerName = part.Substring(3);
                    break;
                }
            }
            return ownerName;
        }

        // The comma-separated parts of the subject name, each without the spaces around it
        private static string[] SubjectParts(X509Certificate2 certificate)
        {
            return Array.ConvertAll(certificate.SubjectName.Name.Split(','), part => part.Trim());
        }

        /// <summary>
        ///   Used to get CERTIFICATE OWNER EMAIL
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   A string contain certificate's owner email.
        /// </returns>
        
        public static string GetCertificateEmail(X509Certificate2 certificate)
        {
            string ownerEmail = null;
            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }
            string[] subjectParts = SubjectParts(certificate);
            // move to email;
            foreach (string part in subjectParts)
            {
                if (part.StartsWith("E="))
                {
                    ownerEmail = part.Substring(2);
                    break;
                }
            }
            return ownerEmail;
        }

        /// <summary>
        ///   Used to get CERTIFICATE OWNER ADDRESS
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   A string contain certificate's owner address. In form "locality, province, country"
        /// </returns>

        public static string GetCertificateAddress(X509Certificate2 certificate)
        {
            string local = "";
            string province = "";
            string country = "";

            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }
            string[] subjectParts = SubjectParts(certificate);
            foreach (string part in subjectParts)
            {
                // Same slicing as the e-mail: "L=Paris" gives "Paris". All three tests run on
                // every segment, and a later match overwrites an earlier one.
                if (part.StartsWith("L="))
                {
                    local = part.Substring(2);
                }
                if (part.StartsWith("S="))
                {
                    province = part.Substring(2);
                }
                if (part.StartsWith("C="))
                {
                    country = part.Substring(2);
                }
            }

            // Parts are joined with bare commas and missing parts stay empty: only a locality
            // gives "Paris,,"; none gives ",,".
            return local + "," + province + "," + country ;
        }
                
        /// <summary>
        ///   Used to get CERTIFICATE ISSUER NAME
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   A string contain certificate's issuer name.
        /// </returns>
        
        public static string GetCertificateIssuerName(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }
            // The issuer's common name: "C=US, O=Org, CN=Root CA" gives "Root CA".
            return certificate.GetNameInfo(X509NameType.SimpleName, true);
        }

        /// <summary>
        ///   Used to get CERTIFICATE KEYUSAGE
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   A string contain certificate's key usage.
        /// </returns>
        
        public static string GetCertificateKeyUsage(X509Certificate2 certificate)
        {
            string keyUse = "";
            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }

            // Searching key usage
            foreach (X509Extension extension in certificate.Extensions)
            {
                // Search the enhanced key usage extension.
                if (extension.Oid.Value.ToString() == "2.5.29.37")
                {
                    X509EnhancedKeyUsageExtension enh = (X509EnhancedKeyUsageExtension)extension;
                    OidCollection oids = enh.EnhancedKeyUsages;
                    foreach (Oid val in oids)
                    {
                        // Names are appended with no separator: Client Authentication and Secure
                        // Email give "Client AuthenticationSecure Email". An OID without a
                        // friendly name adds nothing; with no such extension the result is empty.
                        keyUse += val.FriendlyName;
                    }
                }
            }
            return keyUse;
        }


        ///<summary>
        ///  Used to show a certificate
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        
        public static void CertificateView(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }

            // Opens a modal dialog, so this needs an interactive desktop session and blocks until
            // it is closed.
            X509Certificate2UI.DisplayCertificate(certificate);
        }


        /// <summary>
        ///   Used to check can decrypt or not
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   true/false
        /// </returns>
        
        public static bool CertificateCheckForDecrypt(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                // return certificate not exist exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }
            // Only the presence of a private key is tested, not whether its usage permits
            // decryption.
            return certificate.HasPrivateKey;
        }

        
        /// <summary>
        /// Import certificate from file.
        /// </summary>
        /// <param name="fileName">
        ///   A string that is the name (with path) of file to import.
        ///   Available file: CER, PFX (have password if started import)
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>

        public static X509Certificate2 CertificateImportFromFile(string fileName)
        {
            // An empty name and a missing file both raise ArgumentNullException, not
            // FileNotFoundException.
            Boolean isPersonalCert = false;
            Boolean isOtherCert = false;
            X509Certificate2 cert = null;
            // Check input
            if (string.IsNullOrEmpty(fileName))
            {
                // return filename empty exception
                throw new ArgumentNullException(Resources.ERROR_FILENAME_EMPTY);
            }

            // check file exits or not?
            if (!File.Exists(fileName))
            {
                // return file not exist exception
                throw new ArgumentNullException(string.Format(Resources.ERROR_FILE_NOTEXIST, fileName));
            }

            // check file: isPersonal or isOther
            isPersonalCert = (System.IO.Path.GetExtension(fileName).ToUpper() == ("." + Resources.CERTFILE_EXT_PFX).ToUpper());
            isOtherCert = (System.IO.Path.GetExtension(fileName).ToUpper() == ("." + Resources.CERTFILE_EXT_CER).ToUpper());
            // Extensions are compared case-insensitively with the resource values; a file that is
            // neither PFX nor CER returns null without any error.
            if (isPersonalCert)
            {
                SecureString pass = Password.GetPassword(Resources.PSV_TITLE, Resources.PSW_NAME, 1, 256);
                // An empty password or Cancel (null) ends the PFX branch with a null result and no
                // message.
                if (pass != null && pass.Length > 0)
                {
                    try
                    {
                        // The constructor, since Mono's certificates are immutable and Import throws.
                        cert = new X509Certificate2(fileName, pass, X509KeyStorageFlags.Exportable);
                        TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, string.Format(Resources.LOG_INFO_IMPORT_PERSONAL, GetCertificateOwnerName(cert), cert.SerialNumber, fileName));
                    }
                    catch (Exception ex)
                    {
                        // return error import pfx
                        throw new Exception(Resources.ERROR_CERT_FROM_PFX + ex.Message);
                    }
                }
            }
            else if (isOtherCert)
            {
                // Unlike the PFX branch, a failing CER import is shown to the user and the method
                // returns null instead of throwing.
                try
                {
                    cert = new X509Certificate2(fileName);
                    TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, string.Format(Resources.LOG_INFO_IMPORT_OTHER, GetCertificateOwnerName(cert), cert.SerialNumber, fileName));
                }
                catch (Exception ex)
                {
                    // return error import cer
                    UserMessage.ErrorMessage(Resources.ERROR_CERT_FROM_CER + ex.Message );
                }
            }
            return cert;
        }

        /// <summary>
        /// Import certificate from fileNames list.
        /// </summary>
        /// <param name="fileNames">
        ///   A string array that is the list fullname (with path) of certificates to import.
        /// </param>
        /// <returns>
        ///   An X509Certificate2Collection.
        /// </returns>

        public static X509Certificate2Collection CertificatesListImport(string[] fileNames)
        {
            // Check input
            X509Certificate2Collection returnCerts = new X509Certificate2Collection();
            if ((fileNames == null) || (fileNames.Length == 0))
            {
                // return empty file list exception
                throw new ArgumentNullException(Resources.ERROR_FILELIST_EMPTY);
            }
            // The first file that throws ends the loop with an exception; certificates already
            // read are not returned.
            foreach (string fileName in fileNames)
            {
                try
                {
                    X509Certificate2 cert = CertificateImportFromFile(fileName);
                    // A null result (unrecognised extension, empty password, failed CER) reaches
                    // Add, which rejects null, so it also ends the list.
                    returnCerts.Add(cert);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Resources.ERROR_CERT_FROM_FILE, System.IO.Path.GetFileName(fileName), fileName, ex.Message));
                }
            }
            return returnCerts;
        }

        /// <summary>
        /// Import certificate from Base64 String
        /// </summary>
        /// <param name="Certificate">
        ///   A string that is certificate.
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>
        
        public static X509Certificate2 CertificateImport(string certificate)
        {
            byte[] certData = null;

            // Check input
            if (string.IsNullOrEmpty(certificate))
            {
                // return empty certificate exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }

            // FromBase64String
            try
            {
                // Decoding ignores whitespace, so a whitespace-only string decodes to zero bytes
                // and the method returns null below.
                certData = Convert.FromBase64String(certificate);
            }
            catch (Exception ex)
            {
                // return FromBase64String exception
                throw new Exception(Resources.ERROR_FROM_BASE64 + ex.Message);
            }

            // Import certificate
            if ((certData != null) && (certData.Length > 0))
            {
                return CertificateImport(certData);
            }
            else return null;
        }

        /// <summary>
        /// Import certificate (.cer) from binary data (Byte[]).
        /// </summary>
        /// <param name="Certificate">
        ///   amn array of bytes that is certificate (.cer) data.
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>

        public static X509Certificate2 CertificateImport(byte[] certificate)
        {
            X509Certificate2 returnCert = null;
            // Check input
            if ((certificate == null) || (certificate.Length == 0))
            {
                // return empty certificate exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }

            // Import certificate
            try
            {
                // Any failure is replaced by ERROR_CERT_IMPORT; the underlying exception's message
                // is not kept.
                returnCert = new X509Certificate2(certificate);
                
            }
            catch
            {
                // return import certificate exception
                throw new Exception(Resources.ERROR_CERT_IMPORT);
            }
            return returnCert;
        }
       
        /// <summary>
        /// Import personal (cert/key)certificate from Base64 string.
        /// </summary>
        /// <param name="Certificate">
        ///   A string that is certificate handler.
        /// </param>
        /// <param name="password">
        ///   A SecureString that is certificate password.
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>

        public static X509Certificate2 CertificateImportPersonal(string certificate, SecureString password)
        {
            byte[] certData = null;

            // Check input
            if (string.IsNullOrEmpty(certificate))
            {
                // return empty certificate exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }

            // FromBase64String
            try
            {
                // As in CertificateImport, whitespace-only input decodes to zero bytes and yields
                // null.
                certData = Convert.FromBase64String(certificate);
            }
            catch (Exception ex)
            {
                // return FromBase64String exception
                throw new Exception(Resources.ERROR_FROM_BASE64 + ex.Message);
            }

            // Import certificate
            if ((certData != null) && (certData.Length > 0))
            {
                return CertificateImportPersonal(certData, password);
            }
            else return null;
        }

        /// <summary>
        /// Import personal (pfx/key) certificate  from binary data (Byte[]).
        /// </summary>
        /// <param name="Certificate">
        ///   An array of bytes that  is certificate handler data.
        /// </param>
        /// <param name="password">
        ///   A SecureString that is certificate password.
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>

        public static X509Certificate2 CertificateImportPersonal(byte[] certificate, SecureString password)
        {
            X509Certificate2 returnCert = null;
            // Check input
            if ((certificate == null) || (certificate.Length == 0))
            {
                // return empty certificate exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }

            // Null is rejected, but an empty SecureString passes and is tried as the password.
            if (password == null)
            {
                // return empty password exception
                throw new ArgumentNullException(Resources.ERROR_PASSWORD_EMPTY);
            }
            
            // Import certificate
            try
            {
                // A wrong or empty password makes this constructor throw; the empty catch keeps
                // returnCert null so the user is asked for the password below.
                try
                {
                    // Exportable lets the private key be written out again later;
                    // CertificateChangePassword relies on it when it exports a PFX under the new
                    // password.
                    returnCert = new X509Certificate2(certificate, password, X509KeyStorageFlags.Exportable);
                }
                catch { }
                if (returnCert == null)
                {
                    SecureString pass = Password.GetPassword(Resources.PSV_TITLE, Resources.PSW_NAME, 1, 256);
                    // An empty entry or Cancel leaves returnCert null, which the caller receives
                    // as null rather than as an exception.
                    if (pass != null && pass.Length > 0)
                    {
                        try
                        {
                            // Exportable as the first try, so that CertificateChangePassword can
                            // export a certificate obtained here under the new password.
                            returnCert = new X509Certificate2(certificate, pass, X509KeyStorageFlags.Exportable);
                        }
                        catch (Exception ex)
                        {
                            // return error import pfx
                            UserMessage.ErrorMessage(Resources.ERROR_CERT_FROM_PFX + ex.Message);
                        }
                    }
                }

            } catch {
                // return import certificate exception
                throw new Exception(Resources.ERROR_CERT_IMPORT);
            }
            return returnCert;
         
        }

        /// <summary>
        /// Download certificate from URL.
        /// </summary>
        /// <param name="url">
        ///   A string that is url of certificate.
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>
       
        public static X509Certificate2 CertificateDownload(string url)
        {
            // Check input
            if (string.IsNullOrEmpty(url))
            {
                // return empty url exception
                throw new ArgumentNullException(Resources.ERROR_URL_EMPTY);
            }

            // Create url
            try
            {
                // A relative or malformed address makes the Uri constructor throw, also wrapped
                // with MSG_ERROR_URL. Failures from the Uri overload already start with that
                // prefix, so they arrive with it twice.
                Uri uri = new Uri(url);
                return CertificateDownload(uri);
            }
            catch(Exception ex)
            {
                // return url error exception
                throw new Exception(Resources.MSG_ERROR_URL + ex.Message);
            }
        }

        /// <summary>
        /// Download certificate from URI.
        /// </summary>
        /// <param name="uri">
        ///   A url that is url of certificate.
        /// </param>
        /// <returns>
        ///   An X509Certificate2.
        /// </returns>

        public static X509Certificate2 CertificateDownload(Uri url)
        {
            // Check input
            if (url == null || string.IsNullOrEmpty(url.ToString()) )
            {
                // return empty url exception
                throw new ArgumentNullException(Resources.ERROR_URI_EMPTY);
            }

            // DownloadFile overwrites any earlier file of the same name in the temp folder.
            try
            {
                // The last path segment names the temp file, and its extension decides CER or PFX
                // handling: ".../certs/user.cer" gives "user.cer"; a segment with neither
                // extension makes the result null.
                WebClient client = new WebClient();

                // get filename
                string fileName = url.Segments[url.Segments.Length - 1];

                // get file path in temp directory
                string fullFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);

                // download file to fullFileName
                client.DownloadFile(url, fullFileName);

                // import certificate from file 
                if (File.Exists(fullFileName) && (fullFileName.Length > 0))
                {
                    // The downloaded file is not removed after import and stays in the temp
                    // folder.
                    TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, string.Format(Resources.LOG_INFO_DOWNLOAD, url));
                    return CertificateImportFromFile(fullFileName);
                }
                else
                {
                    //return not download certificate exception
                    throw new Exception(Resources.MSG_ERROR_DOWNLOADCERTIFICATE);
                }
            }
            catch (Exception ex)
            {
                // return url error exception
                throw new Exception(Resources.MSG_ERROR_URL + ex.Message);
            }
        }

        /// <summary>
        /// Send my certificates to my friends by email.
        /// </summary>
        /// <param name="myCerts">
        ///   A list of my certificate need to send.
        /// </param>
        /// <param name="friendCerts">
        ///   A list of friend certificates whose owners receive the email.
        /// </param>

        public static void CertificatesSendByEmail(X509Certificate2Collection myCerts, X509Certificate2Collection friendCerts)
        {
            // Only myCerts is checked. A null friendCerts fails inside the try below and surfaces
            // as ERROR_CERTS_EMAIL; an empty one adds no recipients.
            if ((myCerts == null) || (myCerts.Count == 0))
            {
                // return send certificate fail
                throw new ArgumentNullException(Resources.ERROR_CER_EMPTY);
            }
            string s_To = "";
            string s_Content = "";
            // create new MAPI
            Pelteza.MAPI.Helper.MAPI mapiOut = new Pelteza.MAPI.Helper.MAPI();

            // add content
            s_Content = Resources.SendCertificates;

            try
            {
                // Create recipients (recipientTo)
                foreach (X509Certificate2 item in friendCerts)
                {
                    // A friend certificate with no E= segment yields a null address here.
                    string email = CertificateHelper.GetCertificateEmail(item);
                    mapiOut.AddRecipientTo(email);
                    // s_To only feeds the log: addresses joined by spaces, with one trailing
                    // space.
                    s_To = s_To + email + " ";
                }

                // Create attachment list (my certificates)
                foreach (X509Certificate2 item in myCerts)
                {
                    string name = CertificateHelper.GetCertificateOwnerName(item);
                    // The temp file is named after the owner: owner "A/B" gives "A_B.cer". Two
                    // certificates with the same owner share a path, and the later write replaces
                    // the earlier file.
                    string fullfilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), ToFileName(name)) + "." + Resources.CERTFILE_EXT_CER;
                    if (File.Exists(fullfilename))
                    {
                        File.Delete(fullfilename);
                    }
                    // Export as Cert writes only the public certificate, so no private key goes
                    // into the attachment.
                    File.WriteAllBytes(fullfilename, item.Export(X509ContentType.Cert));
                    if (File.Exists(fullfilename))
                    {
                        // Each attachment is logged as sent before SendMailPopup runs.
                        mapiOut.AddAttachment(fullfilename);
                        // SendLog
                        TcryptMessages.SendLogMessage(Log.LOGMSG.INFO, string.Format(Resources.LOG_INFO_EMAIL, name, s_To, item.SerialNumber));
                    }
                    
                }
                mapiOut.SendMailPopup(Resources.EMAIL_CERTS_TITLE, s_Content);
            }
            catch (Exception ex)
            {
                throw new Exception(Resources.ERROR_CERTS_EMAIL + ex.Message);
            }
        }

        /// <summary>
        /// Replaces each character Windows forbids in file names with '_': "a:b?c" gives "a_b_c".
        /// Spaces and commas are allowed and kept.
        /// </summary>
        private static string ToFileName(string name)
        {
            // Null or empty names come back unchanged; a null owner name makes the attachment path
            // end in "\.cer".
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        /// <summary>
        /// Change psersonal certificate password.
        /// </summary>
        /// <param name="Certificate">
        ///   string Certificate.
        /// </param>
        /// <param name="oldPassword">
        ///   Old Password of you r certificate.
        /// </param>
        /// <param name="newPassword">
        ///   New Password of you r certificate.
        /// </param>
        
        public static string CertificateChangePassword(string certificate, SecureString oldPassword, SecureString newPassword)
        {
            // Check input
            if (string.IsNullOrEmpty(certificate))
            {
                // return empty password exception
                throw new ArgumentNullException(Resources.ERROR_CERT_EMPTY);
            }
            // Both passwords must be non-empty here, though CertificateImportPersonal would accept
            // an empty one; an empty, non-null password also raises ArgumentNullException.
            if ((oldPassword == null) || (oldPassword.Length == 0))
            {
                // return empty password exception
                throw new ArgumentNullException(Resources.ERROR_PASSWORD_EMPTY);
            }
            if ((newPassword == null) || (newPassword.Length == 0))
            {
                // return empty password exception
                throw new ArgumentNullException(Resources.ERROR_PASSWORD_EMPTY);
            }
            // Import Certificate to NEW certificate.
            X509Certificate2 NewCertificate = CertificateImportPersonal(certificate, oldPassword);
            // If the old password fails, CertificateImportPersonal asks the user, so this method
            // can open a dialog and can return null without throwing. A PFX with no private key
            // has nothing for the new password to protect and is an error.
            if (NewCertificate != null && !NewCertificate.HasPrivateKey)
            {
                // return no secret key exception
                throw new Exception(string.Format(Resources.ERROR_NOT_SECRETKEY, NewCertificate.SerialNumber));
            }
            // Export Certificate from NEW certificate with new password and return new String
            if (NewCertificate != null) //if ChangePassword success
            {
                // The result is Base64 of a new PFX under newPassword; the input string is left as
                // it was. Export needs an exportable key, which both imports in
                // CertificateImportPersonal give.
                return Convert.ToBase64String(NewCertificate.Export(X509ContentType.Pfx, newPassword));
            }
            else return null;
        }

        public enum CERTTYPE
        {
            EMAIL = 0,
            AUTHCLIENT = 1,
            AUTHSERVER = 2,
            CODESIGN = 3,
        }
    }
}
