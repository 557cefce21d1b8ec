// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): the start-up call.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        /// <summary>
        /// Does no work: calling it loads this assembly, so the XAML loader finds the toolkit's xmlns
        /// definitions before the first page that uses them.
        /// </summary>
        public static void Init()
        {
        }
    }
}
