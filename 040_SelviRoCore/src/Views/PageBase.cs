using System.Threading.Tasks;
using SelviRo.Core.ViewModels;
using Xamarin.Forms;

namespace SelviRo.Core.Views
{
    /// <summary>
    /// Base of the app's pages: a title label in the navigation bar that subclasses can style, the
    /// help button of the screen's module, and back handling that asks the view model first.
    /// </summary>
    public class PageBase : ContentPage
    {
        public static readonly BindableProperty NeedOverrideSoftBackButtonProperty = BindableProperty.Create(
            nameof(NeedOverrideSoftBackButton), typeof(bool), typeof(PageBase), false);

        private ToolbarItem _helpItem;

        /// <summary>
        /// When true the navigation bar's back arrow also goes through the view model (OnSoftBackButtonPressed).
        /// </summary>
        public bool NeedOverrideSoftBackButton
        {
            get => (bool)GetValue(NeedOverrideSoftBackButtonProperty);
            set => SetValue(NeedOverrideSoftBackButtonProperty, value);
        }

        protected override void OnAppearing()
        {
            // A page that declares its own TitleView keeps it.
            if (NavigationPage.GetTitleView(this) == null)
            {
                var titleLabel = new Label();
                titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
                titleLabel.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
                OnSettingTitle(titleLabel);
                NavigationPage.SetTitleView(this, titleLabel);
            }
            base.OnAppearing();
        }

        /// <summary>
        /// Styles the navigation bar's title label.
        /// </summary>
        protected virtual void OnSettingTitle(Label titleLabel)
        {
            titleLabel.FontAttributes = FontAttributes.Bold;
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryMenuTextColor");
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (_helpItem != null)
            {
                ToolbarItems.Remove(_helpItem);
                _helpItem = null;
            }
            if (BindingContext is ViewModelBase viewModel && viewModel.ShouldShowHelp)
            {
                _helpItem = new ToolbarItem { Text = "Help", IconImageSource = viewModel.HelpButtonImageSource, Command = viewModel.OnHelpTapped };
                ToolbarItems.Add(_helpItem);
            }
        }

        /// <summary>
        /// The phone's back button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (BindingContext is ViewModelBase viewModel)
            {
                _ = GoBackAsync(viewModel);
                return true;
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The navigation bar's back arrow, when NeedOverrideSoftBackButton is set.
        /// </summary>
        public void OnSoftBackButtonPressed()
        {
            if (BindingContext is ViewModelBase viewModel)
            {
                _ = GoBackAsync(viewModel);
            }
            else
            {
                Navigation.PopAsync();
            }
        }

        private static async Task GoBackAsync(ViewModelBase viewModel)
        {
            // A view model that skips the base handling navigates (or stays) by itself.
            var handled = await viewModel.GoBackButtonPressed();
            if (!handled && !viewModel.SkipBaseGoBack())
            {
                await viewModel.NavigationService.GoBackAsync();
            }
        }
    }
}
