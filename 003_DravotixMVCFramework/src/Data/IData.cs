namespace Dravotix.MVCFramework.Data
{
    /// <summary>
    /// Marks a class as data that can be published in a DataPacket.
    /// </summary>
    public interface IData
    {
    }
}
