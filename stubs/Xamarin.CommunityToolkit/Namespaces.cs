// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry). The app imports these
// namespaces without using a member of them; a namespace exists for the compiler only when it holds a type.
namespace Xamarin.CommunityToolkit
{
    /// <summary>Holds the root namespace, which the app imports and does not use.</summary>
    public static class ToolkitNamespace { }
}

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>Holds the Effects namespace, which the app imports and does not use.</summary>
    public static class EffectsNamespace { }
}

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    /// <summary>Holds the Options namespace, which the app imports and does not use.</summary>
    public static class OptionsNamespace { }
}
