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
        string[] strArray = domainName.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        string domain = !(strArray.Length > 1) ? IPGlobalProperties.GetIPGlobalProperties().DomainName : strArray[0];
        string adapterDomain = strArray[strArray.Length - 1];
        try
        {
            return GetComputerListFromLDAP(domain, adapterDomain);
        }
        catch (Exception exception)
        {
            Trace.TraceError("Failed to get information from LDAP. Error : " + exception);
            return GetComputerListFromLDAP(string.Empty, adapterDomain);
        }
    }

    private static List<string> GetComputerListFromLDAP(string containerDomain, string ldapName)
    {
        SearchResult result;
        List<string> list2;
        using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + (!string.IsNullOrEmpty(containerDomain) ? (containerDomain + "/") : string.Empty) + "RootDSE"))
        {
            if (entry.Properties["configurationNamingContext"].Count < 1)
            {
                Trace.TraceError("Failed to retreive domain name from LDAP.");
                throw new Exception("Failed to retreive domain name from LDAP.");
            }
            string path = entry.Properties["configurationNamingContext"][0] as string;
            using (DirectoryEntry entry2 = new DirectoryEntry("LDAP://" + path))
            {
                using (DirectorySearcher searcher = new DirectorySearcher(entry2))
                {
                    searcher.Filter = string.Format("(cn={0})", EscapeLdapFilterValue(ldapName));
                    result = searcher.FindOne();
                    list2 = result == null ? new List<string>() : ListComputerNames(result.Path);
                }
            }
        }
        return list2;
    }

    private static string EscapeLdapFilterValue(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }

    public static List<string> SelectComputersByType(string domainName, ComputerCollectionTypes.ComputerType type)
    {
        List<string> list = new List<string>();
        if (string.IsNullOrEmpty(domainName))
        {
            return list;
        }
        foreach (ComputerEntry entry in GetItemsListFromDomain(domainName))
        {
            if ((type & entry.Type) == entry.Type)
            {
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
        string[] strArray = domainName.Split(new char[] { '/' });
        List<string> list = new List<string>();
        List<string> domainControllersNames = new List<string>();
        Domain currentDomain = null;
        if (strArray.Length <= 1)
        {
            currentDomain = Domain.GetCurrentDomain();
            domainName = currentDomain.Name + @"/" + domainName;
        }
        else
        {
            DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, strArray[0]);
            currentDomain = Domain.GetDomain(context);
        }
        DirectoryContext controllersContext = new DirectoryContext(DirectoryContextType.Domain, currentDomain.Name);
        foreach (DomainController controller in Domain.GetDomain(controllersContext).DomainControllers)
        {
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
                searcher.PageSize = 0x3e8;
                using (SearchResultCollection results = searcher.FindAll())
                foreach (SearchResult result in results)
                {
                    if (result.Properties.Contains("name") && result.Properties.Contains("cn"))
                    {
                        ComputerCollectionTypes.ComputerType none;
                        string str2 = result.Properties["name"][0].ToString();
                        string str3 = result.Properties["cn"][0].ToString();
                        if (CheckComputerName(str2))
                        {
                            none = ComputerCollectionTypes.ComputerType.None;
                            if (CheckIsServerType(str2))
                            {
                                none = domainControllersNames.Contains(str3.ToUpperInvariant()) ? ComputerCollectionTypes.ComputerType.DomainControllers : ComputerCollectionTypes.ComputerType.OrdinaryServers;
                            }
                            else
                            {
                                none = ComputerCollectionTypes.ComputerType.Workstations;
                            }
                            if ((type & none) == none)
                            {
                                if (!list.Contains(str3))
                                {
                                    list.Add(str3);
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
        string[] strArray = computerBrowserName.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        if (strArray.Length < 2)
        {
            throw new FormatException();
        }
        string str = string.Empty;
        for (int i = strArray.Length - 1; i >= 0; i--)
        {
            if (0 == i)
            {
                string[] strArray2 = strArray[i].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < strArray2.Length; j++)
                {
                    str = str + "DC=" + strArray2[j] + ((j == (strArray2.Length - 1)) ? string.Empty : ",");
                }
                continue;
            }
            if (useOu)
            {
                str = str + "OU=" + ConvertRDNToLdapFormat(strArray[i]) + ",";
                continue;
            }
            str = str + "CN=" + strArray[i] + ",";
        }
        return str;
    }

    private static string ConvertRDNToLdapFormat(string rdn)
    {
        foreach (string str in new string[] { @"#" })
        {
            rdn = rdn.Replace(str, @"\" + str);
        }
        return rdn;
    }

    private static List<ComputerEntry> GetItemsListFromDomain(string domainName)
    {
        List<ComputerEntry> list = new List<ComputerEntry>();
        List<string> list2 = new List<string>();
        DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, domainName);
        foreach (DomainController controller in Domain.GetDomain(context).DomainControllers)
        {
            list2.Add(controller.Name.Split('.')[0].ToUpperInvariant());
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
                            ComputerCollectionTypes.ComputerType none;
                            string str3;
                            string str4;
                            str3 = result.Properties["name"][0].ToString();
                            str4 = result.Properties["cn"][0].ToString();
                            if (CheckComputerName(str3))
                            {
                                none = ComputerCollectionTypes.ComputerType.None;
                                if (CheckIsServerType(str3))
                                {
                                    none = list2.Contains(str4.ToUpperInvariant()) ? ComputerCollectionTypes.ComputerType.DomainControllers : ComputerCollectionTypes.ComputerType.OrdinaryServers;
                                }
                                else
                                {
                                    none = ComputerCollectionTypes.ComputerType.Workstations;
                                }
                                list.Add(new ComputerEntry(str4, none));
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
        return (!string.IsNullOrEmpty(computerName) && (computerName.Contains("-01") || computerName.Contains("-DC")));
    }

    private static bool CheckIsServerType(string computerName)
    {
        return (!string.IsNullOrEmpty(computerName) && computerName.Contains("-DC"));
    }

    private static bool CheckIPAgainstVLAN(IPAddress[] ipAddressEntries, SubnetFilter vlan)
    {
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
        uint uInt = new ComputerCollectionTypes.IP(ipAddress).UInt;
        return ((vlan.Mask & uInt) == (vlan.Mask & vlan.NetworkValue));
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
                searcher.Filter = "(objectCategory=computer)";
                searcher.PropertiesToLoad.Add("cn");
                searcher.PageSize = 0x3e8;
                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        if (result.Properties.Contains("cn"))
                        {
                            string item = result.Properties["cn"][0].ToString();
                            list.Add(item);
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
            string[] strArray = cidrAddress.Split(new char[] { '/' });
            this.NetworkValue = new ComputerCollectionTypes.IP(IPAddress.Parse(strArray[0]).GetAddressBytes()).UInt;
            int result = 0;
            if (strArray.Length > 1)
            {
                int.TryParse(strArray[1], out result);
            }
            result = 0x20 - result;
            this.Mask = uint.MaxValue >> result << result;
        }
    }

    private sealed class ComputerEntry
    {
        public readonly ComputerCollectionTypes.ComputerType Type;
        public readonly string Name = string.Empty;
        public readonly IPAddress[] Addresses = new IPAddress[0];
        public readonly bool Resolved = true;

        public ComputerEntry(string findedComputerName, ComputerCollectionTypes.ComputerType computerType)
        {
            if (string.IsNullOrEmpty(findedComputerName))
            {
                throw new NullReferenceException();
            }
            try
            {
                this.Addresses = Dns.GetHostAddresses(findedComputerName);
            }
            catch (Exception)
            {
                this.Resolved = false;
            }
            this.Name = findedComputerName;
            this.Type = computerType;
        }
    }
}
