/*
 * Holds one stored property of one object in one snapshot: the session, the object type, the
 * property, the object GUID string, the current value and the before value. Constructors either
 * take ready-made session, type and property objects or build new ones from a date and raw
 * strings. Right after construction, the parameterless one leaves no getter returning null.
 */
using System;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepPropertyValue : IConfRepPropertyValue
    {
        private IConfRepSession m_adSession;
        private IConfRepObjectType m_adObjectType;
        private IConfRepObjectProperty m_adObjectProperty;
        private string m_sObjectGUID;
        private string m_sValue;
        private string m_sBeforeValue;

        /// <summary>
        /// Takes the concrete classes, while the properties below accept any implementation of the
        /// interfaces.
        /// </summary>
        public ConfRepPropertyValue(ConfRepSession adSession, ConfRepObjectType adObjectType, ConfRepObjectProperty adObjectProperty, string sObjectGUID, string sValue, string sBeforeValue)
        {            
            m_adSession = adSession;
            m_adObjectType = adObjectType;
            m_adObjectProperty = adObjectProperty;
            m_sObjectGUID = sObjectGUID;
            m_sValue = sValue;
            m_sBeforeValue = sBeforeValue;
        }

        /// <summary>
        /// Same as the six-argument form, but BeforeValue becomes an empty string instead of being
        /// supplied.
        /// </summary>
        public ConfRepPropertyValue(ConfRepSession adSession, ConfRepObjectType adObjectType, ConfRepObjectProperty adObjectProperty, string sObjectGUID, string sValue)
        {
            m_adSession = adSession;
            m_adObjectType = adObjectType;
            m_adObjectProperty = adObjectProperty;
            m_sObjectGUID = sObjectGUID;
            m_sValue = sValue;
            m_sBeforeValue = string.Empty;
        }

        /// <summary>
        /// Builds fresh session, type and property objects from the raw values, so nothing is
        /// shared with other instances. BeforeValue stays null here, whereas the constructor that
        /// takes ready-made objects without a before value sets it to empty.
        /// </summary>
        public ConfRepPropertyValue(DateTime dtSession, string sObjectType, string sObjectOriginalPropertyName, string sObjectProperty, string sObjectGUID, string sValue)
        {
            m_adSession = new ConfRepSession(dtSession);
            m_adObjectType = new ConfRepObjectType(sObjectType);
            m_adObjectProperty = new ConfRepObjectProperty(sObjectOriginalPropertyName, sObjectProperty);
            m_sObjectGUID = sObjectGUID;
            m_sValue = sValue;
        }

        /// <summary>
        /// Same construction as the form above, but with the before value supplied.
        /// </summary>
        public ConfRepPropertyValue(DateTime dtSession, string sObjectType, string sObjectOriginalPropertyName, string sObjectProperty, string sObjectGUID, string sValue, string sBeforeValue)
        {
            m_adSession = new ConfRepSession(dtSession);
            m_adObjectType = new ConfRepObjectType(sObjectType);
            m_adObjectProperty = new ConfRepObjectProperty(sObjectOriginalPropertyName, sObjectProperty);
            m_sObjectGUID = sObjectGUID;
            m_sValue = sValue;
            m_sBeforeValue = sBeforeValue;
        }

        /// <summary>
        /// The session date becomes DateTime.MinValue, and the type and property names become empty
        /// strings, through their own parameterless constructors.
        /// </summary>
        public ConfRepPropertyValue()
        {
            m_adSession   = new ConfRepSession();
            m_adObjectType = new ConfRepObjectType();
            m_adObjectProperty = new ConfRepObjectProperty();
            m_sObjectGUID = string.Empty;
            m_sValue = string.Empty;
            m_sBeforeValue = string.Empty;
        }


        public IConfRepSession Session
        {
            get { return m_adSession; }
            set { m_adSession = value; }
        }

        public IConfRepObjectType ObjectType
        {
            get { return m_adObjectType; }
            set { m_adObjectType = value; }
        }

        public IConfRepObjectProperty ObjectProperty
        {
            get { return m_adObjectProperty; }
            set { m_adObjectProperty = value; }
        }

        /// <summary>
        /// The object GUID is a string here, while ConfRepSecurityEntry stores it as a Guid.
        /// </summary>
        public System.String ObjectGUID
        {
            get { return m_sObjectGUID; }
            set { m_sObjectGUID = value; }
        }

        public System.String Value
        {
            get { return m_sValue; }
            set { m_sValue = value; }
        }

        public System.String BeforeValue
        {
            get { return m_sBeforeValue; }
            set { m_sBeforeValue = value; }
        }
    }
}
