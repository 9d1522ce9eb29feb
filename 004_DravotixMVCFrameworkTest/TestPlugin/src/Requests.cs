using Dravotix.MVCFramework.Request;

namespace Dravotix.MVCFramework.TestPlugin.Request
{
    /// <summary>
    /// Requests without parameters of their own; the plug-in's components ask for A to D, none
    /// for E.
    /// </summary>
    public class ARequest : AbstractStandardRequest
    {
        protected override void initParameters() { }
    }

    public class BRequest : AbstractStandardRequest
    {
        protected override void initParameters() { }
    }

    public class CRequest : AbstractStandardRequest
    {
        protected override void initParameters() { }
    }

    public class DRequest : AbstractStandardRequest
    {
        protected override void initParameters() { }
    }

    /// <summary>
    /// A request holding one ERequestParameter, under that parameter's name.
    /// </summary>
    public class ERequest : AbstractStandardRequest
    {
        protected override void initParameters()
        {
            parameters[ERequestParameter.NAME] = null;
        }
    }

    /// <summary>
    /// A parameter named after its class, holding a string.
    /// </summary>
    public class ERequestParameter : AbstractStandardRequestParameter
    {
        public static string NAME = "ERequestParameter";

        public ERequestParameter(string data)
        {
            Data = data;
        }

        protected override string initName()
        {
            return NAME;
        }
    }
}
