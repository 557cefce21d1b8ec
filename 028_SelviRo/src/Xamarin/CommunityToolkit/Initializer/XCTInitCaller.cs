/*
 * Holds no state; its one instance method only forwards to XCT.Init, passing nothing and returning
 * nothing.
 */
using SelviRo.Core.Extensions;
using Prism.Ioc;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{

    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            XCT.Init();
        }
    }
}
