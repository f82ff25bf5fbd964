namespace POC_man
{
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any form is created so the styles and DPI mode take effect.
            ApplicationConfiguration.Initialize();
            Application.Run(new Form1());
        }
    }
}
