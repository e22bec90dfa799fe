/*
 * Writes configuration changes and full snapshots of managed objects to a database, and lists,
 * checks and deletes collection sessions there. Every public method of ConfRepGeneralWorkflow gets
 * its own DatabaseOperator from DatabaseToolsFactory, opens it, makes one or a few calls and
 * closes it, so no connection lives between calls. Both save paths walk a flat list of property
 * values, group consecutive entries that share an object GUID, and write each group as one
 * ConfRepObject followed by its properties. Most session methods come in pairs, with and without a
 * productCode that is passed on to the operator. The remaining classes are plain property holders
 * for policy folders, policy settings, policy objects and tracked objects.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using DDSCommLib;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using sessioninterfaces.SRSConfigurationReporting.TemeoutManagement;

namespace sessioninterfaces.SRSConfigurationReporting
{
    /// <summary>
    /// State set by the constructors is only the connection string, the managed object and
    /// bIfZeroSession; every database call passes sManagedObject so the operator works on that
    /// object's rows.
    /// </summary>
    public class ConfRepGeneralWorkflow : IConfRepGeneralWorkflow
    {
        protected string sDatabase;
        protected string sConnectionString;
        protected string sManagedObject;
        protected DateTime dtSession;

        /// <summary>
        /// Used only by SaveSnapshotToDatabase, as the second argument to AddSession;
        /// SaveChangesToDatabase always passes true there instead.
        /// </summary>
        protected bool bIfZeroSession = false;

        protected string sFormat = "yyyy-MM-dd HH:mm:ss";
        protected CultureInfo provider = CultureInfo.InvariantCulture;

        protected int intMaxQuerySize = 1;

        /// <summary>
        /// Only the keys matter in the shown code: a Modified change is written only when its
        /// property name is one of these keys. InitVariables fills it with _sName, _sObjectPath and
        /// _sSid; the values are not read here.
        /// </summary>
        protected Dictionary<string, string> dDoubledProperties = new Dictionary<string, string>();

        /// <summary>
        /// These strings serve both as dictionary keys and as the property names compared
        /// case-insensitively when an object's name and path are picked out of its properties.
        /// </summary>
        protected readonly string _sName = EncodedStrings.GetString(-1509036985);
        protected readonly string _sObjectPath = EncodedStrings.GetString(-1509036157);
        protected readonly string _sSid = EncodedStrings.GetString(-1509036968);

        /// <summary>
        /// Leaves bIfZeroSession false, so snapshots are saved with AddSession(..., false, ...).
        /// </summary>
        public ConfRepGeneralWorkflow(string ConnectionString, string ManagedObject)
        {
            sConnectionString = ConnectionString;
            sManagedObject = ManagedObject;
            InitVariables();
        }

        /// <summary>
        /// InitVariables must run in every constructor, or dDoubledProperties stays empty and
        /// SaveChangesToDatabase would drop every Modified change.
        /// </summary>
        public ConfRepGeneralWorkflow(string ConnectionString, string ManagedObject,
            bool bIfZeroSession)
        {
            sConnectionString = ConnectionString;
            this.bIfZeroSession = bIfZeroSession;
            sManagedObject = ManagedObject;
            InitVariables();
        }

        /// <summary>
        /// Created changes are grouped into objects as they arrive, while Modified changes are
        /// written one by one, and only for properties listed in dDoubledProperties. An empty list
        /// does nothing and opens no connection.
        /// </summary>
        public virtual void SaveChangesToDatabase(List<IConfRepChanges> ChangesList)
        {
            if (ChangesList.Count > 0)
            {
                try
                {
                    Trace.TraceInformation("ConfRepWorkflow: About to save {0} changes to database", ChangesList.Count);

					// The operator reads its timeouts through TimeoutRegistryReader; each call to
					// this method gets a new operator and a new connection.
					DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
                    dbo.OpenConnection();

                    // The whole batch is stored under the session of the first change; the
                    // sessions carried by later changes are logged but not used for AddSession or
                    // for the objects written.
                    IConfRepSession session = ChangesList[0].Value.Session;
                    dbo.AddSession(session, true, sManagedObject);

                    // sGUIDtest holds the GUID of the object being gathered; obj and lProperties
                    // collect that object's name, path and property values until a different GUID
                    // appears.
                    string sGUIDtest = string.Empty;

                    ConfRepObject obj = new ConfRepObject();
                    List<IConfRepPropertyValue> lProperties = new List<IConfRepPropertyValue>();

                    foreach (IConfRepChanges change in ChangesList)
                    {
                        Trace.TraceInformation("ConfRepWorkflow: Change type = {0}", change.ObjectChangeType.ToString());
                        IConfRepPropertyValue new_property = change.Value;

                        Trace.TraceInformation("ConfRepWorkflow: \t Change session: {0}", new_property.Session.SessionDate);
                        Trace.TraceInformation("ConfRepWorkflow: \t Change object GUID: {0}", new_property.ObjectGUID);
                        Trace.TraceInformation("ConfRepWorkflow: \t Change object type: {0}", new_property.ObjectType.ObjectTypeName);
                        Trace.TraceInformation("ConfRepWorkflow: \t Change property name: {0}", new_property.ObjectProperty.ObjectOriginalPropertyName);
                        Trace.TraceInformation("ConfRepWorkflow: \t Change property displayname: {0}", new_property.ObjectProperty.ObjectPropertyName);
                        Trace.TraceInformation("ConfRepWorkflow: \t Change previous value: {0}", new_property.BeforeValue);
                        Trace.TraceInformation("ConfRepWorkflow: \t Change property value: {0}", new_property.Value);

                        switch (change.ObjectChangeType)
                        {
                            case ChangeType.Created:
                                {
                                    // Example: Created changes for GUIDs A, A, B. The first A sets
                                    // sGUIDtest, and both A entries join lProperties; B takes the
                                    // else branch, which writes object A with its two properties
                                    // and starts a new group with B; the block after the loop then
                                    // writes B.
                                    if (sGUIDtest == string.Empty)
                                        sGUIDtest = new_property.ObjectGUID;

                                    // Grouping depends on order: the list must keep each object's
                                    // Created changes next to each other, because A, B, A would be
                                    // written as three separate objects.
                                    if (sGUIDtest == new_property.ObjectGUID)
                                    {
                                        // The comparison ignores case, so a property called by
                                        // either key in any casing sets the object's name or path.
                                        if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sName, true) == 0)
                                        {
                                            obj.ObjectName = new_property.Value.ToString();
                                        }
                                        else
                                            if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sObjectPath, true) == 0)
                                            {
                                                obj.ObjectPath = new_property.Value.ToString();
                                            }

                                        lProperties.Add(new_property);
                                    }
                                    else
                                    {
                                        // Type and GUID come from the first gathered property, so
                                        // all properties in a group are assumed to share the
                                        // object type.
                                        obj.ObjectGUID = lProperties[0].ObjectGUID;
                                        obj.ObjectType = lProperties[0].ObjectType.ObjectTypeName;
                                        obj.Session = session;

                                        // When no name property was seen, the name falls back to
                                        // the last segment of the path: "a/b/c" gives "c"; a path
                                        // with no "/" gives LastIndexOf −1, so Substring(0)
                                        // returns the whole path.
                                        if (string.IsNullOrEmpty(obj.ObjectName) && !string.IsNullOrEmpty(obj.ObjectPath))
                                        {
                                            obj.ObjectName = obj.ObjectPath
                                                .Substring(obj.ObjectPath.LastIndexOf("/") + 1);
                                        }

                                        // The object row is written before its properties, so the
                                        // operator can link each property to the object just
                                        // added.
                                        dbo.AddObject(obj, sManagedObject);

                                        foreach (IConfRepPropertyValue p in lProperties)
                                        {
                                            dbo.AddUpdateProperty(p, sManagedObject);
                                        }

                                        // A fresh ConfRepObject resets name and path to empty, so
                                        // the fallback at the next flush does not reuse the
                                        // previous object's values.
                                        obj = new ConfRepObject();
                                        lProperties.Clear();
                                        // The current change, which ended the old group, becomes
                                        // the first member of the new one.
                                        sGUIDtest = new_property.ObjectGUID;

                                        if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sName, true) == 0)
                                            obj.ObjectName = new_property.Value.ToString();
                                        if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sObjectPath, true) == 0)
                                            obj.ObjectPath = new_property.Value.ToString();
                                        lProperties.Add(new_property);
                                    }
                                    break;
                                }
                            case ChangeType.Modified:
                                // Dictionary lookup here uses the default comparer and is
                                // case-sensitive, unlike the case-insensitive comparisons used for
                                // Created changes.
                                if (dDoubledProperties.ContainsKey(new_property.ObjectProperty.ObjectPropertyName))
                                {
                                     dbo.AddUpdateProperty(new_property, sManagedObject);
                                }
                                break;
                        }
                    }

                    // Writes the last group of Created changes, which the loop never flushes
                    // itself because no later GUID arrives to trigger it.
                    if (lProperties.Count > 0)
                    {
                        obj.ObjectGUID = lProperties[0].ObjectGUID;
                        obj.ObjectType = lProperties[0].ObjectType.ObjectTypeName;
                        obj.Session = session;

                        if (string.IsNullOrEmpty(obj.ObjectName) && !String.IsNullOrEmpty(obj.ObjectPath))
                        {
                            obj.ObjectName = obj.ObjectPath.Substring(obj.ObjectPath.LastIndexOf("/") + 1);
                        }

                        dbo.AddObject(obj, sManagedObject);

                        foreach (IConfRepPropertyValue p in lProperties)
                        {
                            dbo.AddUpdateProperty(p, sManagedObject);
                        }
                    }

                    dbo.CloseConnection();
                }
                catch (Exception exSQL)
                {
                    throw exSQL;
                }
            }                           
        }

        /// <summary>
        /// Unlike the change path, every entry is treated as part of an object snapshot, and
        /// properties are written with AddProperty against the numeric id returned for the object
        /// rather than with AddUpdateProperty. An empty list does nothing.
        /// </summary>
        public virtual void SaveSnapshotToDatabase(List<IConfRepPropertyValue> ObjectsList)
        {
            if (ObjectsList.Count > 0)
            {
                try
                {
                    Trace.TraceInformation("ConfRepWorkflow: About to save snapshot to database");

					DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
                    dbo.OpenConnection();

                    IConfRepSession session = ObjectsList[0].Session;
                    // bIfZeroSession, set by the constructor, decides the second argument passed
                    // to AddSession for the snapshot's session.
                    dbo.AddSession(session, bIfZeroSession, sManagedObject);

                    string sGUIDtest = string.Empty;

                    ConfRepObject obj = new ConfRepObject();
                    List<IConfRepPropertyValue> lProperties = new List<IConfRepPropertyValue>();

                    foreach (IConfRepPropertyValue new_property in ObjectsList)
                    {
                        if (sGUIDtest == string.Empty)
                            sGUIDtest = new_property.ObjectGUID;

                        // Example: A, A, B, B. Entries 1 and 2 gather A; entry 3 writes A and
                        // starts a group with B; entry 4 joins it, and the block after the loop
                        // writes B.
                        if (sGUIDtest == new_property.ObjectGUID)
                        {
                            if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sName, true) == 0)
                            {
                                obj.ObjectName = new_property.Value.ToString();
                            }
                            else
                                if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sObjectPath, true) == 0)
                                {
                                    obj.ObjectPath = new_property.Value.ToString();
                                }

                            lProperties.Add(new_property);
                        }
                        else
                        {
                            // lProperties[0] must exist here; it is filled whenever an earlier
                            // entry started or joined a group.
                            obj.ObjectGUID = lProperties[0].ObjectGUID;
                            obj.ObjectType = lProperties[0].ObjectType.ObjectTypeName;
                            obj.Session = session;

                            // The int returned here is the key passed to AddProperty for each of
                            // the group's properties.
                            int idObject = dbo.AddObjectReturnGuid(obj, sManagedObject);

                            foreach (IConfRepPropertyValue p in lProperties)
                            {
                                dbo.AddProperty(p, idObject);
                            }

                            // Unlike the change path, no name is derived from the path here;
                            // ObjectName stays empty unless a name property was present.
                            obj = new ConfRepObject();
                            lProperties.Clear();
                            sGUIDtest = new_property.ObjectGUID;

                            if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sName, true) == 0)
                                obj.ObjectName = new_property.Value.ToString();
                            if (string.Compare(new_property.ObjectProperty.ObjectPropertyName, _sObjectPath, true) == 0)
                                obj.ObjectPath = new_property.Value.ToString();
                            lProperties.Add(new_property);
                        }
                    }

                    // Writes the last group, which no later GUID arrives to flush.
                    if (lProperties.Count > 0)
                    {
                        obj.ObjectGUID = lProperties[0].ObjectGUID;
                        obj.ObjectType = lProperties[0].ObjectType.ObjectTypeName;
                        obj.Session = session;

                        int idObject = dbo.AddObjectReturnGuid(obj, sManagedObject);

                        foreach (IConfRepPropertyValue p in lProperties)
                        {
                            dbo.AddProperty(p, idObject);
                        }
                    }

                    dbo.CloseConnection();

                    Trace.TraceInformation("ConfRepWorkflow: Done saving snapshot to database");
                }
                catch (Exception exSQL)
                {
                    throw exSQL;
                }
            }
        }

        /// <summary>
        /// Always throws, with a message from EncodedStrings; callers must use the overload that
        /// takes IConfRepChanges.
        /// </summary>
        public virtual void SaveChangesToDatabase(List<IConfRepObjectChanges> ChangesList)
        {
            throw new Exception(EncodedStrings.GetString(-1509059932));
        }

        /// <summary>
        /// Always throws as well; only the overload that takes IConfRepPropertyValue saves
        /// snapshots.
        /// </summary>
        public virtual void SaveSnapshotToDatabase(List<IConfRepObjectValue> ObjectsList)
        {
            throw new Exception(EncodedStrings.GetString(-1509059932));
        }

        /// <summary>
        /// Deletes the zero session for sManagedObject through the operator; the productCode
        /// overload below narrows the delete to that product.
        /// </summary>
        public void DeleteZeroSession()
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();
            dbo.DeleteZeroSession(sManagedObject);
            dbo.CloseConnection();
        }

        public void DeleteZeroSession(int productCode)
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();
            dbo.DeleteZeroSession(sManagedObject, productCode);
            dbo.CloseConnection();
        }

        /// <summary>
        /// Passes false as the second argument to the operator's DeleteSession in both overloads.
        /// </summary>
        public void DeleteSession(IConfRepSession Session)
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();
            dbo.DeleteSession(Session, false, sManagedObject);
            dbo.CloseConnection();
        }

        public void DeleteSession(IConfRepSession Session, int productCode)
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();
            dbo.DeleteSession(Session, false, sManagedObject, productCode);
            dbo.CloseConnection();
        }

        /// <summary>
        /// Each call opens and closes its own connection through GetAvailableSessions and returns
        /// only the session dates, in the order the operator returned the sessions.
        /// </summary>
        public List<DateTime> GetAvailableSessionsDateTime()
        {
            List<IConfRepSession> _AvailableSessions = new List<IConfRepSession>();

            _AvailableSessions = GetAvailableSessions();

            List<DateTime> dtSessions = new List<DateTime>();

            // The foreach casts each element to ConfRepSession, so an IConfRepSession of any other
            // class throws InvalidCastException.
            foreach (ConfRepSession newSession in _AvailableSessions)
            {
                dtSessions.Add(newSession.SessionDate);
            }

            return dtSessions;
        }

        /// <summary>
        /// Same projection as above, with the session list filtered by productCode.
        /// </summary>
        public List<DateTime> GetAvailableSessionsDateTime(int productCode)
        {
            List<IConfRepSession> _AvailableSessions = new List<IConfRepSession>();

            _AvailableSessions = GetAvailableSessions(productCode);

            List<DateTime> dtSessions = new List<DateTime>();

            foreach (ConfRepSession newSession in _AvailableSessions)
            {
                dtSessions.Add(newSession.SessionDate);
            }

            return dtSessions;
        }

        /// <summary>
        /// The empty list created first is replaced by the operator's result, which is returned
        /// unchanged.
        /// </summary>
        public List<IConfRepSession> GetAvailableSessions()
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();

            List<IConfRepSession> Sessions = new List<IConfRepSession>();

            Sessions = dbo.GetAvailableSessions(sManagedObject);

            dbo.CloseConnection();

            return Sessions;
        }

        public List<IConfRepSession> GetAvailableSessions(int productCode)
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();

            List<IConfRepSession> Sessions = new List<IConfRepSession>();

            Sessions = dbo.GetAvailableSessions(sManagedObject, productCode);

            dbo.CloseConnection();

            return Sessions;
        }

        /// <summary>
        /// Bypasses DatabaseOperator and runs SQL directly on a SqlConnection built from the same
        /// connection string.
        /// </summary>
        public void DeleteTables()
        {
            SqlConnection sqlCon = new SqlConnection(sConnectionString);
            sqlCon.Open();

            // Setup command object to remove tables
            SqlCommand sqlDeleteTables = sqlCon.CreateCommand();
            // ConfRepQuery.DeleteTables is a format string whose {0} is filled with sDatabase
            // before execution.
            sqlDeleteTables.CommandText = string.Format(ConfRepQuery.DeleteTables, sDatabase);

            // Execute the command, not returning any information
            sqlDeleteTables.ExecuteNonQuery();

            sqlCon.Close();
        }

        /// <summary>
        /// The operator signals "no zero session" by returning DateTime.MinValue; any other date,
        /// however early, counts as existing.
        /// </summary>
        public bool IfZeroSessionExists()
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();

            DateTime dtMinimumValue = dbo.GetZeroSessionDateTime(sManagedObject);

            dbo.CloseConnection();

            // Exceptions from the operator are not caught here, so a failed connection surfaces to
            // the caller rather than reading as false.
            if (dtMinimumValue == DateTime.MinValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check as above, limited to the given productCode.
        /// </summary>
        public bool IfZeroSessionExists(int productCode)
        {
			DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
            dbo.OpenConnection();

            DateTime dtMinimumValue = dbo.GetZeroSessionDateTime(sManagedObject, productCode);

            dbo.CloseConnection();

            if (dtMinimumValue == DateTime.MinValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the other methods, this one takes the managed object as an argument instead of
        /// using sManagedObject.
        /// </summary>
        public Int32 GetZeroSessionId(string managedObject, int productCode)
        {
            try
            {
                DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
                dbo.OpenConnection();
                Int32 result = dbo.GetZeroSessionId(managedObject, productCode);
                dbo.CloseConnection();
                return result;
            }
            catch (Exception)
            {
                //Do nothing, return default value
            }
            // Any exception, including failure to open the connection, produces −1, so callers
            // must treat −1 as "not found or not readable".
            return -1;
        }

        /// <summary>
        /// Any failure yields DateTime.MinValue, the same value IfZeroSessionExists treats as "no
        /// zero session".
        /// </summary>
        public DateTime GetZeroSessionFullDateTime()
        {
            try
            {
                DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
                dbo.OpenConnection();
                DateTime result = dbo.GetZeroSessionFullDateTime(sManagedObject);
                dbo.CloseConnection();
                return result;
            }
            catch (Exception)
            {
                //Do nothing, return default value
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Same as above, limited to the given productCode; errors also give DateTime.MinValue.
        /// </summary>
        public DateTime GetZeroSessionFullDateTime(int productCode)
        {
            try
            {
                DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, sConnectionString, new TimeoutRegistryReader());
                dbo.OpenConnection();
                DateTime result = dbo.GetZeroSessionFullDateTime(sManagedObject, productCode);
                dbo.CloseConnection();
                return result;
            }
            catch (Exception)
            {
                //Do nothing, return default value
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Indexer assignment rather than Add, so assigning the same key twice overwrites it
        /// instead of throwing.
        /// </summary>
        void InitVariables()
        {
            dDoubledProperties[_sName] = EncodedStrings.GetString(-1509037491);
            dDoubledProperties[_sObjectPath] = EncodedStrings.GetString(-1509037476);
            dDoubledProperties[_sSid] = EncodedStrings.GetString(-1509037521);
        }
    }

    /// <summary>
    /// Holds one policy folder: a display name, an internal name, ten header strings and a list of
    /// settings. GPOProperties is null until set.
    /// </summary>
    public class ConfRepGPOFolder : IConfRepGPOFolder
    {
        private string sFolderName;
        public string FolderName
        {
            get { return sFolderName; }
            set { sFolderName = value; }
        }

        private string sFolderInternalName;
        public string FolderInternalName
        {
            get { return sFolderInternalName; }
            set { sFolderInternalName = value; }
        }

        private string sHeader0;
        public string Header0
        {
            get { return sHeader0; }
            set { sHeader0 = value; }
        }

        private string sHeader1;
        public string Header1
        {
            get { return sHeader1; }
            set { sHeader1 = value; }
        }

        private string sHeader2;
        public string Header2
        {
            get { return sHeader2; }
            set { sHeader2 = value; }
        }

        private string sHeader3;
        public string Header3
        {
            get { return sHeader3; }
            set { sHeader3 = value; }
        }

        private string sHeader4;
        public string Header4
        {
            get { return sHeader4; }
            set { sHeader4 = value; }
        }

        private string sHeader5;
        public string Header5
        {
            get { return sHeader5; }
            set { sHeader5 = value; }
        }

        private string sHeader6;
        public string Header6
        {
            get { return sHeader6; }
            set { sHeader6 = value; }
        }

        private string sHeader7;
        public string Header7
        {
            get { return sHeader7; }
            set { sHeader7 = value; }
        }

        private string sHeader8;
        public string Header8
        {
            get { return sHeader8; }
            set { sHeader8 = value; }
        }

        private string sHeader9;
        public string Header9
        {
            get { return sHeader9; }
            set { sHeader9 = value; }
        }

        /// <summary>
        /// Not created by the class; a reader must check for null before enumerating.
        /// </summary>
        private List<IConfRepGPOProperties> lGPOProperties;
        public List<IConfRepGPOProperties> GPOProperties
        {
            get { return lGPOProperties; }
            set { lGPOProperties = value; }
        }
    }

    /// <summary>
    /// Holds one policy object with its session, GUID, name and folder list; GPOFolders is null
    /// until assigned.
    /// </summary>
    public class ConfRepGPOObject : IConfRepGPOObject
    {
        private IConfRepSession adSession;
        public IConfRepSession Session
        {
            get { return adSession; }
            set { adSession = value; }
        }

        private string sObjectGUID;
        public string ObjectGUID
        {
            get { return sObjectGUID; }
            set { sObjectGUID = value; }
        }

        private string sObjectName;
        public string ObjectName
        {
            get { return sObjectName; }
            set { sObjectName = value; }
        }

        private List<IConfRepGPOFolder> lGPOFolders;
        public List<IConfRepGPOFolder> GPOFolders
        {
            get { return lGPOFolders; }
            set { lGPOFolders = value; }
        }
    }

    /// <summary>
    /// Holds one setting: an internal name and ten string value slots, all null until set.
    /// </summary>
    public class ConfRepGPOProperties : IConfRepGPOProperties
    {
        private string sSettingInternalName;
        public string SettingInternalName
        {
            get { return sSettingInternalName; }
            set { sSettingInternalName = value; }
        }

        private string sValue0;
        public string Value0
        {
            get { return sValue0; }
            set { sValue0 = value; }
        }

        private string sValue1;
        public string Value1
        {
            get { return sValue1; }
            set { sValue1 = value; }
        }

        private string sValue2;
        public string Value2
        {
            get { return sValue2; }
            set { sValue2 = value; }
        }

        private string sValue3;
        public string Value3
        {
            get { return sValue3; }
            set { sValue3 = value; }
        }

        private string sValue4;
        public string Value4
        {
            get { return sValue4; }
            set { sValue4 = value; }
        }

        private string sValue5;
        public string Value5
        {
            get { return sValue5; }
            set { sValue5 = value; }
        }

        private string sValue6;
        public string Value6
        {
            get { return sValue6; }
            set { sValue6 = value; }
        }

        private string sValue7;
        public string Value7
        {
            get { return sValue7; }
            set { sValue7 = value; }
        }

        private string sValue8;
        public string Value8
        {
            get { return sValue8; }
            set { sValue8 = value; }
        }

        private string sValue9;
        public string Value9
        {
            get { return sValue9; }
            set { sValue9 = value; }
        }
    }

    /// <summary>
    /// One tracked object as written by AddObject and AddObjectReturnGuid; the save paths fill its
    /// type, GUID and session from the first property of a group.
    /// </summary>
    public class ConfRepObject : IConfRepObject
    {
        /// <summary>
        /// Takes the concrete ConfRepSession but stores it as IConfRepSession, so the Session
        /// setter can later accept other implementations.
        /// </summary>
        public ConfRepObject(ConfRepSession adSession, string sObjectType, string sObjectName,
            string sObjectGUID, string sObjectPath, string sObjectSid)
        {
            this.adSession = adSession;
            this.sObjectType = sObjectType;
            this.sObjectName = sObjectName;
            this.sObjectGUID = sObjectGUID;
            this.sObjectPath = sObjectPath;
            this.sObjectSid = sObjectSid;
        }

        /// <summary>
        /// Starts every string as empty rather than null, which the save paths rely on when they
        /// test ObjectName and ObjectPath with IsNullOrEmpty, and gives the object a new
        /// ConfRepSession until the caller replaces it.
        /// </summary>
        public ConfRepObject()
        {
            this.adSession = new ConfRepSession();
            this.sObjectType = string.Empty;
            this.sObjectName = string.Empty;
            this.sObjectGUID = string.Empty;
            this.sObjectPath = string.Empty;
            this.sObjectSid = string.Empty;
        }

        private IConfRepSession adSession;
        public IConfRepSession Session
        {
            get { return adSession; }
            set { adSession = value; }
        }

        private string sObjectType;
        public string ObjectType
        {
            get { return sObjectType; }
            set { sObjectType = value; }
        }

        private string sObjectName;
        public string ObjectName
        {
            get { return sObjectName; }
            set { sObjectName = value; }
        }

        private string sObjectGUID;
        public string ObjectGUID
        {
            get { return sObjectGUID; }
            set { sObjectGUID = value; }
        }

        private string sObjectPath;
        public string ObjectPath
        {
            get { return sObjectPath; }
            set { sObjectPath = value; }
        }

        private string sObjectSid;
        public string ObjectSid
        {
            get { return sObjectSid; }
            set { sObjectSid = value; }
        }
    }
}
