/*
 * Wraps an imported IData payload by handing it unchanged to the Container base constructor.
 */
using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.ExportTools
{
    /// <summary>
    /// Encapsulates imported data.
    /// </summary>
    public class ImportContainer : Container
    {
        public ImportContainer(IData payload) : base(payload)
        {
        }
    }
}
