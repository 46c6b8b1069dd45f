/*
 * Contracts for widgets, which need Init before Tick and Dispose at teardown; settings panels need
 * only Init.
 */
namespace DashBar.Classes.controls
{
    public interface IBaseControl
    {
        void Tick();

        void Init();

        void Dispose();
    }

    public interface IBaseSettingsControl
    {
        void Init();
    }
}
