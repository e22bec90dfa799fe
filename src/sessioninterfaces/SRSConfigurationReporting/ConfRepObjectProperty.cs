/*
 * Holds a property name together with an original property name, set through one of three
 * constructors or through the setters.
 */
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepObjectProperty : IConfRepObjectProperty
    {
        private string m_sObjectPropertyName;
        private string m_sObjectOriginalPropertyName;

        /// <summary>
        /// The argument order is original name first, then name, which is the reverse of the field
        /// order above.
        /// </summary>
        public ConfRepObjectProperty(string sObjectOriginalPropertyName, string sObjectPropertyName)
        {
            m_sObjectPropertyName = sObjectPropertyName;
            m_sObjectOriginalPropertyName = sObjectOriginalPropertyName;
        }
        /// <summary>
        /// This leaves the original name null, unlike the parameterless constructor, which sets
        /// both names to empty strings.
        /// </summary>
        public ConfRepObjectProperty(string sObjectPropertyName)
        {
            m_sObjectPropertyName = sObjectPropertyName;
        }
        public ConfRepObjectProperty()
        {
            m_sObjectPropertyName = string.Empty;
            m_sObjectOriginalPropertyName = string.Empty;
        }
        

        public string ObjectOriginalPropertyName
        {
            get { return m_sObjectOriginalPropertyName; }
            set { m_sObjectOriginalPropertyName = value; }
        }

        public string ObjectPropertyName
        {
            get { return m_sObjectPropertyName; }
            set { m_sObjectPropertyName = value; }
        }

    }
}
