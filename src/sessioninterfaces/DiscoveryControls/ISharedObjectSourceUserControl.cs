using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.DiscoveryControls
{
    /// <summary>
    /// A user control that edits one shared-object source.
    /// </summary>
    public interface ISharedObjectSourceUserControl
    {
        string ErrorMessageCaption { get; set; }

        SharedObjectSource Source { get; }

        bool ValidateSource();
    }
}
