/*
 * Stores four typed values as request parameters, each wrapped in an ObjectParameter under a key
 * from paramNames. Callers keep the default keys or supply their own, and the protected Param
 * properties look values up under this instance's keys.
 */
namespace Dravotix.MVCFramework.Request
{
	using System;

	public class FourParameterRequest<T,R,S,U> : AbstractStandardRequest
	{
		/// <summary>
		/// A field initializer runs before the base constructor, so these default keys already
		/// exist if initParameters is called during construction.
		/// </summary>
		private string[] paramNames = new string[] { "p1", "p2", "p3", "p4" };

		public FourParameterRequest(T p1, R p2, S p3, U p4)
		{
			parameters[paramNames[0]] = new ObjectParameter<T>(p1);
			parameters[paramNames[1]] = new ObjectParameter<R>(p2);
			parameters[paramNames[2]] = new ObjectParameter<S>(p3);
			parameters[paramNames[3]] = new ObjectParameter<U>(p4);
		}

		public FourParameterRequest(T p1, String p1Name, R p2, String p2Name, S p3, String p3Name, U p4, String p4Name)
		{
			// The names are replaced before any value is stored, so later accessor calls use the
			// caller's keys.
			paramNames[0] = p1Name;
			paramNames[1] = p2Name;
			paramNames[2] = p3Name;
			paramNames[3] = p4Name;
			parameters[paramNames[0]] = new ObjectParameter<T>(p1);
			parameters[paramNames[1]] = new ObjectParameter<R>(p2);
			parameters[paramNames[2]] = new ObjectParameter<S>(p3);
			parameters[paramNames[3]] = new ObjectParameter<U>(p4);
		}

		protected T Param1
		{
			// Reading an entry that initParameters left null throws NullReferenceException. The
			// setter replaces the whole entry.
			get { return (T)parameters[paramNames[0]].Data; }
			set{ parameters[paramNames[0]] = new ObjectParameter<T>(value); }
		}

		protected R Param2
		{
			get { return (R)parameters[paramNames[1]].Data; }
			set{ parameters[paramNames[1]] = new ObjectParameter<R>(value); }
		}

		protected S Param3
		{
			get { return (S)parameters[paramNames[2]].Data; }
			set{ parameters[paramNames[2]] = new ObjectParameter<S>(value); }
		}

		protected U Param4
		{
			get { return (U)parameters[paramNames[3]].Data; }
			set{ parameters[paramNames[3]] = new ObjectParameter<U>(value); }
		}

		protected override void initParameters()
		{
			parameters[paramNames[0]] = null;
			parameters[paramNames[1]] = null;
			parameters[paramNames[2]] = null;
			parameters[paramNames[3]] = null;
		}
	}
}
