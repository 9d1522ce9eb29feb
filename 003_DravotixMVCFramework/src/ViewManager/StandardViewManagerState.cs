using System.Collections.Generic;
using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// Plain holder of a view manager's layout and views.
    /// </summary>
    public class StandardViewManagerState : IViewManagerState
    {
        private ILayoutNode mainLayout;
        private ILayoutNode toolLayout;
        private int mainHeight = 100;
        private List<IView> views = new List<IView>();

        public ILayoutNode MainLayout
        {
            get { return mainLayout; }
            set { mainLayout = value; }
        }

        public ILayoutNode ToolLayout
        {
            get { return toolLayout; }
            set { toolLayout = value; }
        }

        /// <summary>
        /// Height of the main panel in percent.
        /// </summary>
        public int MainHeight
        {
            get { return mainHeight; }
            set { mainHeight = value; }
        }

        public List<IView> Views
        {
            get { return views; }
        }
    }
}
