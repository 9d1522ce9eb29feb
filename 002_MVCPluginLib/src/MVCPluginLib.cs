/*
 * Delegate signatures for handling one published DataPacket and for processing one IRequest.
 */
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Request;

namespace MVCPluginLib
{
    public delegate void HandlePublishedDataDelegate(DataPacket dataPacket);
    public delegate void ProcessRequestDelegate(IRequest request);
}
