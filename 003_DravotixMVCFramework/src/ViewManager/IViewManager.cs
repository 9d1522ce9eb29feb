using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// Lays out views and passes them the data and requests of its plug-in.
    /// </summary>
    public interface IViewManager : ISubscriber, IPublisher, IRequestRouter, IStartable
    {
        void SetViewManagerState(IViewManagerState viewState);
        IViewManagerState GetViewManagerState();
        void InitPluginComponent(IPlugin plugin);
    }

    /// <summary>
    /// Creates view managers.
    /// </summary>
    public interface IViewManagerFactory
    {
        IViewManager CreateViewManager();
    }

    /// <summary>
    /// The layout and views of a view manager.
    /// </summary>
    public interface IViewManagerState
    {
        ILayoutNode MainLayout { get; set; }
        ILayoutNode ToolLayout { get; set; }
        int MainHeight { get; set; }
        List<IView> Views { get; }
    }

    /// <summary>
    /// A node of a view manager's layout tree.
    /// </summary>
    public interface ILayoutNode
    {
        ILayoutNode Parent { get; set; }
    }

    /// <summary>
    /// Raised when the view of a layout node is minimized.
    /// </summary>
    public delegate void OnViewMinimized(ViewLayoutNode node);
}
