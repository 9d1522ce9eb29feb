using System;

namespace Dravotix.MVCFramework.Request
{
	/// <summary>
	/// Creates a request parametera of a desired type.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	public class ObjectParameter<T> : AbstractStandardRequestParameter
	{
		public ObjectParameter(T parameter)
		{
			Data = parameter;
		}

		public T Object
		{
			get
			{
				// The cast throws if Data holds another type. For a value-type T it also throws
				// when Data is null.
				return (T)this.Data;
			}

			set
			{
				this.Data = value;
			}
		}

		protected override string initName()
		{
			// The name is the full type name, so every ObjectParameter with the same T shares one
			// name.
			return typeof(T).FullName;
		}
	}

	/// <summary>
	/// Communicates import filename relay requests
	/// </summary>
	public class ImportFilenameRequestParameter : AbstractStandardRequestParameter
	{
		public ImportFilenameRequestParameter(string filename)
		{
			Data = filename;
		}

		/// <summary>
		/// Leaves Data unset until a filename is assigned later.
		/// </summary>
		public ImportFilenameRequestParameter()
		{
			
		}

		protected override string initName()
		{
			return NAME;
		}
		/// <summary>
		/// initName returns this shared value, so changing it renames every instance.
		/// </summary>
		public static string NAME = "ImportFilenameRequestParameter";
	}
}
