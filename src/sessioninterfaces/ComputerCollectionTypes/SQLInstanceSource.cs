using System;

namespace sessioninterfaces.ComputerCollectionTypes
{
    public partial class SQLInstanceSource
    {
        public SQLInstanceSource()
        {
        }

        public SQLInstanceSource(string name)
            : base(name)
        {
        }
    }
}
