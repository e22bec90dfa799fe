using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.DiscoveryControls
{
    /// <summary>
    /// Checks a NetApp file server source; handed in to NetAppSettingsUserControl by its caller.
    /// </summary>
    public interface INetAppVerifier
    {
        NetAppReport VerifyNetApp(NetAppFileServerSource source);
    }
}
