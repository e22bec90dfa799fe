/*
 * The enums of the configuration-reporting holders. Only ChangeType's members are named by the
 * code; the security entry and name types carry no named member here, and DatabaseOperator stores a
 * name type as an int.
 */
namespace sessioninterfaces.SRSConfigurationReporting
{
    public enum ChangeType
    {
        Created,
        Modified
    }

    public enum ConfRepSecurityEntryType
    {
    }

    public enum ConfRepSecurityNameType
    {
    }
}
