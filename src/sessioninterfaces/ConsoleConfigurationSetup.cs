/*
 * Two setup contracts that store a configuration and remove it. Account name and password can be
 * set but not read back through either interface, and the second variant passes a task name to its
 * store step.
 */
namespace sessioninterfaces
{
    public interface IConsoleConfigurationSetup
    {
        void ProcessStoringConfiguration();

        void Remove();

        string Account_Name
        {
            set;
        }

        string Account_Password
        {
            set;
        }
    }


    public interface IConsoleConfigurationSetup2
    {
        void ProcessStoringConfiguration2(string LongTaskName);

        void Remove();

        string Account_Name
        {
            set;
        }

        string Account_Password
        {
            set;
        }
    }
}
