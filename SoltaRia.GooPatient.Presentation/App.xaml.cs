/*
 * Builds the MEF container from three assemblies: the application layer, this presentation
 * assembly and WAF's presentation services. It then fetches the module controller and calls
 * Initialize and Run on it. On exit it shuts the controller down and then disposes the container.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using SoltaRia.GooPatient.Applications.Controllers;

namespace SoltaRia.GooPatient.Presentation
{
    /// <summary>
    /// The start: composes the Applications, Presentation and WAF parts with MEF and runs the
    /// module controller.
    /// </summary>
    public partial class App : Application
    {
        private CompositionContainer container;
        private IModuleController moduleController;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var catalog = new AggregateCatalog();
            catalog.Catalogs.Add(new AssemblyCatalog(typeof(ModuleController).Assembly));
            catalog.Catalogs.Add(new AssemblyCatalog(typeof(App).Assembly));
            // Contributes the WAF presentation services, such as the message service, as exports
            // that the other parts can import.
            catalog.Catalogs.Add(new AssemblyCatalog(typeof(System.Waf.Presentation.Services.MessageService).Assembly));

            container = new CompositionContainer(catalog);
            // ModuleController imports the container itself.
            container.ComposeExportedValue(container);

            // GetExportedValue throws unless exactly one IModuleController export is found in the
            // catalogs.
            moduleController = container.GetExportedValue<IModuleController>();
            moduleController.Initialize();
            moduleController.Run();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Shutdown runs before the container is disposed, since disposing the container also
            // disposes the parts it created, the controller among them.
            if (moduleController != null) moduleController.Shutdown();
            if (container != null) container.Dispose();

            base.OnExit(e);
        }
    }
}
