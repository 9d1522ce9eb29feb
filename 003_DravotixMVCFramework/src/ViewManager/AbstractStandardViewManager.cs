using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.View;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Plugin;


namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// This class defines a member that implements the <see cref="IViewManager"/> interface.
    /// 
    /// This class implements a view management class for MVC architecture.
    /// Most UI development using this framework should inherit from this class to implement the UI.
    /// </summary>
    public abstract class AbstractStandardViewManager: UserControl, IViewManager
    {
        /// <summary>
        /// A reference to the <see cref="IRequestRouter"/> maintained by the framework &
        /// provided to all views/control/model members when they are initialized.
        /// 
        /// This usually is the same underlying object as the publisher member in this class,
        /// but is declared as the interface rather than the concrete type for clarity.
        /// </summary>
        protected IRequestRouter requestRouter = null;

        /// <summary>
        /// A reference to the <see cref="IPublisher"/> maintained by the framework &
        /// provided to all views/control/model members when they are initialized.
        /// </summary>
        protected IPublisher publisher = null;

        /// <summary>
        /// A reference to the <see cref="IPlugin"/> which "owns" this generation of the ViewManager.
        /// </summary>
        protected IPlugin plugin;

        /// <summary>
        /// This publisher delivers only to this manager's views and to subscribers added through
        /// Subscribe, never to the outer publisher's audience.
        /// </summary>
        private StandardPublisher internalPublisher = new StandardPublisher();
        /// <summary>
        /// This stays null until SetViewManagerState is called. Every caller of GetViewManagerState
        /// dereferences it without a check.
        /// </summary>
        private IViewManagerState viewManagerState;

        private Panel viewPanel;
        private Panel toolPanel;
        private Panel mainPanel;

        /// <summary>
        /// The strip holding buttons for minimized views.
        /// </summary>
        protected ToolStrip minimizeStrip;

        /// <summary>
        /// The menu strip of this view manager.
        /// </summary>
        protected MenuStrip menuStrip;

        /// <summary>
        /// The strip holding buttons for the tool views.
        /// </summary>
        protected ToolStrip toolViewStrip;

        private IContainer components = null;

        /// <summary>
        /// A member that holds a unique identifier to identify the requester
        /// of the request.
        /// </summary>
        protected string requesterID;

        #region View Management
        // Derived classes should override these

        /// <summary>
        /// This method is called when a view panel has been resized.
        /// </summary>
        /// <param name="view">The view which was resized.</param>
        /// <param name="splitPercentage">The new split percentage of the view.</param>
        protected abstract void viewSizeChanged(IView view, int splitPercentage);

        /// <summary>
        /// This method is called when the main panel has been resized.
        /// </summary>
        /// <param name="height">The new height of the main panel.</param>
        protected abstract void mainPanelHeightChanged(int height);
        /// <summary>
        /// Called from the base constructor after InitializeComponent and before the first layout,
        /// so the strips and menu already exist but no derived constructor body has run yet. It
        /// must call SetViewManagerState, because the constructor reads that state right afterwards
        /// to build the layout and subscribe the views.
        /// </summary>
        protected abstract void setupViewManager();

        /// <summary>
        /// This method lets derived classes handle published data themselves.
        /// </summary>
        /// <param name="dataPacket">The published <see cref="DataPacket"/>.</param>
        /// <returns>True if the data was handled, false if it should be passed on to the views.</returns>
        protected abstract bool handledPublishedData(DataPacket dataPacket);

        #endregion

        /// <summary>
        /// This method starts the view manager.
        /// </summary>
        public abstract void Start();

        protected AbstractStandardViewManager(IRequestRouter requestRouter, IPublisher publisher)
        {
            InitializeComponent();

            // A fresh GUID for each instance. RouteRequest stamps it on outgoing requests, and
            // HandlePublishedData accepts only packets that carry it, so two managers never
            // receive each other's results.
            this.requesterID = System.Guid.NewGuid().ToString();

            this.requestRouter = requestRouter;
            this.publisher = publisher;

            setupViewManager();

            performLayout(mainPanel, GetViewManagerState().MainLayout, GetViewManagerState().ToolLayout, GetViewManagerState().MainHeight);

            // Handle subscribing views as appropriate.
            foreach (IView currentView in GetViewManagerState().Views)
            {
                // Only the views present in the state at construction are subscribed. Views added
                // to the state later do not receive published data this way.
                foreach (Type currentType in currentView.DesiredSubscriptions)
                {
                    internalPublisher.Subscribe(currentView, currentType);
                }
            }
        }

        /// <summary>
        /// A split counts as minimized only when both of its children do. Any other node type,
        /// including null and list nodes, counts as not minimized.
        /// </summary>
        private bool isMinimized(ILayoutNode layoutNode)
        {
            if (layoutNode is SplitLayoutNode)
            {
                SplitLayoutNode splitLayoutNode = (SplitLayoutNode)layoutNode;

                if (isMinimized(splitLayoutNode.LeftChild) && isMinimized(splitLayoutNode.RightChild))
                {
                    return true;
                }

            }
            else if (layoutNode is ViewLayoutNode)
            {
                ViewLayoutNode viewLayoutNode = (ViewLayoutNode)layoutNode;

                if (viewLayoutNode.View.Minimized)
                {
                    return true;
                }
            }


            return false;
        }
        

        /// <summary>
        /// This replaces viewPanel and toolPanel with new panels and adds the result to mainPanel.
        /// Callers clear mainPanel first so the old tree does not stay underneath the new one.
        /// </summary>
        private void performLayout(Panel mainPanel, ILayoutNode mainLayout, ILayoutNode toolLayout, int mainHeight)
        {
            viewPanel = new Panel();
            viewPanel.Dock = DockStyle.Fill;
            viewPanel.Size = new Size(mainPanel.Width, mainPanel.Height);

            toolPanel = new Panel();
            toolPanel.Dock = DockStyle.Fill;
            toolPanel.Size = new Size(mainPanel.Width, mainPanel.Height);

            int maximizedToolCount;

            // The tool area and its strip buttons are built only when the tool layout is a
            // LinkedListLayoutNode. Any other node leaves the tool panel empty.
            if (toolLayout is LinkedListLayoutNode)
            {
                maximizedToolCount = this.maximizedToolCount(toolLayout);
                this.layoutToolPanels(this.toolPanel, toolLayout, true);
            }

            layoutMainPanels(viewPanel, mainLayout);
            // When no tool view is visible, the tool panel is empty, so the view panel fills the
            // main panel directly and there is no horizontal splitter.
            if (toolPanel.Controls.Count == 0)
            {
                mainPanel.Controls.Add(viewPanel);
            }
            else
            {
                SplitContainer splitPanel = new SplitContainer();
                splitPanel.Size = mainPanel.Size;
                splitPanel.Dock = DockStyle.Fill;
                splitPanel.Orientation = Orientation.Horizontal;
                splitPanel.Panel1.Controls.Add(viewPanel);
                splitPanel.Panel2.Controls.Add(toolPanel);
                // mainHeight is a percentage of the main panel's height. For example, a height of
                // 400 and a mainHeight of 75 put the splitter at 300.
                splitPanel.SplitterDistance = (int)(mainPanel.Height * ((double)mainHeight / 100));
                splitPanel.SplitterMoved += new SplitterEventHandler(splitPanel_SplitterMoved);
                mainPanel.Controls.Add(splitPanel);
            }

            // This must run after layoutMainPanels, which is the step that fills the minimize
            // strip. The strip is shown only while at least one main view is minimized.
            if (this.minimizeStrip.Items.Count == 0)
            {
                this.minimizeStrip.Visible = false;
            }
            else
            {
                this.minimizeStrip.Visible = true;
            }
        }

        private int maximizedToolCount(ILayoutNode currentNode)
        {
            if (currentNode is LinkedListLayoutNode) {
                LinkedListLayoutNode linkedListLayoutNode = (LinkedListLayoutNode)currentNode;
                if (linkedListLayoutNode != null && linkedListLayoutNode.Child != null)
                {
                    if (linkedListLayoutNode.View.Minimized)
                    {
                        return maximizedToolCount(linkedListLayoutNode.Child);
                    }
                    else
                    {
                        return 1 + maximizedToolCount(linkedListLayoutNode.Child);
                    }
                }
                else
                    return 0;
            }
            // Non-list nodes, including null, count as zero.
            return 0;
        }

        /// <summary>
        /// Each visible tool view goes into the first pane of a vertical split, and the rest of the
        /// list is laid out recursively in the second pane. A minimized view gets no pane but still
        /// gets a strip button when layoutButtons is true.
        /// </summary>
        private void layoutToolPanels(Panel currentPanel, ILayoutNode currentNode, bool layoutButtons)
        {

            if (currentNode is LinkedListLayoutNode) {
                LinkedListLayoutNode linkedListLayoutNode = (LinkedListLayoutNode)currentNode;
                if (linkedListLayoutNode != null)
                {
                    //create a fresh ViewLayoutNode node for our use
                    ViewLayoutNode currentlayoutNode = new ViewLayoutNode(linkedListLayoutNode.View);
                    currentlayoutNode.Parent = linkedListLayoutNode;

                    if (layoutButtons == true)
                    {
                        // Layout tool panel buttons based on information in linkedlist layout node.
                        ViewToolStripButton viewButton = new ViewToolStripButton(currentlayoutNode);
                        viewButton.CheckOnClick = true;
                        // The button is checked exactly when the view is minimized.
                        if (!linkedListLayoutNode.View.Minimized)
                        {
                            viewButton.CheckState = CheckState.Unchecked;
                        }
                        else
                        {
                            viewButton.CheckState = CheckState.Checked;
                        }

                        viewButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        viewButton.Text = linkedListLayoutNode.View.Name;
                        viewButton.Image = linkedListLayoutNode.View.ViewImage;
                        // The handler is attached only after CheckState has been set, so choosing
                        // the initial state does not raise CheckedChanged and does not trigger a
                        // relayout while the layout is still being built.
                        viewButton.CheckedChanged += new EventHandler(toolViewButton_CheckedChanged);

                        toolViewStrip.Items.Add(viewButton);
                    }

                    if (!linkedListLayoutNode.View.Minimized)
                    {
                        SplitContainer splitPanel = new SplitContainer();
                        splitPanel.Dock = DockStyle.Fill;
                        splitPanel.Size = new Size(currentPanel.Width, currentPanel.Height);

                        // The percentage is always taken of the whole tool panel's width, at every
                        // nesting depth, not of currentPanel. For example, a tool panel 800 wide
                        // with Width 25 gives a splitter at 200. toolSplitPanel_SplitterMoved
                        // reverses this with the same base.
                        splitPanel.SplitterDistance = (int)(this.toolPanel.Width * ((double)linkedListLayoutNode.Width / 100));

                        ViewWrapper viewWrapper = new ViewWrapper(currentlayoutNode);
                        viewWrapper.ViewMinimized += new OnViewMinimized(toolViewWrapper_ViewMinimized);
                        splitPanel.Panel1.Controls.Add(viewWrapper);
                        splitPanel.SplitterMoved += new SplitterEventHandler(toolSplitPanel_SplitterMoved);

                        layoutToolPanels(splitPanel.Panel2, linkedListLayoutNode.Child, layoutButtons);

                        // When no visible tool view follows, the split container is discarded and
                        // the wrapper is moved straight into currentPanel. The last visible tool
                        // view therefore fills the remaining space without an empty second pane.
                        if (splitPanel.Panel2.Controls.Count != 0)
                        {
                            currentPanel.Controls.Add(splitPanel);
                        }
                        else
                        {
                            currentPanel.Controls.Add(viewWrapper);
                        }
                    }
                    else
                    {
                        // if it is minimized move to child          
                        layoutToolPanels(currentPanel, linkedListLayoutNode.Child, layoutButtons);
                    }
                }
                else
                    return;
            }
        }

        private void toolViewButton_CheckedChanged(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to buttons created in
            // layoutToolPanels.
            ViewToolStripButton viewToolStripButton = (ViewToolStripButton)sender;

            if (!viewToolStripButton.Checked)
            {
                maximizeView(viewToolStripButton.Node.View);
            }
            else
            {
                minimizeView(viewToolStripButton.Node.View);
            }
        }

        private void maximizeView( IView view )
        {
            // The count is taken before the view is un-minimized. Zero means the tool area is
            // currently absent, so the whole main panel is rebuilt to bring back the view/tool
            // splitter. Otherwise only the tool panel and its buttons are rebuilt.
            int maximize = maximizedToolCount(GetViewManagerState().ToolLayout);

            view.Minimized = false;           
                        
            if (maximize == 0)
            {
                this.mainPanel.Controls.Clear();
                // Both strips are cleared because performLayout adds a button again for every tool
                // view and every minimized main view. Without clearing, the buttons would be
                // duplicated.
                toolViewStrip.Items.Clear();
                minimizeStrip.Items.Clear();
                performLayout(mainPanel, GetViewManagerState().MainLayout, GetViewManagerState().ToolLayout, GetViewManagerState().MainHeight);
            }            
            else 
            {
                maximize = maximizedToolCount(GetViewManagerState().ToolLayout);

                toolPanel.Controls.Clear();                
                toolViewStrip.Items.Clear();
                layoutToolPanels(toolPanel, GetViewManagerState().ToolLayout, true);
            }
        }

        private void minimizeView( IView view )
        {
            // The flag is set before counting, so zero means the last visible tool view has just
            // gone. The full rebuild then removes the view/tool splitter and lets the view panel
            // fill the main panel.
            view.Minimized = true;            

            int maximize = maximizedToolCount(GetViewManagerState().ToolLayout);

            if (maximize == 0)
            {
                this.mainPanel.Controls.Clear();
                toolViewStrip.Items.Clear();

                minimizeStrip.Items.Clear();
                performLayout(mainPanel, GetViewManagerState().MainLayout, GetViewManagerState().ToolLayout, GetViewManagerState().MainHeight);
            }
            else
            {
                toolPanel.Controls.Clear();
                toolViewStrip.Items.Clear();
                layoutToolPanels(toolPanel, GetViewManagerState().ToolLayout, true);
            }
        }

        private void toolViewWrapper_ViewMinimized(ViewLayoutNode node)
        {
            minimizeView(node.View);
        }

        private void layoutMainPanels(Panel currentPanel, ILayoutNode layoutNode)
        {

            if (layoutNode is SplitLayoutNode)
            {
                SplitLayoutNode splitLayoutNode = (SplitLayoutNode)layoutNode;


                // A split container is created only when both sides still show something.
                // Otherwise both children are laid into the same panel, so the visible side takes
                // the full space and a minimized side adds only its strip button.
                if (!isMinimized(splitLayoutNode.LeftChild) && !isMinimized(splitLayoutNode.RightChild))
                {
                    SplitContainer splitPanel = new SplitContainer();
                    splitPanel.Dock = DockStyle.Fill;
                    splitPanel.Orientation = splitLayoutNode.Orientation;
                    splitPanel.Size = new Size(currentPanel.Width, currentPanel.Height);

                    if (splitPanel.Orientation == Orientation.Horizontal)
                    {
                        // For example, a panel height of 600 and a SplitterDistance of 40 place
                        // the splitter at 240.
                        splitPanel.SplitterDistance = (int)(currentPanel.Height * ((double)splitLayoutNode.SplitterDistance / 100));
                    }
                    else
                    {
                        splitPanel.SplitterDistance = (int)(currentPanel.Width * ((double)splitLayoutNode.SplitterDistance / 100));
                    }

                    splitPanel.SplitterMoved += new SplitterEventHandler(splitPanel_SplitterMoved);

                    currentPanel.Controls.Add(splitPanel);

                    layoutMainPanels(splitPanel.Panel1, splitLayoutNode.LeftChild);
                    layoutMainPanels(splitPanel.Panel2, splitLayoutNode.RightChild);
                }
                else
                {
                    layoutMainPanels(currentPanel, splitLayoutNode.LeftChild);
                    layoutMainPanels(currentPanel, splitLayoutNode.RightChild);
                }

            }
            else if (layoutNode is ViewLayoutNode)
            {
                ViewLayoutNode viewLayoutNode = (ViewLayoutNode)layoutNode;

                if (viewLayoutNode.View.Minimized)
                {
                    ViewToolStripButton minimizeButton = new ViewToolStripButton(viewLayoutNode);
                    minimizeButton.Image = viewLayoutNode.View.ViewImage;
                    minimizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    minimizeButton.Click += new EventHandler(minimizedButton_Click);
                    minimizeStrip.Items.Add(minimizeButton);
                }
                else
                {
                    ViewWrapper viewWrapper = new ViewWrapper(viewLayoutNode);
                    viewWrapper.ViewMinimized += new OnViewMinimized(viewWrapper_ViewMinimized);
                    currentPanel.Controls.Add(viewWrapper);
                }
            }

        }

        private void toolSplitPanel_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SplitContainer splitPanel = (SplitContainer)sender;

            // If the split container contains a view wrap it is in the tool panel
            if (splitPanel.Panel1.Controls[0] is ViewWrapper)
            {
                ViewWrapper viewWrapper = (ViewWrapper)splitPanel.Panel1.Controls[0];

                int splitPercentage;

                // For example, a first pane 200 wide in a tool panel 800 wide gives 25, the same
                // unit layoutToolPanels reads back.
                splitPercentage = (int)(((double)splitPanel.Panel1.Width / this.toolPanel.Width) * 100);

                if (viewWrapper.Node.Parent!= null && viewWrapper.Node.Parent is LinkedListLayoutNode) {
                    LinkedListLayoutNode linkedListNode = (LinkedListLayoutNode)viewWrapper.Node.Parent;
                    linkedListNode.Width = (int)splitPercentage;
                }

                viewSizeChanged(viewWrapper.Node.View, splitPercentage);
            }
        }

        /// <summary>
        /// This handler serves both the main view splits and the outer view/tool split. Only a
        /// split whose first pane directly holds a ViewWrapper or the view panel is recorded.
        /// Nested splits whose first pane holds another split container fall through and change
        /// nothing.
        /// </summary>
        private void splitPanel_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SplitContainer splitPanel = (SplitContainer)sender;

            // If the split container contains a view wrap it is in the main panel
            if (splitPanel.Panel1.Controls[0] is ViewWrapper)
            {
                ViewWrapper viewWrapper = (ViewWrapper)splitPanel.Panel1.Controls[0];

                int splitPanelSize;

                if (splitPanel.Orientation == Orientation.Horizontal)
                {
                    splitPanelSize = splitPanel.Height;
                }
                else
                {
                    splitPanelSize = splitPanel.Width;
                }


                // For example, a SplitterDistance of 240 in a split 600 high gives 40. This is the
                // same base used to lay the split out, so a saved layout reproduces the split.
                int splitPercentage = (int)(((double)splitPanel.SplitterDistance / splitPanelSize) * 100);

                if(viewWrapper.Node.Parent is SplitLayoutNode)
                {
                    SplitLayoutNode splitNode = (SplitLayoutNode)viewWrapper.Node.Parent;
                    splitNode.SplitterDistance = splitPercentage;
                }

                viewSizeChanged(viewWrapper.Node.View, splitPercentage);
            }
            else if(splitPanel.Panel1.Controls[0] == viewPanel)
            {
                // The inverse of the calculation in performLayout: a SplitterDistance of 300 in a
                // split 400 high stores 75.
                int mainHeight = (int)(((double)splitPanel.SplitterDistance / splitPanel.Height) * 100);

                viewManagerState.MainHeight = mainHeight;

                mainPanelHeightChanged(mainHeight);
            }
        }

        private void viewWrapper_ViewMinimized(ViewLayoutNode node)
        {
            node.View.Minimized = true;
            // Only the main view area is rebuilt, and the tool area is left as it is. The minimize
            // strip is cleared first because layoutMainPanels adds a button for every minimized
            // view.
            viewPanel.Controls.Clear();

            minimizeStrip.Items.Clear();
            layoutMainPanels(viewPanel, GetViewManagerState().MainLayout);

            if (minimizeStrip.Items.Count == 0)
            {
                minimizeStrip.Visible = false;
            }
            else
            {
                minimizeStrip.Visible = true;
            }
        }

        private void minimizedButton_Click(object sender, EventArgs e)
        {
            ViewToolStripButton minimizedButton = (ViewToolStripButton)sender;
            minimizedButton.Node.View.Minimized = false;

            // Cleared because layoutMainPanels adds a button for every view still minimized.
            minimizeStrip.Items.Clear();
            viewPanel.Controls.Clear();
            layoutMainPanels(viewPanel, GetViewManagerState().MainLayout);

            if (minimizeStrip.Items.Count == 0)
            {
                minimizeStrip.Visible = false;
            }
            else
            {
                minimizeStrip.Visible = true;
            }
        }
        #region IViewManager Members

        #region State management

        /// <summary>
        /// This method sets the state of this view manager instance.
        /// </summary>
        /// <param name="viewState">An <see cref="IViewManagerState"/> that describes 
        /// the layout and arrangement of views which make up 
        /// this view manager/</param>
        public virtual void SetViewManagerState(IViewManagerState viewState)
        {
            // This only stores the state and does not rebuild the layout. Changes take effect at
            // the next rebuild.
            viewManagerState = viewState;
        }

        /// <summary>
        /// This method gets the state of this view manager instance.
        /// </summary>
        /// <returns>An <see cref="IViewManagerState"/> that describes 
        /// the layout and arrangement of views which make up 
        /// this view manager.</returns>
        public IViewManagerState GetViewManagerState()
        {
            return viewManagerState;
        }

        #endregion // State management

        #region MenuStrip routine

        /// <summary>
        /// This method adds new menu items in the MenuStrip held in this view manager.
        /// </summary>
        /// <param name="menuItem">A menu item to add to the MenuStrip.</param>
        protected virtual void addMenuItem(ToolStripMenuItem menuItem)
        {
            this.menuStrip.Items.Add(menuItem);
        }

        #endregion // MenuStrip routine

        #endregion // IViewManager Members

        #region IPublisher Members

        /// <summary>
        /// This method publishes data to children views of this view manager.
        /// 
        /// For the published data to be received, the subscribing child view must 
        /// have declared that it is interested in this data type.
        /// </summary>
        /// <param name="dataPacket"><see cref="DataPacket"/> containing 
        /// <see cref="IData"/> to publish to subscribed children in this 
        /// view manager.</param>
        /// <seealso cref="HandlePublishedData(DataPacket)"/>
        public void PublishData(DataPacket dataPacket)
        {
            internalPublisher.PublishData(dataPacket);
        }

        #endregion // IPublisher Members

        #region IRequestRouter Members

        /// <summary>
        /// This method is used for asynchronous non-blocking request handling.
        /// </summary>
        /// <param name="request">A <see cref="IRequest"/> from the MVC application 
        /// that needs to be routed to the appropriate handler <see cref="IRequestProcessor"/>.</param>
        public virtual void RouteRequest(IRequest request)
        {
            // A null request is logged and dropped instead of throwing.
            if (request == null)
            {
                LoggingTools.SendToLog("RouteRequest: request is null", LoggingCategories.REQUEST_ROUTING, 100);
            }
            else
            {
                // This overwrites any RequesterID the caller set, so the result comes back to this
                // manager and not to the original caller.
                request.RequesterID = requesterID;

                requestRouter.RouteRequest(request);
            }
        }

        /// <summary>
        /// This method is used for synchronous blocking request handling.
        /// </summary>
        /// <param name="request">A <see cref="IRequest"/> from the MVC application 
        /// that needs to be routed to the appropriate handler <see cref="IRequestProcessor"/>.</param>
        public virtual void RouteRequestSynchronously(IRequest request)
        {
            if (request == null)
            {
                LoggingTools.SendToLog("RouteRequestSynchronously: request is null", LoggingCategories.REQUEST_ROUTING, 100);
            }
            else
            {
                request.RequesterID = requesterID;

                requestRouter.RouteRequestSynchronously(request);
            }
        }

        /// <summary>
        /// This method can be used to map request types to other request processors 
        /// under the view manager.  This way, requests pass down by plugins can be 
        /// processed and a framework itemis not required to process the request.
        /// 
        /// More often, however, the framework itself handles the request.  That is,
        /// a plugin defines a <see cref="IRequestProcessor"/> which will handle the request.
        /// The framework will appropriately route views' requests to the plugin's 
        /// request processor.
        /// </summary>
        /// <param name="requestType">The type of request to process locally under 
        /// the view manager.</param>
        /// <param name="requestProcessor">A <see cref="IRequestProcessor"/> which should be used 
        /// for processing requests of type <paramref name="requestType"/>.</param>
        public void AddRequestRouting(Type requestType, IRequestProcessor requestProcessor)
        {
            requestRouter.AddRequestRouting(requestType, requestProcessor);
        }

        /// <summary>
        /// This method can remove the request type and corresponding request processor
        /// from the view manager.
        /// </summary>
        /// <param name="requestType">The type of request to process locally under the view 
        /// manager.</param>
        /// <param name="requestProcessor">A <see cref="IRequestProcessor"/> which should be 
        /// used for processing requests or type <paramref name="requestType"/>.</param>
        public void RemoveRequestRouting(Type requestType, IRequestProcessor requestProcessor)
        {
            requestRouter.RemoveRequestRouting(requestType, requestProcessor);
        }

        #endregion // IRequestRouter Members

        #region ISubscriber Members
        /// <summary>
        /// This method acts as the agregator of interests for all child views 
        /// in the manager.
        /// 
        /// For each child view, a list of <see cref="System.Type"/> is defined.  This 
        /// list describes the types of data that the child view is interested in.  This list 
        /// is aggregated by views and returned by this method.
        /// </summary>
        /// <returns>A list of <see cref="System.Type"/> - representing the data
        /// types that child views are interested in receiving.</returns>
        public IList<System.Type> DesiredSubscriptions
        {
            get
            {
                // This builds a new list on every call and keeps each type once, in the order
                // first seen across the views.
                List<Type> returnList = new List<Type>();

                foreach (IView view in GetViewManagerState().Views)
                {
                    foreach (Type desiredType in view.DesiredSubscriptions)
                    {
                        if (returnList.Contains(desiredType) == false)
                        {
                            returnList.Add(desiredType);
                        }
                    }
                }

                return returnList;
            }
        }

        #region ISubscriber Delegates
        /// <summary>
        /// This delegate is used for thread-safe invocation of the 
        /// <see cref="HandlePublishedData"/>.
        /// </summary>
        /// <param name="dataPacket">A <see cref="DataPacket"/> containing 
        /// <see cref="IData"/> to be processed.</param>
        private delegate void OnHandlePublishedData(DataPacket dataPacket);
        #endregion // ISubscriber Delegates

        /// <summary>
        /// This method is used to receive <see cref="DataPacket"/>s from publishers.
        /// </summary>
        /// <param name="dataPacket">A <see cref="DataPacket"/> containing the object 
        /// type which this subscriber is interested in and the data itself.</param>
        public virtual void HandlePublishedData(DataPacket dataPacket)
        {
            // A null packet is logged and ignored, before any thread marshalling takes place.
            if (dataPacket == null)
            {
                LoggingTools.SendToLog("HandlePublishedData: dataPacket is null", LoggingCategories.DATA_PUBLISH, 100);
                return;
            }

            // Published data may arrive on a thread other than the UI thread. BeginInvoke queues a
            // re-entry into this same method on the UI thread and returns at once, so the
            // publisher never waits for the views. Any exception the views throw surfaces later,
            // in the else branch, on the UI thread.
            if (this.InvokeRequired)
            {
                try
                {
                    OnHandlePublishedData onHandlePublishedData = new OnHandlePublishedData(HandlePublishedData);

                    object[] parameters = { dataPacket };

                    this.BeginInvoke(onHandlePublishedData, parameters);
                }
                catch (Exception e)
                {
                    // The "Default Policy" exception policy decides whether the exception
                    // propagates. The bare throw keeps the original stack trace.
                    bool rethrow = ExceptionPolicy.HandleException(e, "Default Policy");
                    if (rethrow)
                    {
                        throw;
                    }
                }
            }
            else
            {
                try
                {
                    // Only packets carrying this instance's own GUID get through; data answering
                    // another requester's requests is dropped without a log entry. The derived
                    // class gets the first look, and the views get the packet only when
                    // handledPublishedData returns false.
                    if (dataPacket.RequesterID == requesterID)
                    {
                        if (handledPublishedData(dataPacket) == false)
                        {
                            // The published data was not handled internally
                            // so pass it on to our views
                            internalPublisher.PublishData(dataPacket);
                        }
                    }
                }
                catch (Exception e)
                {
                    bool rethrow = ExceptionPolicy.HandleException(e, "Default Policy");
                    if (rethrow)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to allow the hosting MVC application to
        /// subscribe to received <see cref="DataPacket"/>s from this view manager.
        /// 
        /// This is useful for views that are hosted by the hosting MVC application -
        /// so that those "foreign" views can also receive published data from the 
        /// view manager instance.
        /// </summary>
        /// <param name="subscriber">A <see cref="ISubscriber"/> which asking to 
        /// receive <see cref="DataPacket"/>s of type <paramref name="dataType"/> from the view 
        /// manager.</param>
        /// <param name="dataType">The type of <see cref="DataPacket"/> which 
        /// <paramref name="subscriber"/> would like to receive when the 
        /// view manager publishes it.</param>
        public void Subscribe(ISubscriber subscriber, System.Type dataType)
        {
            // This manager registers itself with the outer publisher so that data of this type
            // reaches HandlePublishedData, which then passes it on through the internal publisher
            // to the given subscriber.
            publisher.Subscribe(this, dataType);
            internalPublisher.Subscribe(subscriber, dataType);
        }

        /// <summary>
        /// This method is used to quit receiving <see cref="DataPacket"/>s of 
        /// type <paramref name="dataType"/> from this publisher.
        /// </summary>
        /// <param name="subscriber">The subscriber which should be unsubscribed.</param>
        /// <param name="dataType">The type of data packets which should no longer
        /// be sent to the <paramref name="subscriber"/>.</param>
        public void RemoveSubscription(ISubscriber subscriber, System.Type dataType)
        {
            publisher.RemoveSubscription(subscriber, dataType);
            internalPublisher.RemoveSubscription(subscriber, dataType);
        }
        #endregion // ISubscriber Members

        #region IPluginComponent Members
        /// <summary>
        /// This method initializes the view manager.
        /// 
        /// Provides a reference to the <see cref="IPlugin"/> which "owns" the view 
        /// manager instance.
        /// </summary>
        /// <param name="plugin">The <see cref="IPlugin"/> which uses this view manager 
        /// instance.</param>
        public void InitPluginComponent(IPlugin plugin)
        {
            this.plugin = plugin;
        }
        #endregion // IPluginComponent Members 

        #region ISubscriber Members

        /// <summary>
        /// This exposes Control.IsDisposed through the ISubscriber interface, so publishers can see
        /// that this control has been disposed.
        /// </summary>
        bool ISubscriber.IsDisposed
        {
            get { return this.IsDisposed; }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// mainPanel is added first so that Windows Forms docks it last. Docking works from the end
        /// of the Controls collection, so the fill panel gets the space left after the menu, the
        /// right-hand minimize strip and the bottom tool strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.minimizeStrip = new System.Windows.Forms.ToolStrip();
            this.toolViewStrip = new System.Windows.Forms.ToolStrip();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(150, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // minimizeStrip
            // 
            this.minimizeStrip.Dock = System.Windows.Forms.DockStyle.Right;
            this.minimizeStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.minimizeStrip.Location = new System.Drawing.Point(124, 24);
            this.minimizeStrip.Name = "minimizeStrip";
            this.minimizeStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.minimizeStrip.Size = new System.Drawing.Size(26, 126);
            this.minimizeStrip.TabIndex = 1;
            this.minimizeStrip.Text = "toolStrip1";
            this.minimizeStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            // 
            // toolViewStrip
            // 
            this.toolViewStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolViewStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolViewStrip.Location = new System.Drawing.Point(0, 125);
            this.toolViewStrip.Name = "toolViewStrip";
            this.toolViewStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolViewStrip.Size = new System.Drawing.Size(124, 25);
            this.toolViewStrip.TabIndex = 2;
            this.toolViewStrip.Text = "toolStrip1";
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 24);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(124, 101);
            this.mainPanel.TabIndex = 3;
            // 
            // AbstractStandardViewManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.toolViewStrip);
            this.Controls.Add(this.minimizeStrip);
            this.Controls.Add(this.menuStrip);
            this.Name = "AbstractStandardViewManager";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    };
}
