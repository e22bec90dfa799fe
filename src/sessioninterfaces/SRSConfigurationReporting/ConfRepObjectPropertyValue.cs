/*
 * Holds a property reference with a current value and a before value. There is no constructor, so
 * all three fields stay null until they are set.
 */
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepObjectPropertyValue : IConfRepObjectPropertyValue
    {
        private IConfRepObjectProperty m_adObjectProperty;
        private string m_sValue;
        private string m_sBeforeValue;

        public IConfRepObjectProperty ObjectProperty
        {
           get { return m_adObjectProperty; }
           set { m_adObjectProperty = value; }
        }

        public string Value
        {
            get { return m_sValue; }
            set { m_sValue = value; }
        }

        public string BeforeValue
        {
            get { return m_sBeforeValue; }
            set { m_sBeforeValue = value; }
        }

    }
}
