namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// IDs of the built-in platforms. DiscoverySharedObject reads ID 4 as a computer, 5 as a file
    /// share and 6 as a SQL Server instance.
    /// </summary>
    public enum PredefinedPlatform
    {
        Workstation = 4,
        WindowsFileServer = 5,
        Terminal = 7,
        ADLogon = 8,
        NetAppFilerOntap = 9,
        NetAppFilerOntap7 = 10,
        Exchange2010 = 11,
        SharePoint = 12,
        VMWare = 13,
        EMCIsilon = 14,
        Syslog = 15
    }
}
