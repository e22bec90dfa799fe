/*
 * Pairs a change type with the object value it applies to. Both are plain get/set properties with
 * no constructor, so each holds its type's default until assigned.
 */
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepObjectChanges : IConfRepObjectChanges
    {
        private ChangeType m_adObjectChangeType;
        private IConfRepObjectValue m_adValue;

        public ChangeType ObjectChangeType
        {
            get { return m_adObjectChangeType; }
            set { m_adObjectChangeType = value; }
        }

        public IConfRepObjectValue Value
        {
            get { return m_adValue; }
            set { m_adValue = value; }
        }

    }
}
