using System;

namespace sessioninterfaces.ComputerCollectionTypes
{
    public partial class WindowsFileShareSource
    {
        public WindowsFileShareSource()
        {
        }

        public WindowsFileShareSource(string name)
            : base(name)
        {
        }
    }
}
