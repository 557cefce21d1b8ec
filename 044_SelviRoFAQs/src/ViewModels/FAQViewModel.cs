/*
 * Drives the FAQ page: it loads a category list for a picker, fetches questions for the picked
 * category as groups titled by category name, and narrows them by search text. OnLoad fills
 * Categories with an "All categories" entry at index 0. Changing SelectedCategoryIndex reaches the
 * OnPropertyChanged override, which calls the base Refresh. GetData and OnFilter are the base
 * class hooks that supply and narrow the groups. SelectedCategory has no field and is computed
 * from Categories and SelectedCategoryIndex, so both setters also announce it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.FAQs.Models;
using SelviRo.FAQs.Services;
using Xamarin.Forms;

namespace SelviRo.FAQs.ViewModels
{
    public class FAQViewModel : SingleListViewModelBase<GroupedCollection<FAQModel>>, IFAQViewModel
    {
        #region Private variables

        private readonly IFAQService _faqService;

        #endregion

        #region Constructors

        public FAQViewModel(IConfigService configService, IFAQService faqService) : base(configService)
        {
            _faqService = faqService;
            // A blank or whitespace config title falls back to "FAQ".
            Title = string.IsNullOrWhiteSpace(configService.ConfigDetails.Faq.Title) ? "FAQ" : configService.ConfigDetails.Faq.Title;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the picker list from the server's categories, with an "All categories" entry
        /// first whose Id "0" parses back to category zero in GetData.
        /// </summary>
        private async Task LoadCategories()
        {
            try
            {
                // Category id zero is always sent so every category is listed; a null reply becomes
                // an empty list so the insert below still works.
                var result = await _faqService.GetAllQuestions(0) ?? new List<QuestionCategory>();
                result.Insert(0, new QuestionCategory { Id = "0", Name = StringResources.AllCategories, FrequentlyAskedQuestions = new List<FAQModel>() });
                // Categories is set before the index so SelectedCategory resolves against the new
                // list; assigning 0 while the index is already 0 raises nothing.
                Categories = result;
                SelectedCategoryIndex = 0;
            }
            catch (Exception ex)
            {
                // The stack trace is logged and the exception rethrown, so a failed load still
                // reaches OnLoad's caller.
                await Console.Error.WriteLineAsync(ex.StackTrace);
                throw;
            }
        }
        #endregion

        public override HelpTextModule HelpTextModuleName => HelpTextModule.FAQPage;

        #region Bindable Properties

        private List<QuestionCategory> _categories = new List<QuestionCategory>();

        public List<QuestionCategory> Categories
        {
            get => _categories;
            set
            {
                // Equals compares list references here, so assigning the same instance again
                // raises nothing, even if its contents changed.
                if (Equals(_categories, value))
                    return;
                _categories = value;
                // SelectedCategory is derived from this list, so a new list must announce it as
                // well.
                OnPropertyChanged(nameof(SelectedCategory));
                OnPropertyChanged(nameof(Categories));
            }
        }

        #region Bindable Properties

        private int _selectedCategoryIndex;

        public int SelectedCategoryIndex
        {
            get => _selectedCategoryIndex;
            set
            {
                if (_selectedCategoryIndex == value)
                    return;
                _selectedCategoryIndex = value;
                OnPropertyChanged(nameof(SelectedCategory));
                // Raising this name passes through the OnPropertyChanged override below, which
                // calls Refresh to reload the questions.
                OnPropertyChanged(nameof(SelectedCategoryIndex));
            }
        }

        #endregion

        public QuestionCategory SelectedCategory
        {
            get
            {
                // A negative index, an index past the end or an empty list yields null, which the
                // service calls treat as category zero.
                if (SelectedCategoryIndex >= 0 && !IsIt.NullOrEmpty(Categories) && SelectedCategoryIndex < Categories.Count)
                    return Categories[SelectedCategoryIndex];
                return null;
            }
            set
            {
                if (Equals(SelectedCategory, value))
                    return;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Resets the picker to "All categories". The explicit raise repeats the notification for
        /// the case where the setter skipped it because the index was already 0.
        /// </summary>
        public ICommand ClearCategoriesCommand => new Command(() =>
        {
            SelectedCategoryIndex = 0;
            RaisePropertyChanged(nameof(SelectedCategoryIndex));
        });

        /// <summary>
        /// Tapping an FAQ does nothing.
        /// </summary>
        public override Command ItemSelectedCommand => new Command(() => { });

        /// <summary>
        /// Fetches questions for the selected category and turns each returned category into a
        /// group keyed by its name.
        /// </summary>
        protected override async Task<List<GroupedCollection<FAQModel>>> GetData()
        {
            try
            {
                IsBusy = true;
                // A null SelectedCategory and the "All categories" entry both send 0; int.Parse
                // throws FormatException on a non-numeric Id, which the catch logs and rethrows.
                var categories = await _faqService.GetAllQuestions(SelectedCategory == null ? 0 : int.Parse(SelectedCategory.Id)) ?? new List<QuestionCategory>();
                // A null or empty reply yields no groups.
                if (!categories.Any())
                    return new List<GroupedCollection<FAQModel>>();
                var groupedFaqs = new List<GroupedCollection<FAQModel>>();
                foreach (var category in categories)
                {
                    groupedFaqs.Add(new GroupedCollection<FAQModel>(category.Name, category.FrequentlyAskedQuestions));
                }

                return groupedFaqs;
            }
            catch (Exception ex)
            {
                await Console.Error.WriteLineAsync(ex.Message);
                throw;
            }
            finally
            {
                // Runs in finally, so IsBusy is cleared after success, the early return and
                // failure alike.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Rebuilds the visible groups from AllItems, keeping in each group the FAQs whose question
        /// or answer contains SearchText, ignoring case; a blank search keeps every FAQ.
        /// </summary>
        protected override ObservableCollection<GroupedCollection<FAQModel>> OnFilter()
        {
            try
            {
                if (AllItems == null)
                    return new ObservableCollection<GroupedCollection<FAQModel>>();

                var filteredItems = new List<GroupedCollection<FAQModel>>();
                foreach (var group in AllItems)
                {
                    var filteredFaqs = new List<FAQModel>();
                    foreach (var faq in group)
                    {
                        if (string.IsNullOrWhiteSpace(SearchText) ||
                        faq.Answer.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ||
                        faq.Question.Contains(SearchText, StringComparison.OrdinalIgnoreCase))
                        {
                            filteredFaqs.Add(faq);
                        }
                    }
                    // Groups with no match are dropped, so a word found in only one category
                    // leaves only that group.
                    if (filteredFaqs.Any())
                    {
                        filteredItems.Add(new GroupedCollection<FAQModel>(group.Key, filteredFaqs));
                    }
                }

                return new ObservableCollection<GroupedCollection<FAQModel>>(filteredItems);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                throw;
            }
        }

        #region overrides

        /// <summary>
        /// Every change notification passes through here, and Refresh runs before the base raises
        /// the event.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            try
            {
                // An index of -1, which pickers use for no selection, triggers no reload.
                if (args.PropertyName == nameof(SelectedCategoryIndex) && SelectedCategoryIndex > -1)
                {
                    Refresh();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            base.OnPropertyChanged(args);
        }

        protected override async Task OnLoad()
        {
            await LoadCategories();
            // The field starts at 0, so on a first load both this line and the one in
            // LoadCategories match the current value and raise nothing, and no Refresh is
            // triggered from here.
            SelectedCategoryIndex = 0;
        }
        #endregion
    }
}
