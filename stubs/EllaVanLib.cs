// A replacement for the maker's library EllaVanLib, which can't be had here: only the members this
// library calls, written from their callers. XmlUtility serializes with XmlSerializer, AD_Utils names
// dated files and reads the date back, DB_Utils reads settings through Microsoft.Win32.Registry, and
// LicenseHelper stands for the licence server: it always refuses (no active product).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace EllaVanLib
{
    public static class XmlUtility
    {
        public static T XmlStr2Obj<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static string Obj2XmlStr<T>(T obj)
        {
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static void WriteToFile(string content, string path)
        {
            File.WriteAllText(path, content, Encoding.Unicode);
        }
    }

    public static class EllaVanProductNames
    {
        public const string FileNameDelimeter = "_";
        // search pattern of the dated dump files: any date, then the delimiter
        public const string DumpFilesPrefix = "*" + FileNameDelimeter;
    }

    public static class ExceptionsConstants
    {
        public const string NOT_IMPLEMENTED_EXCEPTION = "The method or operation is not implemented.";
    }

    public static class AD_Utils
    {
        const string DateFormat = "yyyy-MM-dd-HH-mm-ss";

        public static string ConstructFileName(DateTime dt)
        {
            return dt.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        // The date a file was named with by ConstructFileName; DateTime.MinValue if the name holds none.
        public static DateTime ParseDateTime(string fileName, string ext)
        {
            string name = Path.GetFileName(fileName);
            if (!string.IsNullOrEmpty(ext))
            {
                if (!name.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                    return DateTime.MinValue;
                name = name.Substring(0, name.Length - ext.Length);
            }
            int pos = name.IndexOf(EllaVanProductNames.FileNameDelimeter, StringComparison.Ordinal);
            if (pos >= 0)
                name = name.Substring(0, pos);
            DateTime dt;
            if (DateTime.TryParseExact(name, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                return dt;
            return DateTime.MinValue;
        }

        public static void Perform_GC()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }

    // A set, as ExcludeContainerForm uses it (by its full name).
    public class HashSet<T> : System.Collections.Generic.HashSet<T>
    {
        public HashSet() { }
        public HashSet(IEnumerable<T> items) : base(items) { }
    }

    public interface ISMTPSettings
    {
        string Login { get; set; }
        string Password { get; set; }
        bool UseAuthentication { get; set; }
        bool UseSSL { get; set; }
        bool UseSSLImplicit { get; set; }
    }

    public static class DB_Utils
    {
        // A value under HKEY_LOCAL_MACHINE\key, else under HKEY_LOCAL_MACHINE\fallbackKey; null if neither has it.
        public static object GetRegistryDBSetting(string key, string fallbackKey, string name)
        {
            foreach (string path in new string[] { key, fallbackKey })
            {
                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(path))
                {
                    object value = rk == null ? null : rk.GetValue(name);
                    if (value != null)
                        return value;
                }
            }
            return null;
        }
    }

    // The licence server's side. No licence server can be had here, so no product is ever active.
    public class LicenseHelper
    {
        public string GetActiveProduct()
        {
            return string.Empty;
        }

        public string EnterprisePostfix()
        {
            return string.Empty;
        }
    }
}

namespace EllaVanLib.Common
{
    public class SmtpSettings : ISMTPSettings
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public bool UseAuthentication { get; set; }
        public bool UseSSL { get; set; }
        public bool UseSSLImplicit { get; set; }
    }
}

// The provider that the configuration-reporting workflow hands to DbProviderFactories.
namespace EllaVanLib.DataBase
{
    public static class SQLProvider
    {
        // The invariant name that DbProviderFactories.GetFactory takes for SQL Server.
        public static string sProvider = "System.Data.SqlClient";
    }
}

namespace EllaVanLib.Storage
{
}
