using NUnit.Framework;

using Dravotix.MVCFramework;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.View;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.Test;
using System.Windows.Forms;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// The base fixture is expected to fail a test when an error is logged while it runs.
    /// </summary>
    [TestFixture]
    public class ViewManagerTests : FailOnErrorLoggingTestFixture
    {
        [Test]
        public void StandardViewManagerStateTest()
        {
            // Create StandardViewManagerState and ViewLayoutNode
            // Assign the ViewLayoutNode to state's MainLayout
            // Assert it was set correctly
            ViewManager.StandardViewManagerState state = new ViewManager.StandardViewManagerState();
            // A layout node may hold no view, and a null view here is enough to test the state
            // property.
            ViewManager.ViewLayoutNode viewLayoutNode = new ViewManager.ViewLayoutNode( null );
            state.MainLayout = viewLayoutNode;
            Assert.AreSame(viewLayoutNode, state.MainLayout, "Layout tree was not set correctly.");
        }

        [Test]
        public void ViewLayoutNodeTest()
        {
            // We need to dummy views
            DummyView view = new DummyView( null, null );

            // Now create a ViewLayoutNode and pass in the dummy
            // Test to see if view is set correctly
            ViewManager.ViewLayoutNode viewNode = new ViewManager.ViewLayoutNode( view );
            // AreSame checks reference identity, so the node has to store the very instance it was
            // given and not a copy.
            Assert.AreSame( view, viewNode.View, "Constructor did not set the view correctly." );

            // Now reset view correctly
            // Test to see if view is set correctly
            DummyView dummyView = new DummyView( null, null );
            viewNode.View = dummyView;
            Assert.AreSame( dummyView, viewNode.View, "View not set correctly." );

            // Create a new ViewLayotNode that will act as a parent and set it
            // test to see if parent is set correctly
            ViewManager.ViewLayoutNode parentNode = new ViewManager.ViewLayoutNode( view );
            // Assigning Parent alone is tested, and the parent is not checked to list this node as
            // a child. The parent wraps the same view as the child, which shows that sharing a
            // view between nodes is allowed here.
            viewNode.Parent = parentNode;
            Assert.AreSame( parentNode, viewNode.Parent, "Parent not set correctly." );
        }

        [Test]
        public void SplitLayoutNodeTest()
        {
            // Create a some dummy views, these are never used and we will never
            // have to check state, we just have to know they are there.
            // Create two views, one for the left and one for the right
            ViewManager.ViewLayoutNode leftViewNode = new ViewManager.ViewLayoutNode( new DummyView( null, null ) );
            // Separate view instances let AreSame tell the left child from the right.
            ViewManager.ViewLayoutNode rightViewNode = new ViewManager.ViewLayoutNode( new DummyView( null, null ) );

            // Create a new SplitLayoutNode and populate it with the views
            ViewManager.SplitLayoutNode splitNode = new ViewManager.SplitLayoutNode( leftViewNode, rightViewNode, Orientation.Horizontal, 1 );

            // Check that all left, right, and orientation are set correctly
            Assert.AreSame( leftViewNode, splitNode.LeftChild, "Left child was not set correctly." );
            Assert.AreSame( rightViewNode, splitNode.RightChild, "Right child was not set correctly." );
            Assert.AreEqual( Orientation.Horizontal, splitNode.Orientation, "Orientaion was not set correctly." );
            // The distance 1 is set apart from the later value 25, so a setter that did nothing
            // would fail.
            Assert.AreEqual( 1, splitNode.SplitterDistance, "Splitter distance was not set correctly." );

            // Create a new ViewLayoutNode that will act as a parent and set it
            // test to see if parent is set correctly
            ViewManager.ViewLayoutNode parentNode = new ViewManager.ViewLayoutNode( new DummyView( null, null ) );
            // A view node serves as a split node's parent here, so Parent is not limited to split
            // nodes in this test.
            splitNode.Parent = parentNode;
            Assert.AreSame( parentNode, splitNode.Parent, "Parent not set correctly." );

            // Reset the left and right views
            ViewManager.ViewLayoutNode newView = new ViewManager.ViewLayoutNode( new DummyView( null, null ) );
            splitNode.LeftChild = newView;
            Assert.AreSame( newView, splitNode.LeftChild, "Left child was not set correctly." );
            // The same node is used as both children, which shows the split node does not stop one
            // node filling both sides.
            splitNode.RightChild = newView;
            Assert.AreSame( newView, splitNode.RightChild, "Right child was not set correctly." );

            // Reset oriention and check
            splitNode.Orientation = Orientation.Vertical;
            // Vertical differs from the Horizontal given to the constructor, so this checks the
            // setter and not the constructor value.
            Assert.AreEqual( Orientation.Vertical, splitNode.Orientation, "Orientation was not set correctly." );

            // Reset splitter distance and check
            splitNode.SplitterDistance = 25;
            Assert.AreEqual( 25, splitNode.SplitterDistance, "Splitter distance was not set correctly." );
        }

        [Test]
        public void ViewToolStripButtonTest()
        {
            // Create a view node to serve as our dummy
            ViewManager.ViewLayoutNode viewNode = new ViewManager.ViewLayoutNode( new DummyView( null, null ) );

            // Create a new ViewToolStripButton and set the node
            ViewManager.ViewToolStripButton btn = new ViewManager.ViewToolStripButton( viewNode );

            // Test to see if the node was set correctly
            Assert.AreSame( viewNode, btn.Node, "Node was not set correctly." );

            // Set the node in the button to something new, then test to see if it
            // was set correctly
            ViewManager.ViewLayoutNode newNode = new ViewManager.ViewLayoutNode( new DummyView( null, null ) );
            // The new node wraps a different view, so checking it with AreSame proves the
            // reference was replaced.
            btn.Node = newNode;
            Assert.AreSame( newNode, btn.Node, "Node was not set correctly." );
        }
    }
}
