using System.Windows;

namespace galsato
{
    /// <summary>
    /// The program's start: opens WeiqiClient, the main window.
    /// </summary>
    public partial class App : Application
    {
    }
}
