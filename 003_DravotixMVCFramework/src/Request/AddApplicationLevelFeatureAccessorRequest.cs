using System;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Where the application places a feature accessor.
    /// </summary>
    public enum FeatureAccessorType
    {
        /// <summary>A button on the tool strip.</summary>
        ToolStrip,
        /// <summary>A menu item under the menu named by the request's Tag.</summary>
        ToolStripDropDownButton,
        /// <summary>A push button: a menu item under the menu named by the request's Tag.</summary>
        PUSH_BUTTON = ToolStripDropDownButton
    }

    /// <summary>
    /// Asks the application to add a menu item or tool button that calls a delegate.
    /// </summary>
    public class AddApplicationLevelFeatureAccessorRequest : FiveParameterRequest<string, object, object, string, FeatureAccessorDelegate>
    {
        private FeatureAccessorType featureAccessorType;

        public AddApplicationLevelFeatureAccessorRequest(string name, object tag, object image, string toolTip,
            FeatureAccessorDelegate accessFeatureDelegate, FeatureAccessorType featureAccessorType)
            : base(name, tag, image, toolTip, accessFeatureDelegate)
        {
            this.featureAccessorType = featureAccessorType;
        }

        public string Name { get { return Param1; } }

        /// <summary>
        /// For menu items, the name of the menu.
        /// </summary>
        public object Tag { get { return Param2; } }

        public object Image { get { return Param3; } }

        public string ToolTip { get { return Param4; } }

        public FeatureAccessorDelegate AccessFeatureDelegate { get { return Param5; } }

        public FeatureAccessorType FeatureAccessorType { get { return featureAccessorType; } }
    }
}
