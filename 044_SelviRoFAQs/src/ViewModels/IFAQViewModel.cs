/*
 * Exposes the FAQ page's category list, the selected category and its index, and the reset
 * command, on top of the grouped single-list view model contract, so the page can bind to them.
 */
using System.Collections.Generic;
using System.Windows.Input;
using SelviRo.Core.ViewModels;
using SelviRo.FAQs.Models;

namespace SelviRo.FAQs.ViewModels
{
    public interface IFAQViewModel : ISingleListViewModel<Core.Models.GroupedCollection<FAQModel>>
    {
        List<QuestionCategory> Categories { get; set; }
        QuestionCategory SelectedCategory { get; set; }
        int SelectedCategoryIndex { get; set; }
        ICommand ClearCategoriesCommand { get; }
    }
}
