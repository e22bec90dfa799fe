// A replacement for the maker's EllaVanEncription (from its library EllaVanLib), which can't be had
// here: Encrypt and Decrypt, as NetAppSettingsUserControl calls them to keep a password in a source.
// The text is protected for the current user with System.Security.Cryptography.ProtectedData.
using System;
using System.Security.Cryptography;
using System.Text;

internal static class EllaVanEncription
{
   public static string Encrypt(string text)
   {
      byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text ?? string.Empty), null, DataProtectionScope.CurrentUser);
      return Convert.ToBase64String(data);
   }

   public static string Decrypt(string text)
   {
      byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
      return Encoding.UTF8.GetString(data);
   }
}
