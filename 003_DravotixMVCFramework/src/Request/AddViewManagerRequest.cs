namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Asks the application to add a view manager made by a factory for a plug-in.
    /// </summary>
    public class AddViewManagerRequest : AbstractStandardRequest
    {
        protected override void initParameters()
        {
            parameters.Add(ViewManagerFactoryRequestParameter.NAME, null);
            parameters.Add(PluginIdRequestParameter.NAME, null);
        }
    }
}
