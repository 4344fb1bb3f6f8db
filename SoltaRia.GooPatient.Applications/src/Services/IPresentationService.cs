namespace SoltaRia.GooPatient.Applications.Services
{
    /// <summary>
    /// Interface for the Presentation layer for the services layer.
    /// </summary>
    public interface IPresentationService
    {
        /// <summary>
        /// Width of the virtual screen, which spans all monitors together.
        /// </summary>
        double VirtualScreenWidth { get; }
        double VirtualScreenHeight { get; }
        /// <summary>
        /// Sets up the cultures used for formatting and display.
        /// </summary>
        void InitializeCultures();
    }
}
