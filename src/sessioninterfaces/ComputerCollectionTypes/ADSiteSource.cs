/*
 * Represents an Active Directory site, named by Name, whose computers of the chosen ComputerType
 * are found through ComputerDiscovery.FindComputers. ToStringEx uses Res.ADSourceToStringFormat1
 * together with the type list from ComputerTypeHelper, leaving the list out when it is empty.
 */
using System;
using System.Collections.Generic;
using Res = sessioninterfaces.Properties.Res;

namespace sessioninterfaces.ComputerCollectionTypes
{
    [Serializable]
    public partial class ADSiteSource : ADSource
    {
        public ADSiteSource()
        {
        }

        public ADSiteSource(string name, ComputerType type)
        {
            Name = name;
            ComputerType = type;
        }

        public override string ToStringEx()
        {
            var flagString = ComputerTypeHelper.GetString(ComputerType);

            return string.Format(Res.ADSourceToStringFormat1, Name, string.IsNullOrEmpty(flagString) ? string.Empty : string.Format(Res.ADSourceToStringFormat2, flagString));
        }
        public override object Clone()
        {
            // The copy carries only Name and ComputerType, the same two fields that Equals
            // compares.
            return new ADSiteSource(Name, ComputerType);
        }

        public override List<string> GetComputers()
        {
            return ComputerDiscovery.FindComputers(Name, ComputerType);
        }

        public override string SourceTypeName
        {
            get { return Res.ADSiteSourceTypeName; }
        }
    }
}
