using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        /// <summary>
        /// Call this anywhere in your code to trigger the XCT initial setup code. 
        /// </summary>
        public void CallInit()
        {
            // Only forwards to XCT.Init, so any caller can trigger the toolkit setup.
            XCT.Init();
        }
    }
}
