namespace sessioninterfaces
{
    /// <summary>
    /// Class describing all parameters needed to send user report subscription via email
    /// </summary>
    public class SubscriptionMailParameters : ISubscriptionMailParameters
    {
        private string managedDomainName;
        private string subscriptionModeFilePath;
        private eSessionProvider selectedSessionType;        
        private string productName;
        private string sender;
        private string header;
        private string footer;

        #region ISubscriptionMailParameters Members

        public string ManagedObjectName
        {
            get { return managedDomainName; }
            set { managedDomainName = value; }
        }

        public string SubscriptionFilePath
        {
            get { return subscriptionModeFilePath; }
            set { subscriptionModeFilePath = value; }
        }

        public eSessionProvider Provider
        {
            get { return selectedSessionType; }
            set { selectedSessionType = value; }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }
        
        public string Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        public string Header
        {
            get { return header; }
            set { header = value; }
        }

        public string Footer
        {
            get { return footer; }
            set { footer = value; }
        }

        #endregion
    }
}
