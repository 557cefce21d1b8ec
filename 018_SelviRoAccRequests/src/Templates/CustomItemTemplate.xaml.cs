/*
 * Holds one custom request field and reports to the parent's view model whether that field has a
 * value whenever its editor or entry raises a property change. Both handlers take the field from
 * this view's BindingContext and the view model from the Parent's BindingContext. If either one is
 * missing or of another type, the handler does nothing. Each handler overwrites a single shared
 * flag, so with several fields of one type the last one to change sets it.
 */
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.ViewModels;
using SelviRo.Core.Controls;
using System.ComponentModel;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomItemTemplate : ContentView
    {
        bool _RegCustomVali;
        public bool RegCustomVali
        {
            get { return _RegCustomVali; }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when the value has not
                // changed.
                if (_RegCustomVali == value)
                    return;
                _RegCustomVali = value;
                OnPropertyChanged();
            }
        }
        public CustomItemTemplate()
        {

            InitializeComponent();
        }
        /// <summary>
        /// Runs on every property change of the editor, not only text changes, so the check is
        /// repeated often.
        /// </summary>
        private void VelberelEditor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindingContext != null)
            {
                CustomAccRequestField existingCcRc = BindingContext as CustomAccRequestField;
                if (existingCcRc != null && Parent != null)
                {
                    NewAccRequestViewModel newAccRequestViewModel = Parent.BindingContext as NewAccRequestViewModel;
                    if (newAccRequestViewModel != null)
                    {
                        // Only fields of type "TextArea" update CustomFieldValidators, and other
                        // field types leave it untouched.
                        if (existingCcRc.FieldType == "TextArea")
                        {
                            // IsNullOrEmpty does not trim, so text made only of spaces counts as
                            // filled and sets the flag to true.
                            if (!string.IsNullOrEmpty(existingCcRc.OtherFieldTextAreaValue))
                            {
                                newAccRequestViewModel.CustomFieldValidators = true;
                            }
                            else
                            {
                                newAccRequestViewModel.CustomFieldValidators = false;
                            }
                        }
                    }
                }
            }
        }
        private void Entry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindingContext != null)
            {
                CustomAccRequestField existingCcRc = BindingContext as CustomAccRequestField;
                if (existingCcRc != null && Parent != null)
                {
                    NewAccRequestViewModel newAccRequestViewModel = Parent.BindingContext as NewAccRequestViewModel;
                    if (newAccRequestViewModel != null)
                    {
                        // Only fields of type "TextBox" update CustomFieldEntryValidators. For
                        // example, a TextBox whose OtherFieldTextBoxValue is null sets the flag to
                        // false.
                        if (existingCcRc.FieldType == "TextBox")
                        {
                            if (!string.IsNullOrEmpty(existingCcRc.OtherFieldTextBoxValue))
                            {
                                newAccRequestViewModel.CustomFieldEntryValidators = true;
                            }
                            else
                            {
                                newAccRequestViewModel.CustomFieldEntryValidators = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
