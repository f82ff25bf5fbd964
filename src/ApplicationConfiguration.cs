namespace POC_man
{
    internal static class ApplicationConfiguration
    {
        /// <summary>
        ///  Initializes the application configuration.
        /// </summary>
        public static void Initialize()
        {
            // Please see https://aka.ms/applicationconfiguration.md for more details.
            global::System.Windows.Forms.Application.EnableVisualStyles();
            // Throws if called after the first window has been created.
            global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Scales to the system DPI at startup, and the window is stretched on monitors with a
            // different DPI.
            global::System.Windows.Forms.Application.SetHighDpiMode(HighDpiMode.SystemAware);
        }
    }
}
