/*
 * Wraps XCT.Init so the Xamarin Community Toolkit setup can be called through an instance method.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
            => XCT.Init();
    }
}
