/*
 * Holds an account name with its SID and a type, named like the Name, SID and Type columns of the
 * ObjectAceNameLookup table. There is no constructor, so each field keeps its default until
 * assigned.
 */
using System;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepSecurityName : IConfRepSecurityName
    {
        private string m_sName;
        private string m_sSID;
        private ConfRepSecurityNameType m_adType;

        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public string SID
        {
            get { return m_sSID; }
            set { m_sSID = value; }
        }

        public ConfRepSecurityNameType Type
        {
            get { return m_adType; }
            set { m_adType = value; }
        }
    }
}
