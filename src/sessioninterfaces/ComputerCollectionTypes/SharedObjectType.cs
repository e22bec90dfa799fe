using System;

namespace sessioninterfaces.SharedObjectType
{
    /// <summary>
    /// Kinds of shared object a name can be picked for.
    /// </summary>
    public enum SotType
    {
        Computer,
        Share,
        SqlServerInstance
    }

    /// <summary>
    /// A shared object kind given by its display name ("Computer", "UNC Path", "SQL Server Instance"),
    /// which picks its SotType.
    /// </summary>
    public class ISharedObjectType
    {
        private readonly string _name;
        private readonly string _description;
        private readonly SotType _type;

        public ISharedObjectType(string name, string description)
        {
            _name = name;
            _description = description;
            _type = GetType(name);
        }

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public SotType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Any name other than a share or an instance name counts as a computer.
        /// </summary>
        private static SotType GetType(string name)
        {
            string key = (name ?? string.Empty).Replace(" ", string.Empty);
            if (key.Equals("UNCPath", StringComparison.OrdinalIgnoreCase) || key.Equals("Share", StringComparison.OrdinalIgnoreCase))
                return SotType.Share;
            if (key.Equals("SQLServerInstance", StringComparison.OrdinalIgnoreCase))
                return SotType.SqlServerInstance;
            return SotType.Computer;
        }
    }
}
