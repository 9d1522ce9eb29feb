using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// This node is built from an IView. This is the main type of node to use.
    /// </summary>
    /// <design_document version="4.0.0">
    ///   <section_ref name="ViewManager"/> 
    /// </design_document>
    public class ViewLayoutNode : ILayoutNode
    {
        private IView view;
        /// <summary>
        /// This stays null until it is assigned through Parent. The constructor sets only the view.
        /// </summary>
        private ILayoutNode parent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">The view to use in the layout</param>
        public ViewLayoutNode(IView view)
        {
            // View and Parent are plain settable fields with no validation, so either may be null.
            this.view = view;
        }

        /// <summary>
        /// Gets or sets the view for this node
        /// </summary>
        public IView View
        {
            get { return view; }
            set { view = value; }
        }

        /// <summary>
        /// Gets or sets the parent node
        /// </summary>
        public ILayoutNode Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
