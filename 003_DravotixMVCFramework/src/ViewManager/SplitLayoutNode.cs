/*
 * Holds one inner node of a view manager's layout tree: two children, the direction of the split
 * and the first child's share in percent. The constructor makes itself the Parent of each non-null
 * child, so a walk up from any leaf reaches this node without further wiring. The LeftChild and
 * RightChild setters only swap the field and leave the new child's Parent as it was.
 */
using System.Windows.Forms;

namespace Dravotix.MVCFramework.ViewManager
{
    /// <summary>
    /// Splits its area between two child nodes.
    /// </summary>
    public class SplitLayoutNode : ILayoutNode
    {
        private ILayoutNode leftChild;
        private ILayoutNode rightChild;
        private Orientation orientation;
        private int splitterDistance;
        private ILayoutNode parent;

        /// <param name="splitterDistance">Size of the left (or top) child in percent.</param>
        public SplitLayoutNode(ILayoutNode leftChild, ILayoutNode rightChild, Orientation orientation, int splitterDistance)
        {
            this.leftChild = leftChild;
            this.rightChild = rightChild;
            this.orientation = orientation;
            // With Orientation.Vertical and 30, as the tests' layout uses, the left child gets 30
            // percent of the width and the right child the rest.
            this.splitterDistance = splitterDistance;
            if (leftChild != null)
            {
                leftChild.Parent = this;
            }
            if (rightChild != null)
            {
                rightChild.Parent = this;
            }
        }

        public ILayoutNode LeftChild
        {
            get { return leftChild; }
            set { leftChild = value; }
        }

        public ILayoutNode RightChild
        {
            get { return rightChild; }
            set { rightChild = value; }
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        public int SplitterDistance
        {
            get { return splitterDistance; }
            set { splitterDistance = value; }
        }

        public ILayoutNode Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
