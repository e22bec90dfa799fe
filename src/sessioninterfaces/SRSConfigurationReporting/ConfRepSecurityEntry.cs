/*
 * Holds one access-control entry: a flag value, an object GUID, a SID string, an entry type and a
 * calculated flag, named like the columns of the ObjectACLEntries table. PropertyFlagValue and
 * Calculated are int and bool, so an unset entry reads 0 and false where those columns allow NULL.
 * ObjectGUID reads Guid.Empty until set, while the table stores the GUID as varchar.
 */
using System;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepSecurityEntry : IConfRepSecurityEntry
    {
        private int m_dwPropertyFlagValue;
        private Guid m_adObjectGUID;
        private string m_sSID;
        private ConfRepSecurityEntryType m_adType;
        private bool m_bCalculated;

        public int PropertyFlagValue
        {
            get { return m_dwPropertyFlagValue; }
            set { m_dwPropertyFlagValue = value; }
        }

        public Guid ObjectGUID
        {
            get { return m_adObjectGUID; }
            set { m_adObjectGUID = value; }
        }

        public string SID
        {
            get { return m_sSID; }
            set { m_sSID = value; }
        }

        public ConfRepSecurityEntryType Type
        {
            get { return m_adType; }
            set { m_adType = value; }
        }

        public bool Calculated
        {
            get { return m_bCalculated; }
            set { m_bCalculated = value; }
        }
    }
}
