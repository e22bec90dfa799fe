namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// IDs of the built-in platforms in PlatformCollection.DefaulCollection.
    /// </summary>
    public enum PredefinedPlatform
    {
        Workstation,
        Terminal,
        ADLogon,
        WindowsFileServer,
        NetAppFilerOntap,
        NetAppFilerOntap7,
        Exchange2010,
        SharePoint,
        VMWare,
        EMCIsilon,
        Syslog
    }
}
