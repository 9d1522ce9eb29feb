using Dravotix.MVCFramework.Request;

namespace Dravotix.MVCFramework.ExportTools
{
    /// <summary>
    /// Asks importers to import the file named by its ImportFilenameRequestParameter.
    /// </summary>
    public class ImportRequest : AbstractStandardRequest
    {
        protected override void initParameters()
        {
            parameters.Add(ImportFilenameRequestParameter.NAME, new ImportFilenameRequestParameter());
        }
    }
}
