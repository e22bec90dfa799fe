/*
 * Upgrade contract that takes silent-mode and console-open flags and runs the upgrade steps.
 */
namespace sessioninterfaces
{
    public interface IEMCUpgradeActions
    {
        void InitData(bool setup_silent_mode, bool _isMMCOpened);
        void PerformUpgradeActions();
    }
}
