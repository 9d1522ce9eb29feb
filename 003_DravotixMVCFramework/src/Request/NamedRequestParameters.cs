using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Tells whether a progress bar is shown while the request is processed.
    /// </summary>
    [System.Serializable]
    public class ShowProgressBarRequestParameter : AbstractStandardRequestParameter
    {
        public static string NAME = "ShowProgressBarRequestParameter";

        public ShowProgressBarRequestParameter(string data)
        {
            Data = data;
        }

        protected override string initName()
        {
            return NAME;
        }
    }

    /// <summary>
    /// Carries the factory that creates a view manager.
    /// </summary>
    public class ViewManagerFactoryRequestParameter : AbstractStandardRequestParameter
    {
        public static string NAME = "ViewManagerFactoryRequestParameter";

        public ViewManagerFactoryRequestParameter(IViewManagerFactory factory)
        {
            Data = factory;
        }

        protected override string initName()
        {
            return NAME;
        }
    }

    /// <summary>
    /// Carries the ID of a plug-in.
    /// </summary>
    public class PluginIdRequestParameter : AbstractStandardRequestParameter
    {
        public static string NAME = "PluginIdRequestParameter";

        public PluginIdRequestParameter(string pluginId)
        {
            Data = pluginId;
        }

        protected override string initName()
        {
            return NAME;
        }
    }
}
