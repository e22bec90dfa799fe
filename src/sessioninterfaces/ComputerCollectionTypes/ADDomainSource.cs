/*
 * Represents a whole domain, named by Name and filtered by ComputerType, whose computers
 * ComputerDiscovery.SelectComputersByType looks up. ToStringEx formats the name with the readable
 * type list from ComputerTypeHelper, or with nothing extra when no known flag is set.
 */
using System;
using System.Collections.Generic;
using Res = sessioninterfaces.Properties.Res;

namespace sessioninterfaces.ComputerCollectionTypes
{
    [Serializable]
    public partial class ADDomainSource : ADSource
    {
        public ADDomainSource()
        {
        }

        public ADDomainSource(string name, ComputerType type)
        {
            Name = name;
            ComputerType = type;
        }

        public override string ToStringEx()
        {
            var flagString = ComputerTypeHelper.GetString(ComputerType);

            // ADSourceToStringFormat2 is applied only when the type list is non-empty; otherwise
            // an empty string fills the second slot.
            return string.Format(Res.ADSourceToStringFormat, Name, string.IsNullOrEmpty(flagString) ? string.Empty : string.Format(Res.ADSourceToStringFormat2, flagString));

        }
        public override string SourceTypeName
        {
            get { return Res.DomainSourceTypeName; }
        }

        public override object Clone()
        {
            return new ADDomainSource(Name, ComputerType);
        }

        public override List<string> GetComputers()
        {
            return ComputerDiscovery.SelectComputersByType(Name, ComputerType);
        }
    }
}
