/*
 * Base for directory sources identified by a name and a ComputerType flag set; each subclass
 * supplies GetComputers. Equals requires the same runtime type, so a domain and a site with the
 * same name are never equal. Names are compared without regard to case, and the hash XORs the
 * case-insensitive name hash with the type value.
 */
using System.Collections.Generic;
using Res = sessioninterfaces.Properties.Res;

namespace sessioninterfaces.ComputerCollectionTypes
{
    using System;

    [Serializable]
    public abstract class ADSource : SharedObjectSource
    {
        private string _name;
        private ComputerType _type;

        public abstract List<string> GetComputers();

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ComputerType ComputerType
        {
            get { return _type; }
            set { _type = value; }
        }

        public override string ToString()
        {
            return _name;
        }

        public override bool Equals(object other)
        {
            if (other != null && other.GetType() == this.GetType())
            {
                ADSource rhs = (ADSource) other;
                return String.Equals(Name, rhs.Name, StringComparison.OrdinalIgnoreCase) && this.ComputerType == rhs.ComputerType;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name) ^ ((int) _type);
        }
    }
}
