using System;
using System.Collections.Generic;
using Res = sessioninterfaces.Properties.Res;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// The computers of an organizational unit, named by its canonical path ("domain/OU/sub").
    /// </summary>
    [Serializable]
    public class OUSource : ADSource
    {
        public OUSource()
        {
        }

        public OUSource(string name, ComputerType type)
        {
            Name = name;
            ComputerType = type;
        }

        public override string ToStringEx()
        {
            var flagString = ComputerTypeHelper.GetString(ComputerType);

            return string.Format(Res.ADSourceToStringFormat, Name, string.IsNullOrEmpty(flagString) ? string.Empty : string.Format(Res.ADSourceToStringFormat2, flagString));
        }

        public override string SourceTypeName
        {
            get { return string.Empty; }
        }

        public override object Clone()
        {
            return new OUSource(Name, ComputerType);
        }

        public override List<string> GetComputers()
        {
            return ComputerDiscovery.EnumerateDomainComputers(Name, ComputerType);
        }
    }
}
