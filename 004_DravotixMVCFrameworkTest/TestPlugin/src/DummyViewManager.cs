using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.View;
using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCFramework.TestPlugin.ViewManager
{
    /// <summary>
    /// Shows one DummyView, so it subscribes to what that view wants: DData.
    /// </summary>
    public class DummyViewManager : AbstractStandardViewManager
    {
        /// <summary>
        /// True once Start has been called.
        /// </summary>
        public bool Started = false;

        public DummyViewManager(IRequestRouter requestRouter, IPublisher publisher)
            : base(requestRouter, publisher)
        {
        }

        protected override void setupViewManager()
        {
            // Runs from the base constructor, which lays out and subscribes the state's views.
            DummyView view = new DummyView(this, this);
            StandardViewManagerState state = new StandardViewManagerState();
            state.MainLayout = new ViewLayoutNode(view);
            state.Views.Add(view);
            SetViewManagerState(state);
        }

        protected override void viewSizeChanged(IView view, int splitPercentage) { }

        protected override void mainPanelHeightChanged(int height) { }

        protected override bool handledPublishedData(DataPacket dataPacket)
        {
            return false;
        }

        public override void Start()
        {
            Started = true;
        }
    }
}
