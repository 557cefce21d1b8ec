/*
 * Wraps the Xamarin Community Toolkit initialization call in an instantiable class.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
	internal sealed class XCTInitCaller
	{
		public void CallInit()
		{
			Xamarin.CommunityToolkit.Helpers.XCT.Init();
		}

		public XCTInitCaller()
		{
		}
	}
}
