using System.Security;

namespace Pelteza.TCrypt.Controls
{
  internal static class Password
  {
    // Convert the password string to SecureString using the unsafe mode. 
    unsafe public static SecureString ConvertToSecureString(string password)
    {
      fixed (char* passwordChars = password)
      {
        // A null password throws when Length is read.
        var securePassword = new SecureString(passwordChars, password.Length);
        // Later changes throw InvalidOperationException.
        securePassword.MakeReadOnly();
        return securePassword;
      }
    }
  } // Password
} // Pelteza.TCrypt.Controls
