/*
 * Lifecycle contract with separate initialize, run and shutdown steps.
 */
namespace SoltaRia.GooPatient.Applications.Controllers
{
    public interface IModuleController
    {
        void Initialize();
        void Run();
        void Shutdown();
    }
}
