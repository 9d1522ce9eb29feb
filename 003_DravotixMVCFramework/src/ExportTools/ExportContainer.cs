using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.ExportTools
{
	/// <summary>
	/// This object  contains export data, which include the file to be
	/// saved, the file mask,  and the file name to be saved.
	/// </summary>
	public class ExportContainer : Container
	{
		/// <summary>
		/// Uses the Windows Forms file dialog filter format, "description|pattern".
		/// </summary>
		private string fileMask = "Text Files (*.txt)|*.txt";
		private string filename = "foobar.txt";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="payload">The payload to export</param>
		/// <param name="filename">The default filename to use within the 
		/// File SaveAs box.</param>
		/// <param name="fileMask">The file mask to use within the
		/// File SaveAs box.</param>
		public ExportContainer(IData payload, string filename, string fileMask) : base(payload)
		{
			// The constructor always replaces the field defaults, so a null argument is stored as
			// null.
			this.filename = filename;
			this.fileMask = fileMask;
		}

		/// <summary>
		/// Filename accessor.
		/// </summary>
		public string Filename
		{
			get { return filename; }
		}

		/// <summary>
		/// Export Mask  accessor.
		/// </summary>
		public string FileMask
		{
			get { return fileMask; }
		}
	}
}
