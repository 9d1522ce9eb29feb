/*
 * Stores three typed values under the fixed keys p1, p2 and p3, each wrapped in an
 * ObjectParameter. Subclasses expose the protected Param properties under their own names.
 */
namespace Dravotix.MVCFramework.Request
{
	public class ThreeParameterRequest<T,R,S> : AbstractStandardRequest
	{
		public ThreeParameterRequest(T p1, R p2, S p3)
		{
			parameters["p1"] = new ObjectParameter<T>(p1);
			parameters["p2"] = new ObjectParameter<R>(p2);
			parameters["p3"] = new ObjectParameter<S>(p3);
		}

		protected T Param1
		{
			// Casts the stored Data back to T. An entry set to null by initParameters throws
			// NullReferenceException here.
			get { return (T)parameters["p1"].Data; }
			set{ parameters["p1"] = new ObjectParameter<T>(value); }
		}

		protected R Param2
		{
			get { return (R)parameters["p2"].Data; }
			set{ parameters["p2"] = new ObjectParameter<R>(value); }
		}

		protected S Param3
		{
			get { return (S)parameters["p3"].Data; }
			set{ parameters["p3"] = new ObjectParameter<S>(value); }
		}

		protected override void initParameters()
		{
			parameters["p1"] = null;
			parameters["p2"] = null;
			parameters["p3"] = null;
		}
	}
}
