/*
 * Carries a snapshot date, which is DateTime.MinValue unless one is given. That default lies below
 * the SQL Server datetime range, which starts in 1753, so it cannot be stored in a datetime
 * DateTimeStamp.
 */
using System;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using EllaVanLib.Storage;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class ConfRepSession : IConfRepSession
    {
        private DateTime m_dtSessionDate = DateTime.MinValue;

        public ConfRepSession(DateTime dtSessionDate)
        {
            m_dtSessionDate = dtSessionDate;
        }

        public ConfRepSession()
        {
            m_dtSessionDate = DateTime.MinValue;
        }

        public DateTime SessionDate
        {
            get { return m_dtSessionDate; }
            set { m_dtSessionDate = value; }
        }
    }
}
