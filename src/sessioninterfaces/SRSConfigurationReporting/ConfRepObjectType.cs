/*
 * Wraps an object type name. The parameterless constructor stores an empty string rather than
 * null, so ObjectTypeName can be read without a null check.
 */
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepObjectType : IConfRepObjectType
    {
        private string m_sObjectTypeName;

        public ConfRepObjectType(string sObjectTypeName)
        {
            m_sObjectTypeName = sObjectTypeName;
        }
        public ConfRepObjectType()
        {
            m_sObjectTypeName = string.Empty;
        }

        public string ObjectTypeName
        {
            get { return m_sObjectTypeName; }
            set { m_sObjectTypeName = value; }
        }
    }
}
