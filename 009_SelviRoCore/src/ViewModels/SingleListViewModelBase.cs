/*
 * Base for pages that show one list: subclasses supply GetData and may override OnLoad,
 * FilterItem, Sort and OnFilter. Navigation runs OnLoad and then Refresh, which stores the raw
 * data in AllItems and puts the filtered, sorted subset in Items. A change to SearchText reaches
 * the OnPropertyChanged override and runs Filter again over AllItems without fetching new data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;
using SelviRo.Config.Services;
using SelviRo.Core.Extensions;
using SelviRo.Core.Utility;

namespace SelviRo.Core.ViewModels
{
    public abstract class SingleListViewModelBase<T> : ViewModelBase, ISingleListViewModel<T>
    {
        /// <summary>
        /// Starts as an empty list, so Filter before the first load gives an empty Items
        /// collection.
        /// </summary>
        private List<T> _allItems = new List<T>();
        private string _searchText = "";
        private bool isLoading;

        private ObservableCollection<T> _items;


        public abstract Command ItemSelectedCommand { get; }
        protected SingleListViewModelBase(IConfigService configService) : base(configService)
        {
        }

        protected abstract Task<List<T>> GetData();

        /// <summary>
        /// Sealed, so subclasses hook in through OnLoad instead. OnLoad always finishes before
        /// Refresh, so it can prepare state that GetData depends on.
        /// </summary>
        public sealed override void OnNavigatedTo(INavigationParameters parameters)
        {
            //reload unless navigating back, or when AllowNavigateAllowBackReload allows it
            if (parameters.GetNavigationMode() != NavigationMode.Back
                || AllowNavigateAllowBackReload?.Invoke() == true)
            {
                // The load is queued on the main thread and is not awaited, so navigation finishes
                // before the data arrives.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Refresh sets IsBusy to false in its own finally, so IsBusy drops before
                        // this block ends while IsLoading stays true until the finally below.
                        IsBusy = true;
                        IsLoading = true;
                        await OnLoad();
                        await Refresh();
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, nameof(SingleListViewModelBase<T>),
                                                                    true,
                                                                    $"Exception occurred during Refresh()",
                                                                    $"{ex.Message}");
                    }
                    finally
                    {
                        IsBusy = false;
                        IsLoading = false;
                    }
                });
            }

            base.OnNavigatedTo(parameters);
        }

        public sealed override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // IsLoading stays true after leaving. A back navigation that skips the reload never
            // resets it.
            IsLoading = true;
            base.OnNavigatedFrom(parameters);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            try
            {
                // Filter runs before base raises the event, so Items is already updated when
                // SearchText listeners are notified.
                if (args.PropertyName == nameof(SearchText))
                {
                    Filter();
                }
                base.OnPropertyChanged(args);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, nameof(SingleListViewModelBase<T>),
                                                            true,
                                                            $"Exception occurred during OnPropertyChanged()",
                                                            $"{ex.Message}");
            }
        }


        protected virtual async Task OnLoad() {}

        protected async Task Refresh()
        {
            try
            {
                IsBusy = true;
 
                // A null result from GetData makes the Where call below throw, and the catch
                // reports it.
                AllItems = await GetData();
 
                // Refresh always applies the default FilterItem and Sort directly and does not
                // call OnFilter, so an OnFilter override affects only Filter.
                Items = new ObservableCollection<T>(Sort(AllItems.Where(FilterItem).ToList()));
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, nameof(SingleListViewModelBase<T>),
                                                            true,
                                                            $"Exception occurred during Refresh()",
                                                            $"{ex.Message}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected void Filter()
        {
            try
            {
                // OnFilter can be overridden, so subclasses can replace the whole filtering step.
                Items = OnFilter();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, nameof(SingleListViewModelBase<T>),
                                                            true,
                                                            $"Exception occurred during Filter()",
                                                            $"{ex.Message}");
            }
        }


        protected virtual ObservableCollection<T> OnFilter()
        {
            // When AllItems is null this returns an empty collection and does not throw.
            return AllItems != null ? new ObservableCollection<T>(Sort(AllItems.Where(FilterItem).ToList())) : new ObservableCollection<T>();
        }


        protected virtual ObservableCollection<T> Sort (IEnumerable<T> items)
        {
            try
            {
                // By default the order is kept as given.
                return new ObservableCollection<T>(items);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// By default every item passes, so SearchText has no effect until a subclass overrides
        /// this.
        /// </summary>
        protected virtual bool FilterItem(T model)
        {
            return true;
        }

        #region Bindable Properties
        /// <summary>
        /// If <see cref="AllowNavigateAllowBackReload"/> returns True, the page will reload if (ie forward or backward), otherwise, it is not
        /// AllowNavigateAllowBackReload is set to null by default and not used You have to set this in your viewmodel if you want to change your results
        /// In some instances you don't want to refersh the page when navigation backwards
        /// </summary>
        private Func<bool> allowNavigateAllowBackReload;

        protected List<T> AllItems
        {
            get => _allItems;
            private set
            {
                // Equals here compares the list references.
                if (Equals(_allItems, value))
                    return;

                _allItems = value;
                OnPropertyChanged();
            }
        }

        protected Func<bool> AllowNavigateAllowBackReload
        {
            get => allowNavigateAllowBackReload;
            set
            {
                if (Equals(allowNavigateAllowBackReload, value))
                    return;

                allowNavigateAllowBackReload = value;
                OnPropertyChanged();
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (string.Equals(_searchText, value, StringComparison.Ordinal))
                    return;

                _searchText = value;
                OnPropertyChanged();
            }
        }

        protected bool IsLoading
        {
            get=> isLoading;
            private set
            {
                if (isLoading == value)
                    return;

                isLoading = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<T> Items
        {
            get => _items;
            protected set
            {
                if (Equals(_items, value))
                    return;

                _items = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Commands
        public Command SortCommand => new Command(Filter);

        /// <summary>
        /// Refresh is not awaited; its own catch reports any failure.
        /// </summary>
        public Command RefreshCommand => new Command(() => { Refresh(); });

        public Command SearchCommand => new Command(OnSearch);

        /// <summary>
        /// Raising SearchText again runs Filter through the OnPropertyChanged override without
        /// changing the text.
        /// </summary>
        private void OnSearch()
        {
            base.RaisePropertyChanged(nameof(SearchText));
        }
        #endregion
    }
}
