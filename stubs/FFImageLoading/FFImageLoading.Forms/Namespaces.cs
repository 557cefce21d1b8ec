// Stand-in for the FFImageLoading package (not served by the registry). The app imports the root namespace
// without using a member of it; a namespace exists for the compiler only when it holds a type.
namespace FFImageLoading
{
    /// <summary>Holds the FFImageLoading namespace, which the app imports and does not use.</summary>
    public static class ImageLoadingNamespace { }
}
