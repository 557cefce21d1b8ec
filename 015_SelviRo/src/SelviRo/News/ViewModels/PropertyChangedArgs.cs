using System.ComponentModel;

namespace SelviRo.News.ViewModels
{
    /// <summary>
    /// The change events the news view models raise, made once.
    /// </summary>
    internal static class PropertyChangedArgs
    {
        public static readonly PropertyChangedEventArgs NewsMessage = new PropertyChangedEventArgs(nameof(NewsDetailsViewModel.NewsMessage));

        public static readonly PropertyChangedEventArgs ViewSource = new PropertyChangedEventArgs(nameof(NewsDetailsViewModel.ViewSource));
    }
}
