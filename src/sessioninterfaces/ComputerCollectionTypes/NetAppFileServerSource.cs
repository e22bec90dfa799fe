using System;
using System.Collections.Generic;
using System.Linq;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// A NetApp file server reached through one or more filer addresses, with the account, the
    /// connection type and the paths where its logs are exported and kept.
    /// </summary>
    [Serializable]
    public class NetAppFileServerSource : WindowsFileServerSource
    {
        public enum ConnectionType
        {
            Auto,
            Https,
            Http
        }

        List<string> netAppFilerList = new List<string>();
        ConnectionType conType = ConnectionType.Auto;
        string login = string.Empty;
        // Kept encrypted, as NetAppSettingsUserControl stores it.
        string password = string.Empty;
        string shareLogPath = string.Empty;
        string localLogPath = string.Empty;

        public List<string> NetAppFilerList
        {
            get { return netAppFilerList; }
            set { netAppFilerList = value; }
        }

        public ConnectionType ConType
        {
            get { return conType; }
            set { conType = value; }
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string ShareLogPath
        {
            get { return shareLogPath; }
            set { shareLogPath = value; }
        }

        public string LocalLogPath
        {
            get { return localLogPath; }
            set { localLogPath = value; }
        }

        /// <summary>
        /// A filer address stands in for the server name.
        /// </summary>
        public override bool Validate(out string str)
        {
            if (netAppFilerList.Exists(s => s.Trim() != string.Empty))
            {
                str = string.Empty;
                return true;
            }
            return base.Validate(out str);
        }

        public override object Clone()
        {
            NetAppFileServerSource newObj = (NetAppFileServerSource)base.Clone();
            newObj.NetAppFilerList = new List<string>(netAppFilerList);
            return newObj;
        }

        public override bool Equals(object other)
        {
            return base.Equals(other) && netAppFilerList.SequenceEqual(((NetAppFileServerSource)other).NetAppFilerList);
        }

        public override int GetHashCode()
        {
            return netAppFilerList.Count;
        }
    }
}
