using System.Collections.Generic;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.DiscoveryControls
{
    public partial class ComputersFromADForm
    {
        public ComputersFromADForm(List<DiscoverySharedObject> sharedObjects)
        {
            InitializeComponent();
            InitializeSources(sharedObjects);
        }
    }
}
