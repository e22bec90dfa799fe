using System.Reflection;
using System.Runtime.CompilerServices;

namespace EllaVan.AssemblyInfo
{
    public static class Information
    {
        /// <summary>
        /// Being const, these values are copied into any assembly that uses them when it is
        /// compiled.
        /// </summary>
        public const string AssemblyCompany = "EllaVan Corporation";
        public const string AssemblyCopyright = "Copyright © 2012 EllaVan Corporation";
    }
}
