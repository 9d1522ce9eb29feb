using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// One tool view in a list of tool views; Child is the next one.
    /// </summary>
    public class LinkedListLayoutNode : ILayoutNode
    {
        private IView view;
        private LinkedListLayoutNode child;
        private int width;
        private ILayoutNode parent;

        /// <param name="width">Width of this view in percent of the tool panel.</param>
        public LinkedListLayoutNode(IView view, LinkedListLayoutNode child, int width)
        {
            this.view = view;
            this.child = child;
            this.width = width;
            if (child != null)
            {
                child.Parent = this;
            }
        }

        public IView View
        {
            get { return view; }
            set { view = value; }
        }

        public LinkedListLayoutNode Child
        {
            get { return child; }
            set { child = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public ILayoutNode Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
