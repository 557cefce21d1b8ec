/*
 * Exposes the toolkit's XCT.Init call through the instance method CallInit.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
    sealed class XCTInitCaller
    {
        public void CallInit()
        {
            Xamarin.CommunityToolkit.Helpers.XCT.Init();
        }
    }
}
