using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Creates a view.
    /// </summary>
    public delegate IView ViewConstructor();

    /// <summary>
    /// Code to run on the GUI thread.
    /// </summary>
    public delegate void GUIThreadDelegate();

    /// <summary>
    /// Opens a feature when its menu item or button is clicked.
    /// </summary>
    public delegate void FeatureAccessorDelegate();
}
