/*
 * Holds one method that calls the toolkit's XCT.Init.
 */
using Xamarin.Forms.Xaml;

namespace Xamarin.CommunityToolkit.Initializer
{
	internal sealed class XCTInitCaller
	{
		public void CallInit ()
		{
			Xamarin.CommunityToolkit.Helpers.XCT.Init ();
		}
	}
}
