using System.Windows.Forms;

namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// Used to tie a ToolStripButton to a ViewLayoutNode.
    /// </summary>
    public class ViewToolStripButton : ToolStripButton
    {
        /// <summary>
        /// The layout node holding the view that this button stands for. It may be null if the
        /// constructor is given null.
        /// </summary>
        private ViewLayoutNode node;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="node">A ViewLayoutNode that contains the view that is associicated with this button.</param>
        public ViewToolStripButton(ViewLayoutNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Property to get or set the ViewLayoutNode that has the view that is associicated with this button.
        /// </summary>
        public ViewLayoutNode Node
        {
            get { return node; }
            set { node = value; }
        }
    }
}
