/*
 * Describes a computer source rooted at an Active Directory container given by canonical name, and
 * lists the DNS host names of enabled computer accounts under it. GetComputers resolves the name
 * with ToDN, strips backslashes, and passes the result to GetComputersWithCanonicalName. That
 * method runs an LDAP search for computer objects, applying the Asynchronous, Timeout and PageSize
 * settings. Each result is dropped if it lies in an excluded container, lacks a needed attribute,
 * fails IsADPath, is disabled, or has a type outside ComputerType. Equals and GetHashCode ignore
 * case and ignore the searcher settings.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Xml.Serialization;

using EllaVanLib;

using sessioninterfaces.Properties;

namespace sessioninterfaces.ComputerCollectionTypes
{
    [Serializable]
    public partial class ADContainerSource : SharedObjectSource
    {
        /// <summary>
        /// Bit of userAccountControl that GetComputerTypeCore checks first; when it is set the
        /// computer counts as a domain controller whatever its name.
        /// </summary>
        private const int ADS_UF_SERVER_TRUST_ACCOUNT_FLAG = 0x2000;

        #region ADProperties

        /// <summary>
        /// Loaded by the search and read by ShouldExcludeFromDiscovery to match each result against
        /// the excluded container prefixes.
        /// </summary>
        private const string canonicalNameAttr = "canonicalName";

        #endregion

        private const string forwardSlash = "/";

        /// <summary>
        /// Root container; if it has no '/', ToDN first formats it with Res.CurrentDomainFormat
        /// before resolving it.
        /// </summary>
        private string canonicalName;

        /// <summary>
        /// Canonical names whose computers are skipped. They are matched as case-insensitive
        /// prefixes after TrailingForwardSlash, and compared in order by Equals.
        /// </summary>
        private List<string> excludeContainers;

        /// <summary>
        /// Flag set of wanted types; a result is yielded only when its single computed type is
        /// contained in this set.
        /// </summary>
        private ComputerType computerType;

        private bool asynchronous;

        /// <summary>
        /// Backs PageSize and is handed to DirectorySearcher.PageSize for each search.
        /// </summary>
        private int reserved1;

        /// <summary>
        /// Handed to DirectorySearcher.ClientTimeout for each search.
        /// </summary>
        private TimeSpan timeout;

        public ADContainerSource()
        {
            // A new instance starts with an empty list, so ToString, Equals and the search can
            // read Count and enumerate it directly.
            excludeContainers = new List<string>();
        }

        public ADContainerSource(string canonicalName, ComputerType computerType)
            : this()
        {
            this.canonicalName = canonicalName;
            this.computerType = computerType;
        }

        public string CanonicalName
        {
            get { return canonicalName; }
            set { canonicalName = value; }
        }

        /// <summary>
        /// Recomputed on every read by resolving CanonicalName through ToDN, so it is kept out of
        /// XML serialization. It throws ArgumentException when the name's domain part is empty.
        /// </summary>
        [XmlIgnore]
        public string DistinguishedName
        {
            get { return ToDN(this.CanonicalName); }
        }

        public List<string> ExcludeContainers
        {
            get { return excludeContainers; }
            set { excludeContainers = value; }
        }

        public ComputerType ComputerType
        {
            get { return computerType; }
            set { computerType = value; }
        }

        public bool Asynchronous
        {
            get { return asynchronous; }
            set { asynchronous = value; }
        }

        public int PageSize
        {
            get { return reserved1; }
            set { reserved1 = value; }
        }

        public TimeSpan Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        #region Private methods

        #region Static

        private static string RemoveLdapEscapeChars(string name)
        {
            // Removes every backslash, so an escaped sequence such as "\," becomes a plain ",".
            return name.Replace("\\", "");
        }

        #endregion

        #endregion

        #region IDirectory Members

        /// <summary>
        /// ToDN runs at once, but the directory query runs only when the caller enumerates the
        /// returned lazy sequence.
        /// </summary>
        public IEnumerable<string> GetComputers()
        {
            string canonicalName = ToCanonicalName(ToDN(CanonicalName));
            IEnumerable<string> computers = GetComputersWithCanonicalName(canonicalName);
            return computers;
        }

        #endregion

        /// <summary>
        /// Writes the canonical name on its own line, then, if there are exclusions, the Text21
        /// resource and each excluded container followed by Text07, one per line. TrimEnd strips
        /// trailing characters found in the newline or Text07 set, which drops the final separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(CanonicalName);
            if (ExcludeContainers.Count > 0)
            {
                sb.Append(ResourceAssets.Text21());
            }
            ExcludeContainers.ForEach((e) => sb.AppendLine(String.Concat(e, ResourceAssets.Text07())));
            return sb.ToString().TrimEnd((Environment.NewLine + ResourceAssets.Text07()).ToCharArray());
        }

        /// <summary>
        /// Same layout as ToString, except that the exclusion header and each excluded container
        /// are prefixed with a string from EncodedStrings.
        /// </summary>
        public override string ToStringEx()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(CanonicalName);
            if (ExcludeContainers.Count > 0)
            {
                sb.Append(EncodedStrings.GetString(-1509036427) + ResourceAssets.Text21());
            }
            ExcludeContainers.ForEach((e) => sb.AppendLine(String.Concat(EncodedStrings.GetString(-1509036427), e, ResourceAssets.Text07())));
            return sb.ToString().TrimEnd((Environment.NewLine + ResourceAssets.Text07()).ToCharArray());
        }

        /// <summary>
        /// Requires the exact same runtime type. The canonical name and exclusion list are compared
        /// case-insensitively, the list in order, and ComputerType exactly. Asynchronous, PageSize
        /// and Timeout do not take part.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other != null && other.GetType() == this.GetType())
            {
                ADContainerSource tgt = (ADContainerSource) other;
                return
                    String.Equals(CanonicalName, tgt.CanonicalName, StringComparison.OrdinalIgnoreCase) &&
                    ComputerType == tgt.ComputerType &&
                    CompareString_Enumerable(ExcludeContainers, tgt.ExcludeContainers, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// XORs case-insensitive hashes of the same fields Equals compares, so values that differ
        /// only in case hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            StringComparer stringComparer = StringComparer.OrdinalIgnoreCase;
            return stringComparer.GetHashCode(CanonicalName) ^ GetStringHashCode_Enumerable(ExcludeContainers) ^
                   (int) ComputerType;
        }

        /// <summary>
        /// Walks both sequences in step and returns true only when they have the same length and
        /// every pair matches under comparisonType. Example: ["A","b"] vs ["a","B"] with
        /// OrdinalIgnoreCase gives true; ["a"] vs ["a","b"] ends one side first and gives false.
        /// </summary>
        private static bool CompareString_Enumerable(IEnumerable<string> first, IEnumerable<string> second,
            StringComparison comparisonType)
        {
            // Same reference, including both null, counts as equal without enumerating.
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            using (IEnumerator<string> firstEnumerator = first.GetEnumerator())
            using (IEnumerator<string> secondEnumerator = second.GetEnumerator())
            {
                while (true)
                {
                    bool firstEnded = !firstEnumerator.MoveNext();
                    bool secondEnded = !secondEnumerator.MoveNext();
                    // One sequence ran out before the other, so the lengths differ.
                    if (firstEnded != secondEnded)
                    {
                        break;
                    }
                    if (firstEnded)
                    {
                        return true;
                    }
                    if (!String.Equals(firstEnumerator.Current, secondEnumerator.Current, comparisonType))
                    {
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// XOR of case-insensitive hashes, so order does not matter and equal pairs cancel:
        /// ["x","x"] hashes to 0, the same as an empty list. This stays consistent with Equals,
        /// which only matches lists that have the same items in the same order.
        /// </summary>
        private static int GetStringHashCode_Enumerable(IEnumerable<string> strings)
        {
            int hash = 0;
            using (IEnumerator<string> enumerator = strings.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    hash ^= StringComparer.OrdinalIgnoreCase.GetHashCode(enumerator.Current);
                }
            }
            return hash;
        }

        /// <summary>
        /// The server-trust bit wins first; otherwise an adminDisplayName without '/' (or empty)
        /// gives Workstations, and one with '/' gives MemberServers. Example: flags 0x1000 with
        /// "corp/host" gives MemberServers, while flags 0x2000 gives DomainControllers for any
        /// name.
        /// </summary>
        private static ComputerType GetComputerTypeCore(string name, int flags)
        {
            if ((flags & ADS_UF_SERVER_TRUST_ACCOUNT_FLAG) > 0)
                return ComputerType.DomainControllers;
            else if (!IsADDomain(name))
                return ComputerType.Workstations;
            else
                return ComputerType.MemberServers;
        }

        /// <summary>
        /// True only when name equals its domain part plus '/', ignoring case: "corp.local/" is
        /// true, "corp.local/Sales" is false. It throws through GetADDomainFromName when there is
        /// no '/' after the first character.
        /// </summary>
        private static bool ADNameIsCanonicalName(string name)
        {
            string canonicalNameFromName = GetADDomainFromName(name) + forwardSlash;
            return canonicalNameFromName.Equals(name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Takes the result's first canonicalName value and excludes it when that value starts with
        /// any prefix in the set. A result without the attribute, or an empty prefix set, is never
        /// excluded.
        /// </summary>
        private static bool ShouldExcludeFromDiscovery(SearchResult result, System.Collections.Generic.HashSet<string> containers)
        {
            bool exclude = false;
            if ((containers.Count > 0) && (result.Properties.Contains(canonicalNameAttr)))
            {
                string canonicalName = result.Properties[canonicalNameAttr][0].ToString();
                foreach (string container in containers)
                {
                    // The prefixes end in '/', so "corp/Sales/" excludes "corp/Sales/pc1" but not
                    // "corp/SalesTeam/pc1".
                    exclude = canonicalName.StartsWith(container, StringComparison.OrdinalIgnoreCase);
                    if (exclude)
                    {
                        break;
                    }
                }
            }
            return exclude;
        }

        /// <summary>
        /// An account counts as enabled only when bit 0x2 of userAccountControl is clear.
        /// </summary>
        private static bool AccountIsEnabled(int flags)
        {
            return (flags & 0x002) == 0;
        }

        /// <summary>
        /// Appends '/' unless the name is a bare domain that already ends in '/'. Example:
        /// "corp/Sales" becomes "corp/Sales/", while "corp/" stays as it is.
        /// </summary>
        private static string TrailingForwardSlash(string canonicalName)
        {
            if (!ADNameIsCanonicalName(canonicalName))
            {
                return canonicalName + forwardSlash;
            }
            return canonicalName;
        }

        /// <summary>
        /// The HashSet uses the default case-sensitive comparer, so entries that differ only in
        /// case are both kept as prefixes.
        /// </summary>
        private static System.Collections.Generic.HashSet<string> TrailingForwardSlash(IEnumerable<string> canonicalNames)
        {
            System.Collections.Generic.HashSet<string> containers = new System.Collections.Generic.HashSet<string>();
            foreach (var canonicalName in canonicalNames)
            {
                containers.Add(TrailingForwardSlash(canonicalName));
            }
            return containers;
        }

        /// <summary>
        /// Iterator: the entry, searcher and result collection are created on first enumeration and
        /// disposed when enumeration ends or the enumerator is disposed.
        /// </summary>
        private IEnumerable<string> GetComputersWithCanonicalName(string canonicalName)
        {
            using (DirectoryEntry dirEntry = new DirectoryEntry())
            {
                // The argument here is the ToDN result with backslashes removed, used as the LDAP
                // path.
                dirEntry.Path = String.Concat("LDAP://", canonicalName);
                using (DirectorySearcher searcher = new DirectorySearcher(dirEntry))
                {
                    searcher.Filter = "(objectCategory=computer)";
                    // Only the four attributes read in the loop are loaded.
                    searcher.PropertiesToLoad.Add("userAccountControl");
                    searcher.PropertiesToLoad.Add("adminDisplayName");
                    searcher.PropertiesToLoad.Add("dNSHostName");
                    searcher.PropertiesToLoad.Add(canonicalNameAttr);

                    searcher.Asynchronous = Asynchronous;
                    searcher.ClientTimeout = Timeout;
                    searcher.PageSize = PageSize;

                    using (SearchResultCollection result = searcher.FindAll())
                    {
                        // fill hashset for containers to exclude
                        System.Collections.Generic.HashSet<string> containersToExclude = TrailingForwardSlash(ExcludeContainers);
                        // The exclusion prefixes are built once per search, just before the
                        // results are walked.
                        foreach (SearchResult s in result)
                        {
                            if (ShouldExcludeFromDiscovery(s, containersToExclude))
                            {
                                continue;
                            }

                            // Results missing any of the three attributes are skipped, so the [0]
                            // reads below always find a value.
                            if (!s.Properties.Contains("adminDisplayName")
                                || !s.Properties.Contains("dNSHostName")
                                || !s.Properties.Contains("userAccountControl"))
                            {
                                continue;
                            }

                            string name = s.Properties["adminDisplayName"][0].ToString();
                            // The name must contain one of two strings from EncodedStrings;
                            // otherwise the computer is skipped.
                            if (!IsADPath(name))
                            {
                                continue;
                            }

                            string hostName = s.Properties["dNSHostName"][0].ToString();

                            // The flags are parsed from text with int.Parse; a non-numeric value
                            // throws FormatException in the middle of enumeration.
                            int flags = int.Parse(s.Properties["userAccountControl"][0].ToString());
                            ComputerType t = GetComputerTypeCore(name, flags);

                            if (!AccountIsEnabled(flags))
                            {
                                continue;
                            }

                            // Keeps the host only when its type bit lies inside the requested
                            // flags. Example: a request for Workstations|MemberServers accepts
                            // MemberServers but not DomainControllers.
                            if ((t & ComputerType) == t)
                            {
                                yield return hostName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-empty name that contains '/'.
        /// </summary>
        private static bool IsADDomain(string name)
        {
            if (!String.IsNullOrEmpty(name))
            {
                return name.Contains(forwardSlash);
            }
            return false;
        }

        private static bool IsADPath(string name)
        {
            if (!String.IsNullOrEmpty(name))
            {
                return name.Contains(EncodedStrings.GetString(-1509061036)) || name.Contains(EncodedStrings.GetString(-1509061078));
            }
            return false;
        }

        /// <summary>
        /// A name without '/' is first formatted with Res.CurrentDomainFormat. The text before the
        /// first '/' then picks the NtdsNameResolver, which converts the whole name with
        /// ToFqdnName.
        /// </summary>
        internal static string ToDN(string canonicalName)
        {
            if (canonicalName.IndexOf('/') == -1)
            {
                canonicalName = String.Format(CultureInfo.InvariantCulture, Res.CurrentDomainFormat, canonicalName);
            }
            NtdsNameResolver resolver = new NtdsNameResolver(GetADDomainFromName(canonicalName));

            return resolver.ToFqdnName(canonicalName);
        }

        internal static string ToCanonicalName(string path)
        {
            return RemoveLdapEscapeChars(path);
        }

        /// <summary>
        /// Returns the text before the first '/', so "corp.local/Sales" gives "corp.local". Null,
        /// empty, no '/', or a leading '/' throw ArgumentException.
        /// </summary>
        private static string GetADDomainFromName(string name)
        {
            if (!String.IsNullOrEmpty(name))
            {
                int slashIndex = name.IndexOf('/');
                if (slashIndex > 0)
                {
                    return name.Substring(0, slashIndex);
                }
            }
            throw new ArgumentException(Res.UnknownDomainPath, String.Format(CultureInfo.InvariantCulture, ResourceAssets.Text04(), name));
        }

        public override string SourceTypeName
        {
            get { return DiscoveryRes.ADContainerSourceTypeName; }
        }

        /// <summary>
        /// The exclusion list is copied into a new List, so the clone's exclusions can change
        /// without affecting this instance.
        /// </summary>
        public override object Clone()
        {
            return new ADContainerSource(CanonicalName, ComputerType) { ExcludeContainers = new List<string>(ExcludeContainers), Asynchronous = Asynchronous, PageSize = PageSize, Timeout = Timeout };
        }
    }
}
