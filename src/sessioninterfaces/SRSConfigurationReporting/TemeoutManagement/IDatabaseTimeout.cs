namespace sessioninterfaces.SRSConfigurationReporting.TemeoutManagement
{
    // Timeouts in seconds for a database connection and for one operation on it.
    public interface IDatabaseTimeout
    {
        int ConnectionTimeout { get; }
        int OperationTimeout { get; }
    }
}
