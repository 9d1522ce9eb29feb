namespace Dravotix.MVCFramework.ExportTools
{
    /// <summary>
    /// Class that encapsulates data prepared for export.
    /// </summary>
    /// 
	public class Container : Dravotix.MVCFramework.Data.IData
	{
		/// <summary>
		/// Data that sits inside the Container object.
		/// </summary>
		/// 
		private Dravotix.MVCFramework.Data.IData payload = null;

		/// <summary>
		/// Constructs a new Container object.
		/// </summary>
		/// 
		/// <param name="payload">
        /// Data to go inside this Container object.  Could also be another 
		/// Container object.  Read-only.
		/// </param>
		/// 
		public Container(Dravotix.MVCFramework.Data.IData payload)
		{
			// Fixed at construction; no setter exists, so the payload reference cannot be swapped
			// later. Passing another Container nests exports to any depth, and null is stored as
			// given.
			this.payload = payload;
		}

		/// <summary>
		/// Accessor method for the Container object's payload.
		/// </summary>
		/// 
		public Dravotix.MVCFramework.Data.IData Payload
		{
			get { return this.payload; }
		}
	}
}
