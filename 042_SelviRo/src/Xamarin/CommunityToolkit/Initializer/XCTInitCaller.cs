/*
 * Exposes the static XCT.Init call through an instance method.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
  using Xamarin.CommunityToolkit.Helpers;

  internal sealed class XCTInitCaller
  {
    public void CallInit()
    {
      XCT.Init();
    }
  }
}
