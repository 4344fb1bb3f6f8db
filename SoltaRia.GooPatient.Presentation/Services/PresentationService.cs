/*
 * Exported as the single IPresentationService: reports the virtual screen size and sets the
 * program's cultures at start.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using SoltaRia.GooPatient.Applications.Properties;
using SoltaRia.GooPatient.Applications.Services;

namespace SoltaRia.GooPatient.Presentation.Services
{
    [Export(typeof(IPresentationService))]
    public class PresentationService : IPresentationService
    {
        /// <summary>
        /// The virtual screen is the bounding box of all monitors, in device-independent units.
        /// </summary>
        public double VirtualScreenWidth { get { return SystemParameters.VirtualScreenWidth; } }

        public double VirtualScreenHeight { get { return SystemParameters.VirtualScreenHeight; } }

        /// <summary>
        /// SelectedLanguage 1 is English; 0, and any other value, keeps the system's culture. WPF's
        /// language follows the current culture either way.
        /// </summary>
        public void InitializeCultures()
        {
            if (Settings.Default.SelectedLanguage == 1)
            {
                var culture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                // The default cultures reach threads created later; setting CurrentCulture alone
                // would leave those on the system culture.
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
            }

            // Without this, WPF bindings format dates and numbers as en-US whatever the culture
            // is. OverrideMetadata throws if it is called a second time for the same type, so this
            // runs once per process.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }
    }
}
