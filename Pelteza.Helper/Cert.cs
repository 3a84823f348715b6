/*
 * Declares a three-state status for certificate expiry: valid, expired, or close to expiring.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace Pelteza.Helper
{
    public class Cert
    {

        public enum EXPIREDSTATUS
        {
            OK,
            EXPIRED,
            SOON_EXPIRED
        }

    }
}
