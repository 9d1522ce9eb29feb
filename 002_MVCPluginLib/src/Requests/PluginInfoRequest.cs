/*
 * Request for plugin information that carries no parameters, since initParameters does nothing.
 */
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Common;

namespace MVCPluginLib.Requests
{
    public class PluginInfoRequest : AbstractStandardRequest
    {
        protected override void initParameters() {}
    }
}
