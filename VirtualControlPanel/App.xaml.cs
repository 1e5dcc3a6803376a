using System.Windows;

namespace VirtualControlPanel
{
    /// <summary>
    /// The Virtual Control Panel: opens the jog panel, and ends when the jog panel closes
    /// </summary>
    public partial class App : Application
    {
    }
}
