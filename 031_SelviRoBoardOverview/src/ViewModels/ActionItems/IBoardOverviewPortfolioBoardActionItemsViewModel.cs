/*
 * Describes the portfolio action items screen. Open and completed tasks each have a collection and
 * a category picker, and completed items also have a date range and a refresh command. Prism's
 * INavigationAware lets the model react when the page is navigated to or from.
 */
using SelviRo.BoardOverview.Models;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.ActionItems
{
    public interface IBoardOverviewPortfolioBoardActionItemsViewModel : IViewModel, INavigationAware
    {
        ObservableCollection<PortfolioBoardTaskDetailResponseModel> OpenItems { get; }
        List<string> OpenCategories { get; }
        string SelectedOpenCategory { get; set; }
        Command MoreLessTapped { get; }
        ObservableCollection<PortfolioBoardTaskDetailResponseModel> CompletedItems { get; }
        List<string> CompletedCategories { get; }
        string SelectedCompletedCategory { get; set; }
        /// <summary>
        /// The dates are settable, while both item collections are read-only references that
        /// callers fill in place.
        /// </summary>
        DateTime FromDate { get; set; }
        DateTime ToDate { get; set; }
        Command RefreshCompletedItems { get; }
        Command OnViolationsTapped { get; }
        Command OnWorkOrdersTapped { get; }
        Command OnCollectionsTapped { get; }
        Command OnLedgerTapped { get; }
        Command OnPortFolioBoardTaskItemsSelected { get; }
        /// <summary>
        /// IsBusy is get-only here, so views can watch the busy state but not set it.
        /// </summary>
        bool IsBusy { get; }
    }
}
