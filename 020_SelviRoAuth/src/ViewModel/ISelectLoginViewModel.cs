/*
 * View-model contract for picking one UserDto from a list, with a remember-me flag, cancel and
 * select commands, and Prism navigation callbacks.
 */
using SelviRo.Core.DTOs;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Auth.ViewModel
{
    public interface ISelectLoginViewModel : IListViewModel<UserDto>, INavigationAware
    {
        bool RememberMe { get; set; }

        Command CancelCommand { get; }

        Command SelectCommand { get; }
    }
}
