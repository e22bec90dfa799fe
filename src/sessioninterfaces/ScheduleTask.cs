/*
 * Contracts for emailing report subscriptions: a read-only set of mail parameters, and a mailer
 * that sends reports using SMTP settings and those parameters, passing back warnings.
 */
using System.Windows.Forms;
using System.Security;
using EllaVanLib;



namespace sessioninterfaces
{
    public interface ISubscriptionMailParameters
    {
        string ManagedObjectName { get; }
        string SubscriptionFilePath { get; }
        eSessionProvider Provider { get; }
        string ProductName { get;}
        string Sender { get;}
        string Header { get;}
        string Footer { get; }
    }

    public interface ISubscriptionMailer
    {
        void SendSrsReports(ISMTPSettings serverParams, ISubscriptionMailParameters mailParameters, out string[] warnings);
    }
}
