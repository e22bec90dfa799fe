/*
 * Keeps all behavior inherited from WindowsFileServerSource and only reports an empty source type
 * name.
 */
using System;
using System.Xml.Serialization;

namespace sessioninterfaces.ComputerCollectionTypes
{
    [Serializable]
    public class CelerraFileServerSource : WindowsFileServerSource
    {
        public override string SourceTypeName
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
