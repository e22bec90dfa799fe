/*
 * Serializable pair of name and type strings describing one licensed item; both stay writable
 * after construction.
 */
using System;

namespace sessioninterfaces
{
    [Serializable]
    public class LicensedItem
    {
        private string _name;
        private string _type;

        /// <summary>
        /// Stores both values as given, nulls included.
        /// </summary>
        public LicensedItem( string name, string type)
        {
            _name = name;
            _type = type;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
