/*
 * Wraps the parameterless Helpers.XCT.Init call in an instance method, CallInit, that takes no
 * state.
 */
namespace Xamarin.CommunityToolkit.Initializer
{ 
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            Helpers.XCT.Init();
        }
    }
}
