/*
 * Contract for a session source initialized with a repository path, a managed object and a
 * provider kind; it lists sessions, deletes one, and reports an initialization status.
 */
using System.Collections.Generic;

namespace sessioninterfaces
{
    public interface IChangeReporterSessionProvider
    {
        void Initialize(string strRepositaryPath, string strManagedObject, eSessionProvider pt);
        void DeleteSession(string repositoryPath, string managedObject, IChangeReporterSession session);
        List<IChangeReporterSession> Sessions { get; }
        ProviderInitStatus Status { get; }
    }
}
