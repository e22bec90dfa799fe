/*
 * The interfaces of the configuration-reporting holders and of the workflow, each with the members
 * that its implementing class and its callers use.
 */
using System;
using System.Collections.Generic;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public interface IConfRepSession
    {
        DateTime SessionDate { get; set; }
    }

    public interface IConfRepObjectType
    {
        string ObjectTypeName { get; set; }
    }

    public interface IConfRepObjectProperty
    {
        string ObjectOriginalPropertyName { get; set; }
        string ObjectPropertyName { get; set; }
    }

    public interface IConfRepObjectPropertyValue
    {
        IConfRepObjectProperty ObjectProperty { get; set; }
        string Value { get; set; }
        string BeforeValue { get; set; }
    }

    public interface IConfRepPropertyValue
    {
        IConfRepSession Session { get; set; }
        IConfRepObjectType ObjectType { get; set; }
        IConfRepObjectProperty ObjectProperty { get; set; }
        string ObjectGUID { get; set; }
        string Value { get; set; }
        string BeforeValue { get; set; }
    }

    public interface IConfRepObject
    {
        IConfRepSession Session { get; set; }
        string ObjectType { get; set; }
        string ObjectName { get; set; }
        string ObjectGUID { get; set; }
        string ObjectPath { get; set; }
        string ObjectSid { get; set; }
    }

    public interface IConfRepSecurityEntry
    {
        int PropertyFlagValue { get; set; }
        Guid ObjectGUID { get; set; }
        string SID { get; set; }
        ConfRepSecurityEntryType Type { get; set; }
        bool Calculated { get; set; }
    }

    public interface IConfRepSecurityName
    {
        string Name { get; set; }
        string SID { get; set; }
        ConfRepSecurityNameType Type { get; set; }
    }

    public interface IConfRepSecurityValue
    {
        bool Inherited { get; set; }
        string BaseACL { get; set; }
        List<IConfRepSecurityEntry> SecurityEntries { get; set; }
    }

    public interface IConfRepObjectValue
    {
        IConfRepObject ConfRepObject { get; set; }
        List<IConfRepObjectPropertyValue> PropertyValues { get; set; }
        IConfRepSecurityValue DACLValue { get; set; }
        IConfRepSecurityValue SACLValue { get; set; }
    }

    // A change of a whole object, with its property values and security.
    public interface IConfRepObjectChanges
    {
        ChangeType ObjectChangeType { get; set; }
        IConfRepObjectValue Value { get; set; }
    }

    // A change of one property value, as SaveChangesToDatabase reads it.
    public interface IConfRepChanges
    {
        ChangeType ObjectChangeType { get; set; }
        IConfRepPropertyValue Value { get; set; }
    }

    public interface IConfRepGPOProperties
    {
        string SettingInternalName { get; set; }
        string Value0 { get; set; }
        string Value1 { get; set; }
        string Value2 { get; set; }
        string Value3 { get; set; }
        string Value4 { get; set; }
        string Value5 { get; set; }
        string Value6 { get; set; }
        string Value7 { get; set; }
        string Value8 { get; set; }
        string Value9 { get; set; }
    }

    public interface IConfRepGPOFolder
    {
        string FolderName { get; set; }
        string FolderInternalName { get; set; }
        string Header0 { get; set; }
        string Header1 { get; set; }
        string Header2 { get; set; }
        string Header3 { get; set; }
        string Header4 { get; set; }
        string Header5 { get; set; }
        string Header6 { get; set; }
        string Header7 { get; set; }
        string Header8 { get; set; }
        string Header9 { get; set; }
        List<IConfRepGPOProperties> GPOProperties { get; set; }
    }

    public interface IConfRepGPOObject
    {
        IConfRepSession Session { get; set; }
        string ObjectGUID { get; set; }
        string ObjectName { get; set; }
        List<IConfRepGPOFolder> GPOFolders { get; set; }
    }

    public interface IConfRepGeneralWorkflow
    {
        void SaveChangesToDatabase(List<IConfRepChanges> ChangesList);
        void SaveChangesToDatabase(List<IConfRepObjectChanges> ChangesList);
        void SaveSnapshotToDatabase(List<IConfRepPropertyValue> ObjectsList);
        void SaveSnapshotToDatabase(List<IConfRepObjectValue> ObjectsList);
        void DeleteZeroSession();
        void DeleteZeroSession(int productCode);
        void DeleteSession(IConfRepSession Session);
        void DeleteSession(IConfRepSession Session, int productCode);
        List<DateTime> GetAvailableSessionsDateTime();
        List<DateTime> GetAvailableSessionsDateTime(int productCode);
        List<IConfRepSession> GetAvailableSessions();
        List<IConfRepSession> GetAvailableSessions(int productCode);
        void DeleteTables();
        bool IfZeroSessionExists();
        bool IfZeroSessionExists(int productCode);
        Int32 GetZeroSessionId(string managedObject, int productCode);
        DateTime GetZeroSessionFullDateTime();
        DateTime GetZeroSessionFullDateTime(int productCode);
    }

    // Opens a connection, as TimeoutOpenSqlConnection does with its retries.
    public interface IOpenConnectionOperation
    {
        void Open();
    }
}
