/*
 * Declares one parameter, keyed by ViewManagerFactoryRequestParameter.NAME, starting as null.
 */
namespace Dravotix.MVCFramework.Request
{
	public class AddNewViewManagerRequest : AbstractStandardRequest
	{
		protected override void initParameters()
		{
			parameters.Add(ViewManagerFactoryRequestParameter.NAME, null);
		}
	}
}
