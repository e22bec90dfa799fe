/*
 * Contracts for a list of machines. Each entry carries a name, description, session status, error
 * text and dump path, and the list records the selected server and dump plus a managed-object
 * path.
 */
using System.Collections.Generic;

namespace sessioninterfaces
{
    public interface IComputer
    {
        string Name { get; set; }
        string Description { get; set; }
        SessionStatus Status { get; set; }
        string ErrorText { get; set; }
        string PathDump { get; set; }
    }

    public interface IComputerList
    {
        List<IComputer> ComputerList { get; set; }
        string SelectServer { get; set; }
        string SelectDump { get; set; }
        string PathManagedObject { get; set; }
    }
}
