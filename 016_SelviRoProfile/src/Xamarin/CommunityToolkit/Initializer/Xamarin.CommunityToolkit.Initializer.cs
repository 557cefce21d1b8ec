/*
 * Holds a single method, CallInit, which calls XCT.Init from the Xamarin Community Toolkit.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
	internal sealed class XCTInitCaller
	{
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void CallInit()
		{
			XCT.Init();
		}
	}
}
