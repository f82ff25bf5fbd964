// Stand-in for Application.SetHighDpiMode and HighDpiMode, which net48 lacks. Mono's Windows Forms
// has no DPI modes, so setting one changes nothing.
namespace System.Windows.Forms
{
    public enum HighDpiMode
    {
        SystemAware
    }

    public static class HighDpiModeExtensions
    {
        extension(Application)
        {
            public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;
        }
    }
}
