using System.Drawing;
using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.View
{
    /// <summary>
    /// A view shown by a view manager or in a window of its own.
    /// </summary>
    public interface IView : ISubscriber, IStartable
    {
        bool Minimized { get; set; }
        string Name { get; }
        Image ViewImage { get; }
        bool ToolBarVisible { get; }
    }

    /// <summary>
    /// Raised when a view is minimized or restored.
    /// </summary>
    public delegate void OnMinimizedChanged(bool minimized);
}
