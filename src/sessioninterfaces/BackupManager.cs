/*
 * Contracts for loading and saving backups, and for a named source that lists the backups it has
 * available.
 */
namespace sessioninterfaces
{
    public interface IBackupManager
    {

        void Load();

               void Save();

    }

    public interface IBackupProvider
    {

        string Name();

        string[] AvailableBackups();

    }
}
