using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Domain;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SoltaRia.GooPatient.Tests
{
    /// <summary>
    /// The program composed as App composes it, with the test views and services in place of the
    /// WPF ones. With the database, the module controller is initialized and run, which opens a
    /// new database file in a data folder of the test's own.
    /// </summary>
    public sealed class TestProgram : IDisposable
    {
        private readonly string dataHome;

        public TestProgram(bool database = true)
        {
            User.Reset();
            dataHome = Path.Combine(Path.GetTempPath(), "goopatient-tests", Guid.NewGuid().ToString("N"));
            // Mono places the user's local application data under XDG_DATA_HOME.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            var catalog = new AggregateCatalog(new TypeCatalog(PartsThatLoad(typeof(ModuleController).Assembly)), new AssemblyCatalog(typeof(TestProgram).Assembly));
            Container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
            Container.ComposeExportedValue(Container);
            Module = Container.GetExportedValue<IModuleController>();
            if (database)
            {
                Module.Initialize();
                Module.Run();
            }
        }

        public CompositionContainer Container { get; }

        public IModuleController Module { get; }

        public TestMessageService Messages => (TestMessageService)Get<System.Waf.Applications.Services.IMessageService>();

        public ShellViewModel Shell => Get<ShellViewModel>();

        public T Get<T>() => Container.GetExportedValue<T>();

        /// <summary>
        /// A second context on the same file, to see what was written.
        /// </summary>
        public GooPatientContext Stored() => new GooPatientContext(Shell.DatabasePath);

        /// <summary>
        /// The assembly's types but those Mono cannot load because they hold WPF types, such as
        /// the view models built on CollectionViewSource.
        /// </summary>
        private static IEnumerable<Type> PartsThatLoad(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            return types.Where(t =>
            {
                try
                {
                    var all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                    foreach (var field in t.GetFields(all)) _ = field.FieldType.FullName;
                    foreach (var member in t.GetMembers(all)) member.IsDefined(typeof(ExportAttribute), false);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }).ToList();
        }

        public void Dispose()
        {
            if (Shell.DatabasePath != null) Module.Shutdown();
            Container.Dispose();
            if (Directory.Exists(dataHome)) Directory.Delete(dataHome, true);
        }
    }
}
