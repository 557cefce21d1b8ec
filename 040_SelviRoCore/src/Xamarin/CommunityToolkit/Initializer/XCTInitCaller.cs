/*
 * Wraps the toolkit initialization call in an internal class that coverage measurement skips.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    #pragma warning disable CA1812 // Internal class that is apparently never instantiated. If so, remove the code from the assembly.
    [ExcludeFromCodeCoverage]
    internal sealed class XCTInitCaller
    {
        /// <summary>
        /// The instance holds no state, so any instance can make this call.
        /// </summary>
        public void CallInit()
        {
            XCT.Init();
        }
    }
    #pragma warning restore CA1812 // Internal class that is apparently never instantiated. If so, remove the code from the assembly.
}
