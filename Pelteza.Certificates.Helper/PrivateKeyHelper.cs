using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.IO;

// This class is used to get information about private key files.
namespace Pelteza.Certificates.Helper
{
    public class PrivateKeyHelper
    {
        // This is the constant that gets passed into the "CertGetCertificateContextProperty"
        // function to denote that we want to get the "Cert Key Prov Info" property.
        // Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa376079(v=vs.85).aspx
        public const uint CERT_KEY_PROV_INFO_PROP_ID = 2;

        // This is the structure that the "Cert Key Prov Info" property returns.
        // Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa376205(v=vs.85).aspx
        public struct CryptKeyProviderInfo
        {
            /// <summary>
            /// Field order must match the native CRYPT_KEY_PROV_INFO; PtrToStructure maps fields by
            /// position, and LPWStr copies each string out of native memory.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pwszContainerName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pwszProvName;
            public uint dwProvType;
            public uint dwFlags;
            public uint cProvParam;
            public IntPtr rgProvParam;
            public uint dwKeySpec;
        }

        // This is the DLL imported function "CertGetCertificateContextProperty".
        // Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa376079(v=vs.85).aspx
        [DllImport("crypt32.dll", SetLastError = true)]
        internal static extern bool CertGetCertificateContextProperty(
            IntPtr pCertContext,
            uint dwPropId,
            IntPtr pvData,
            ref uint pcbData
        );

        // This is the DLL imported function "CryptFindCertificateKeyProvInfo".
        // Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa376023(v=vs.85).aspx
        [DllImport("crypt32.dll", SetLastError = true)]
        internal static extern bool CryptFindCertificateKeyProvInfo(
            IntPtr pCertContext,
            uint dwFlags,
            ref uint pvReserved
        );

        /// <summary>
        ///   Used to get PRIVATE KEY CONTAINER NAME
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        /// <returns>
        ///   A string container private key container name.
        /// </returns>

        public static string GetContainerName(X509Certificate2 certificate)
        {
            // Get the pointer to the memory of the certificate.
            IntPtr certPointer = IntPtr.Zero;
            string containerName = string.Empty;
            try
            {
                // Get the size of the memory that is used to hold the "Cert Key Prov Info" property.
                uint propertySizeBytes = 0;
                // This first call passes no buffer only to learn the size. It fails when the
                // certificate has no key provider property, and an empty name is returned.
                // certificate must not be null, since its Handle is read unchecked.
                if (!CertGetCertificateContextProperty(certificate.Handle, CERT_KEY_PROV_INFO_PROP_ID, IntPtr.Zero, ref propertySizeBytes))
                {
                    return string.Empty;
                }

                certPointer = Marshal.AllocHGlobal((int)propertySizeBytes);

                // Get the "Cert Key Prov Info" property.
                if (CertGetCertificateContextProperty(certificate.Handle, CERT_KEY_PROV_INFO_PROP_ID, certPointer, ref propertySizeBytes))
                {
                    // parse property with our structure
                    CryptKeyProviderInfo cKPI = (CryptKeyProviderInfo)Marshal.PtrToStructure(certPointer, typeof(CryptKeyProviderInfo));
                    // The string is already a managed copy, so freeing the buffer below leaves
                    // containerName valid.
                    containerName = cKPI.pwszContainerName;
                }

                // Free the memory.
                if (certPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(certPointer);
                    // Resetting to Zero stops the finally block from freeing the same buffer a
                    // second time.
                    certPointer = IntPtr.Zero;
                }
            }
            finally
            {
                // Free the memory before leaving if there was something thrown
                if (certPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(certPointer);
                }
            }

            return containerName;
        }

        /// <summary>
        ///   Used to delete PRIVATE KEY.
        /// </summary>
        /// <param name="certificate">
        ///   A certificate to get.
        /// </param>
        
        public static void DeleteContainer(X509Certificate2 certificate)
        {
            string containerName = "";
            if (certificate == null) 
            {
                return;
            }

            // A certificate that StoreHelper.StoreIsInPersonal reports as in the personal store
            // keeps its key.
            if (StoreHelper.StoreIsInPersonal(certificate))
            {
                return;
            }

            containerName = GetContainerName(certificate);
            if (string.IsNullOrEmpty(containerName))
            {
                return;
            }
            
            WindowsIdentity myIdentity = WindowsIdentity.GetCurrent(); 
            string ownerIdentity = myIdentity.User.ToString();
            // Builds <ApplicationData>\Microsoft\Crypto\RSA\<current user SID>\<key file name>,
            // the key file being named by the container's unique name, not by the container name;
            // only this per-user folder is looked at.
            string keyFullPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) 
                + @"\Microsoft\Crypto\RSA\" + ownerIdentity + @"\" + new CspKeyContainerInfo(new CspParameters { KeyContainerName = containerName }).UniqueKeyContainerName;

            // A failed delete, such as a locked file, is ignored; the caller is never told whether
            // anything was removed.
            try {
                if (File.Exists(keyFullPath)) { 
                    File.Delete(keyFullPath); 
                }
            } catch { 
            } 
        }
    }
}
