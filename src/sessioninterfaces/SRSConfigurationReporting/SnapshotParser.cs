/*
 * Abstract base for turning one line of a snapshot file into property values, holding the domain
 * and session date those values belong to. SnapshotProcessor sets SessionDate for each file before
 * it calls GetParsedObjectList line by line.
 */
using System;
using System.Collections.Generic;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public abstract class SnapshotParser
    {
        protected DateTime sessionDt;
        protected String domainName;

        public SnapshotParser(String domain, DateTime session)
        {
            domainName = domain;
            sessionDt = session;
        }

        public abstract List <IConfRepPropertyValue> GetParsedObjectList(string s);

        public string Domain
        {
            get
            {
                return domainName;
            }
        }
        public DateTime SessionDate
        {
            get
            {
                return sessionDt;
            }
            set
            {
                sessionDt = value;
            }
        }
    }
}
