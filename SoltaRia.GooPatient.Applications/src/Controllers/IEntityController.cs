/*
 * Contract for a controller that initializes, reports unsaved changes, saves and shuts down.
 */
namespace SoltaRia.GooPatient.Applications.Controllers
{
    public interface IEntityController
    {
        bool HasChanges { get; }
        void Initialize();
        bool CanSave();
        bool Save();
        void Shutdown();
    }
}
