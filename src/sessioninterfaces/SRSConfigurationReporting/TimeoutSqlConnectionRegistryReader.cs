/*
 * Reads the pause used between connection attempts through DB_Utils.GetRegistryDBSetting,
 * defaulting to 10000 when the setting is missing or not an integer. Every read does a fresh
 * lookup.
 */
using System;
using System.Diagnostics;
using EllaVanLib;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class TimeoutSqlConnectionRegistryReader
    {
        private int defaultConnectionTimeout = 10000;

        public int ConnectionTimeout
        {
            get
            {
                return ConvertStringToInteger(GetTimeoutSettings("SQLUserInstanceConnectionTimeout"), defaultConnectionTimeout);

            }
        }


        /// <summary>
        /// int.TryParse sets 0 when it fails, so defVal is put back: "5000" gives 5000, and "x"
        /// gives 10000.
        /// </summary>
        private int ConvertStringToInteger(object res, int defVal)
        {
            int i = defVal;
            string s = null;
            if (res != null)
            {
                try
                {
                    s = res.ToString();
                    if (!int.TryParse(s, out i)) i = defVal;
                }
                catch (Exception err)
                {
                    Trace.TraceWarning("Error in determing DB timeouts. Using default values. Error:{0}", err.ToString());
                }
            }
            return i;

        }

        private object GetTimeoutSettings(string DBParamName)
        {
            return DB_Utils.GetRegistryDBSetting(@"SOFTWARE\EllaVan\CR_7.0", @"SOFTWARE\EllaVan\CR", DBParamName);
        }

    }
}
