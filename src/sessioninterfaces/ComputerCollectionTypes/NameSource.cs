using System;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// A source given by one name: a computer, a SQL Server instance or a file share.
    /// </summary>
    [Serializable]
    public abstract class NameSource : SharedObjectSource
    {
        private string _name = string.Empty;

        protected NameSource()
        {
        }

        protected NameSource(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// A line shown under the name box to tell the user what to enter.
        /// </summary>
        public abstract string Hint { get; }

        public override string ToString()
        {
            return _name;
        }

        public override bool Equals(object other)
        {
            if (other != null && other.GetType() == this.GetType())
            {
                return String.Equals(Name, ((NameSource)other).Name, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return _name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(_name);
        }
    }
}
