/*
 * Upgrade contract initialized with a managed-object name and an old install path. It reports the
 * old repository path and whether to ask before copying dumps, copies dumps and extensions, and
 * stores a new repository path. The derived interface adds an install step.
 */
namespace sessioninterfaces
{
    public interface INCMProductUpgrageActions
    {
        string OldRepositaryPath { get; }

        bool NeedToAskUserAboutDumpCopying { get; }

        void PerformCopyDumpsAndExtensions(string from_, string to_);

        void Init(string MOName, string OldApplicationInstallationPath);

        void StoreNewRepositoryPathAndMoveProfile(string new_repos);

        
    }

    public interface INCMProductUpgrageActions2 : INCMProductUpgrageActions
    {
        void PerformInstallAction();
    }
}
