using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// Class is used for initializing XCT.
    /// </summary>
    internal sealed class XCTInitCaller
    {
        /// <summary>
        /// Method is used in order to inject the initialization of XCT
        /// so the user won't have to deal with this.
        /// </summary>
        public void CallInit()
        {
            // Initialize Community Toolkit
            XCT.Init();
        }
    }
}
