namespace sessioninterfaces
{
    public enum eSessionProvider
    {
    }

    public enum SessionStatus
    {
    }

    public enum ProviderParameterStyle
    {
    }

    public enum SessionReportRunnerStatus
    {
    }
}
