/*
 * Groups the entries of one access-control list with an inherited flag and a base ACL string.
 * Inherited defaults to false, and SecurityEntries stays null until a list is assigned.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepSecurityValue : IConfRepSecurityValue
    {
        private bool m_bInherited;
        private string m_sBaseACL;
        private List<IConfRepSecurityEntry> m_adSecurityEntries;

        public bool Inherited
        {
            get { return m_bInherited; }
            set { m_bInherited = value; }
        }

        public string BaseACL
        {
            get { return m_sBaseACL; }
            set { m_sBaseACL = value; }
        }

        public List<IConfRepSecurityEntry> SecurityEntries
        {
            get { return m_adSecurityEntries; }
            set { m_adSecurityEntries = value; }
        }
    }
}
