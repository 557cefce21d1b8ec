/*
 * Wraps the Community Toolkit's XCT.Init call in an instance method that callers invoke.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
	internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            Xamarin.CommunityToolkit.Helpers.XCT.Init();
        }
    }
}
