/*
 * Finds computer accounts in Active Directory over LDAP and returns their common names.
 * FindComputers finds an object in the configuration partition by its cn and lists every computer
 * beneath it, retrying with a serverless bind if the first attempt throws.
 * EnumerateDomainComputers and SelectComputersByType instead search a domain or OU path for
 * computer objects. They keep only names containing "-01" or "-DC", sort them into workstations,
 * ordinary servers or domain controllers using the domain's controller list, and filter them by a
 * flags mask. Each search opens and disposes its own directory objects, so calls share no state,
 * and only the type-filtered paths remove duplicate names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Net;
using System.Net.NetworkInformation;
using sessioninterfaces;
using ComputerCollectionTypes = sessioninterfaces.ComputerCollectionTypes;

internal static class ComputerDiscovery
{
    public static List<string> FindComputers(string domainName, ComputerCollectionTypes.ComputerType type)
    {
        // Empty segments are dropped, so "CORP\Sales" gives two parts, while "Sales" or "\Sales"
        // gives one; with one part the local machine's DNS domain is used and the last part still
        // names the object to look up.
        string[] parts = domainName.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        string domain = !(parts.Length > 1) ? IPGlobalProperties.GetIPGlobalProperties().DomainName : parts[0];
        string adapterDomain = parts[parts.Length - 1];
        try
        {
            // The type argument plays no part in this lookup; only the domain and the object name
            // reach LDAP.
            return GetComputerListFromLDAP(domain, adapterDomain);
        }
        catch (Exception exception)
        {
            Trace.TraceError("Failed to get information from LDAP. Error : " + exception);
            // Retries with no server in the path, so RootDSE is bound through the default domain;
            // an exception from this second attempt is not caught and reaches the caller.
            return GetComputerListFromLDAP(string.Empty, adapterDomain);
        }
    }

    private static List<string> GetComputerListFromLDAP(string containerDomain, string ldapName)
    {
        SearchResult result;
        List<string> computerNames;
        using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + (!string.IsNullOrEmpty(containerDomain) ? (containerDomain + "/") : string.Empty) + "RootDSE"))
        {
            // Without configurationNamingContext there is no partition to search, so the method
            // throws, which sends FindComputers into its fallback.
            if (entry.Properties["configurationNamingContext"].Count < 1)
            {
                Trace.TraceError("Failed to retreive domain name from LDAP.");
                throw new Exception("Failed to retreive domain name from LDAP.");
            }
            string path = entry.Properties["configurationNamingContext"][0] as string;
            using (DirectoryEntry configurationEntry = new DirectoryEntry("LDAP://" + path))
            {
                using (DirectorySearcher searcher = new DirectorySearcher(configurationEntry))
                {
                    // The name is escaped before it goes into the filter, so characters such as
                    // '*' or '(' match literally instead of acting as wildcards or grouping.
                    searcher.Filter = string.Format("(cn={0})", EscapeLdapFilterValue(ldapName));
                    result = searcher.FindOne();
                    // A missing object yields an empty list rather than null; a found one passes
                    // its full ADsPath on for a second, subtree-wide computer search.
                    computerNames = result == null ? new List<string>() : ListComputerNames(result.Path);
                }
            }
        }
        return computerNames;
    }

    private static string EscapeLdapFilterValue(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        // Backslash is replaced first so the backslashes added by the later replacements are not
        // escaped again; for example "a*(b)" becomes "a\2a\28b\29". Null or empty input comes back
        // unchanged.
        return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }

    public static List<string> SelectComputersByType(string domainName, ComputerCollectionTypes.ComputerType type)
    {
        List<string> list = new List<string>();
        // A null or empty domain returns an empty list at once, before any directory call is made.
        if (string.IsNullOrEmpty(domainName))
        {
            return list;
        }
        foreach (ComputerEntry entry in GetItemsListFromDomain(domainName))
        {
            // An entry is kept only when every bit of its type is also set in the requested mask.
            if ((type & entry.Type) == entry.Type)
            {
                // Duplicate names are skipped because GetItemsListFromDomain itself does not
                // remove them; the comparison is case-sensitive.
                if (!list.Contains(entry.Name))
                {
                    list.Add(entry.Name);
                }
            }
        }
        return list;
    }

    public static List<string> EnumerateDomainComputers(string domainName, ComputerCollectionTypes.ComputerType type)
    {
        string[] parts = domainName.Split(new char[] { '/' });
        List<string> list = new List<string>();
        List<string> domainControllersNames = new List<string>();
        Domain currentDomain = null;
        // A name without '/' is taken as an OU below the current domain. With the domain
        // "ad.test", "Sales" becomes "ad.test/Sales". An empty name becomes "ad.test/", which the
        // path conversion rejects with FormatException.
        if (parts.Length <= 1)
        {
            currentDomain = Domain.GetCurrentDomain();
            domainName = currentDomain.Name + @"/" + domainName;
        }
        else
        {
            DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, parts[0]);
            currentDomain = Domain.GetDomain(context);
        }
        DirectoryContext controllersContext = new DirectoryContext(DirectoryContextType.Domain, currentDomain.Name);
        foreach (DomainController controller in Domain.GetDomain(controllersContext).DomainControllers)
        {
            // Keeps only the host label in upper case, so "dc1.ad.test" is stored as "DC1" for
            // comparison with each computer's cn.
            domainControllersNames.Add(controller.Name.Split('.')[0].ToUpperInvariant());
        }
        string path = ConvertComputerBrowserNameToLDAP(domainName, true);
        using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + path))
        {
            using (DirectorySearcher searcher = new DirectorySearcher(entry))
            {
                searcher.Filter = "(objectClass=computer)";
                searcher.PropertiesToLoad.Add("cn");
                searcher.PropertiesToLoad.Add("name");
                // A page size of 1000 makes FindAll use paged results, so more objects can be
                // returned than a single unpaged reply allows.
                searcher.PageSize = 0x3e8;
                using (SearchResultCollection results = searcher.FindAll())
                foreach (SearchResult result in results)
                {
                    if (result.Properties.Contains("name") && result.Properties.Contains("cn"))
                    {
                        ComputerCollectionTypes.ComputerType computerType;
                        string computerName = result.Properties["name"][0].ToString();
                        string commonName = result.Properties["cn"][0].ToString();
                        if (CheckComputerName(computerName))
                        {
                            computerType = ComputerCollectionTypes.ComputerType.None;
                            if (CheckIsServerType(computerName))
                            {
                                // Only names containing "-DC" count as servers. They are domain
                                // controllers when their upper-cased cn is in the controller list,
                                // and ordinary servers otherwise; every other accepted name is a
                                // workstation.
                                computerType = domainControllersNames.Contains(commonName.ToUpperInvariant()) ? ComputerCollectionTypes.ComputerType.DomainControllers : ComputerCollectionTypes.ComputerType.OrdinaryServers;
                            }
                            else
                            {
                                computerType = ComputerCollectionTypes.ComputerType.Workstations;
                            }
                            if ((type & computerType) == computerType)
                            {
                                if (!list.Contains(commonName))
                                {
                                    list.Add(commonName);
                                }
                            }
                        }
                    }
                }
            }
        }
        return list;
    }

    private static string ConvertComputerBrowserNameToLDAP(string computerBrowserName, bool useOu)
    {
        // Empty segments are removed, so a trailing '/' does not count as an OU, and fewer than
        // two parts is rejected.
        string[] parts = computerBrowserName.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
        {
            throw new FormatException();
        }
        string ldapPath = string.Empty;
        // Walks the segments from last to first, so "ad.test/Sales/East" becomes
        // "OU=East,OU=Sales,DC=ad,DC=test". The first segment is split on dots into DC components,
        // with no comma after the last one.
        for (int i = parts.Length - 1; i >= 0; i--)
        {
            if (0 == i)
            {
                string[] domainComponents = parts[i].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < domainComponents.Length; j++)
                {
                    ldapPath = ldapPath + "DC=" + domainComponents[j] + ((j == (domainComponents.Length - 1)) ? string.Empty : ",");
                }
                continue;
            }
            if (useOu)
            {
                ldapPath = ldapPath + "OU=" + ConvertRDNToLdapFormat(parts[i]) + ",";
                continue;
            }
            // With useOu false the segment is written as a CN without the '#' escaping applied to
            // OU names.
            ldapPath = ldapPath + "CN=" + parts[i] + ",";
        }
        return ldapPath;
    }

    private static string ConvertRDNToLdapFormat(string rdn)
    {
        // Only '#' is escaped here, so "#Lab" becomes "\#Lab"; other special characters pass
        // through unchanged.
        foreach (string str in new string[] { @"#" })
        {
            rdn = rdn.Replace(str, @"\" + str);
        }
        return rdn;
    }

    private static List<ComputerEntry> GetItemsListFromDomain(string domainName)
    {
        List<ComputerEntry> list = new List<ComputerEntry>();
        List<string> domainControllerNames = new List<string>();
        // The same name serves both as the domain context for listing controllers and as the LDAP
        // path, so it must be a domain name that the directory can bind to directly.
        DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, domainName);
        foreach (DomainController controller in Domain.GetDomain(context).DomainControllers)
        {
            domainControllerNames.Add(controller.Name.Split('.')[0].ToUpperInvariant());
        }
        using (DirectoryEntry entry = new DirectoryEntry())
        {
            entry.Path = "LDAP://" + domainName;
            using (DirectorySearcher searcher = new DirectorySearcher(entry))
            {
                searcher.Filter = "(objectClass=computer)";
                searcher.PropertiesToLoad.Add("name");
                searcher.PropertiesToLoad.Add("cn");
                searcher.PageSize = 0x3e8;
                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        if (result.Properties.Contains("name") && result.Properties.Contains("cn"))
                        {
                            ComputerCollectionTypes.ComputerType computerType;
                            string computerName;
                            string commonName;
                            computerName = result.Properties["name"][0].ToString();
                            commonName = result.Properties["cn"][0].ToString();
                            if (CheckComputerName(computerName))
                            {
                                computerType = ComputerCollectionTypes.ComputerType.None;
                                if (CheckIsServerType(computerName))
                                {
                                    computerType = domainControllerNames.Contains(commonName.ToUpperInvariant()) ? ComputerCollectionTypes.ComputerType.DomainControllers : ComputerCollectionTypes.ComputerType.OrdinaryServers;
                                }
                                else
                                {
                                    computerType = ComputerCollectionTypes.ComputerType.Workstations;
                                }
                                // Each accepted computer is resolved through DNS while its entry
                                // is built, so this loop performs one blocking lookup per
                                // computer.
                                list.Add(new ComputerEntry(commonName, computerType));
                            }
                        }
                    }
                    entry.Close();
                    return list;
                }
            }
        }
    }

    private static bool CheckComputerName(string computerName)
    {
        // Both checks are case-sensitive substring tests; "SRV-01" passes as a workstation and
        // "APP-DC" passes as a server.
        return (!string.IsNullOrEmpty(computerName) && (computerName.Contains("-01") || computerName.Contains("-DC")));
    }

    private static bool CheckIsServerType(string computerName)
    {
        return (!string.IsNullOrEmpty(computerName) && computerName.Contains("-DC"));
    }

    private static bool CheckIPAgainstVLAN(IPAddress[] ipAddressEntries, SubnetFilter vlan)
    {
        // Returns true at the first matching address; an empty array gives false.
        foreach (IPAddress address in ipAddressEntries)
        {
            if (IsCompatibleWithVLAN(address, vlan))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsCompatibleWithVLAN(IPAddress ipAddress, SubnetFilter vlan)
    {
        uint addressValue = new ComputerCollectionTypes.IP(ipAddress).UInt;
        // Both sides go through the same UInt conversion, so only the bits under the mask are
        // compared; with a /16 mask of 0xFFFF0000 the two values must agree in their upper 16
        // bits.
        return ((vlan.Mask & addressValue) == (vlan.Mask & vlan.NetworkValue));
    }

    internal static List<string> ListComputerNames(string distinguishedName)
    {
        if (!distinguishedName.ToUpper().StartsWith("LDAP://"))
        {
            distinguishedName = "LDAP://" + distinguishedName;
        }
        List<string> list = new List<string>();
        using (DirectoryEntry entry = new DirectoryEntry(distinguishedName))
        {
            using (DirectorySearcher searcher = new DirectorySearcher(entry))
            {
                // Unlike the other searches this one filters on objectCategory, reads only cn, and
                // keeps duplicates.
                searcher.Filter = "(objectCategory=computer)";
                searcher.PropertiesToLoad.Add("cn");
                searcher.PageSize = 0x3e8;
                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        if (result.Properties.Contains("cn"))
                        {
                            list.Add(result.Properties["cn"][0].ToString());
                        }
                    }
                }
            }
        }
        return list;
    }

    private struct SubnetFilter
    {
        public readonly uint NetworkValue;
        public readonly uint Mask;
        public SubnetFilter(string cidrAddress)
        {
            string[] parts = cidrAddress.Split(new char[] { '/' });
            this.NetworkValue = new ComputerCollectionTypes.IP(IPAddress.Parse(parts[0]).GetAddressBytes()).UInt;
            int result = 0;
            if (parts.Length > 1)
            {
                // A missing or unparsable prefix leaves result at 0.
                int.TryParse(parts[1], out result);
            }
            result = 0x20 - result;
            // For "/24" the shift is 8, which gives 0xFFFFFF00. A prefix of 0 shifts by 32, which
            // C# masks to a shift of 0, so the mask becomes 0xFFFFFFFF and requires an exact
            // address match, the same as "/32".
            this.Mask = uint.MaxValue >> result << result;
        }
    }

    private sealed class ComputerEntry
    {
        public readonly ComputerCollectionTypes.ComputerType Type;
        public readonly string Name = string.Empty;
        public readonly IPAddress[] Addresses = new IPAddress[0];
        public readonly bool Resolved = true;

        public ComputerEntry(string computerName, ComputerCollectionTypes.ComputerType computerType)
        {
            if (string.IsNullOrEmpty(computerName))
            {
                // An empty name is rejected here, before any DNS call is made.
                throw new NullReferenceException();
            }
            try
            {
                this.Addresses = Dns.GetHostAddresses(computerName);
            }
            catch (Exception)
            {
                // A failed DNS lookup is recorded only through this flag, and Addresses keeps its
                // empty array, so callers never see a null array.
                this.Resolved = false;
            }
            this.Name = computerName;
            this.Type = computerType;
        }
    }
}
