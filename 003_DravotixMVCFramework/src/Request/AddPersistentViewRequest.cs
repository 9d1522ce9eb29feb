/*
 * Carries a view constructor, a name and a category name as a three-parameter request.
 * ViewConstructor, Name and CategoryName read the first, second and third stored parameters, with
 * no setters.
 */
namespace Dravotix.MVCFramework.Request
{
	using System;
    using Dravotix.MVCFramework.Data;

    public class AddPersistentViewRequest : ThreeParameterRequest<ViewConstructor, String, String>
	{
		public AddPersistentViewRequest(ViewConstructor viewConstructor, String name, String categoryName)
			: base(viewConstructor, name, categoryName)
		{
			
		}

        public ViewConstructor ViewConstructor
        {
            get { return Param1; }
        }

        public String Name
        {
            get { return Param2; }
        }

        public String CategoryName
        {
            get { return Param3; }
        }
	}
}
