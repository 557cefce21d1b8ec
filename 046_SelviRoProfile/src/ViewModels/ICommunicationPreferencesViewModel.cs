/*
 * Bindable Xamarin.Forms surface: get-only title and preferences text plus one change command.
 */
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    public interface ICommunicationPreferencesViewModel
    {
        string Title { get; }

        Command ChangeCommand { get; }

        string PreferencesText { get; }
    }
}
