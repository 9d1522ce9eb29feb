using System.Windows.Forms;
using Dravotix.MVCFramework.Plugin;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Raised when a wrapped control is pinned or unpinned.
    /// </summary>
    public delegate void OnControlPinnedChanged(Control wrapper, Control control);

    /// <summary>
    /// Raised when a plug-in is selected or removed in a PluginControl.
    /// </summary>
    public delegate void OnPluginSelectedChanged(PluginControl sender, IPlugin plugin);
}
