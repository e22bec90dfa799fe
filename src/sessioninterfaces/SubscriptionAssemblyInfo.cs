namespace sessioninterfaces
{
    public static class SubscriptionAssemblyInfo
    {
        public static string AssemblyName
        {
            get { return "RemoteSRSReportingSubscriptions"; }
        }        
        
        public static string SubscriptionMailerType
        {
            get { return string.Format("{0}.{1}","RemoteSRSReportingSubscriptions","SubscriptionMailer"); }
        }
    }
}
