/*
 * Groups one object with its list of property values and two security values, one held as
 * DACLValue and one as SACLValue.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepObjectValue : IConfRepObjectValue
    {
        private IConfRepObject m_adConfRepObject;
        /// <summary>
        /// No constructor creates this list, so PropertyValues is null until a list is assigned,
        /// and adding to it before then throws.
        /// </summary>
        private List<IConfRepObjectPropertyValue> m_adPropertyValues;
        /// <summary>
        /// Both security values share one interface and, like the list, stay null until assigned.
        /// </summary>
        private IConfRepSecurityValue m_adDACLValue;
        private IConfRepSecurityValue m_adSACLValue;

        public IConfRepObject ConfRepObject
        {
            get { return m_adConfRepObject; }
            set { m_adConfRepObject = value; }
        }

        public List<IConfRepObjectPropertyValue> PropertyValues
        {
            get { return m_adPropertyValues; }
            set { m_adPropertyValues = value; }
        }

        public IConfRepSecurityValue DACLValue
        {
            get { return m_adDACLValue; }
            set { m_adDACLValue = value; }
        }

        public IConfRepSecurityValue SACLValue
        {
            get { return m_adSACLValue; }
            set { m_adSACLValue = value; }
        }

    }
}
