/*
 * Declares the members a HOAst page view model exposes for binding: a tap command, an image
 * source, a header-visibility flag and several text properties.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.HOAst.ViewModels
{
    public interface IHOAstViewModel
    {
        ICommand OnButtonTapped { get; }
        ImageSource HOAstImageSource { get; }
        bool ShowHeaderText { get; set; }
        string Title { get; set; }
        string Url { get; set; }
        string HeaderText { get; set; }
        string TopText { get; set; }
        string ButtonText { get; set; }
        string BottomText { get; set; }
    }
}
