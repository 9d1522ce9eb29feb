using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.TestPlugin.Data
{
    /// <summary>
    /// Data types to subscribe to; nothing in the plug-in subscribes to ATwoData.
    /// </summary>
    public class AOneData : IData { }

    public class ATwoData : IData { }

    public class BData : IData { }

    public class CData : IData { }

    public class DData : IData { }
}
