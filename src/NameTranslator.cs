/*
 * Converts an account name from one name format to another through TranslateName in secur32.dll.
 * If the first call fails for lack of buffer space, it retries once with the size that call
 * reported.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

internal sealed partial class NameTranslator
{
   [DllImport("secur32.dll", EntryPoint = "TranslateName", CharSet = CharSet.Unicode, SetLastError = true)]
   private static extern int TranslateName(string accountName, int accountNameFormat, int desiredNameFormat, StringBuilder translatedName, ref int size);

   private static string TranslateOnce(string name, ExtendedNameFormat formatOffered, ExtendedNameFormat formatDesired, ref int size)
   {
      StringBuilder buffer = new StringBuilder(size);
      int capacity = buffer.Capacity;
      int result = TranslateName(name, (int)formatOffered, (int)formatDesired, buffer, ref capacity);
      // Passes back the capacity the API wrote, so a retry can allocate that many characters.
      size = capacity;
      if (result != 0)
      {
         return buffer.ToString();
      }
      // A zero return means failure; the last Win32 error can be read here because the import sets
      // SetLastError = true.
      throw new Win32Exception(Marshal.GetLastWin32Error());
   }

   public static string Translate(string name, ExtendedNameFormat formatOffered, ExtendedNameFormat formatDesired)
   {
      // The first attempt uses a buffer of 1024 characters.
      int size = 1024;
      string translated = string.Empty;
      try
      {
         translated = TranslateOnce(name, formatOffered, formatDesired, ref size);
      }
      catch (Win32Exception e)
      {
         // ERROR_INSUFFICIENT_BUFFER: retry with the size reported by the first call
         if (e.NativeErrorCode == 122)
         {
            // A second failure of any kind, another buffer error included, propagates to the
            // caller.
            translated = TranslateOnce(name, formatOffered, formatDesired, ref size);
         }
         else
         {
            throw;
         }
      }
      return translated;
   }
}
