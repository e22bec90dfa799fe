/*
 * Settable holder for the values the subscription mailer reads. The interface exposes getters
 * only, so values are filled in through this class, and the object can then be passed wherever
 * only ISubscriptionMailParameters is expected.
 */
namespace sessioninterfaces
{
    /// <summary>
    /// Class describing all parameters needed to send user report subscription via email
    /// </summary>
    public class SubscriptionMailParameters : ISubscriptionMailParameters
    {
        /// <summary>
        /// Until set, the string fields are null and provider holds the enum's default value;
        /// nothing here checks for missing values.
        /// </summary>
        private string managedObjectName;
        private string subscriptionFilePath;
        private eSessionProvider provider;        
        private string productName;
        private string sender;
        private string header;
        private string footer;

        #region ISubscriptionMailParameters Members

        public string ManagedObjectName
        {
            get { return managedObjectName; }
            set { managedObjectName = value; }
        }

        /// <summary>
        /// Stored as given; the path is not checked for existence here.
        /// </summary>
        public string SubscriptionFilePath
        {
            get { return subscriptionFilePath; }
            set { subscriptionFilePath = value; }
        }

        public eSessionProvider Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }
        
        /// <summary>
        /// Sender, header and footer are plain strings, with no format checks.
        /// </summary>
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
