using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// WARNING: ***** Do not modify the contents of this file. This is an auto generated file. ***** 
    /// </summary>
    internal sealed class XCTInitCaller
    {
        /// <summary>
        /// Wraps the toolkit's XCT.Init call in an instance method so the toolkit starts before any
        /// of its helpers are used.
        /// </summary>
        public void CallInit()
        {
            Xamarin.CommunityToolkit.Helpers.XCT.Init();
        }
    }
}
