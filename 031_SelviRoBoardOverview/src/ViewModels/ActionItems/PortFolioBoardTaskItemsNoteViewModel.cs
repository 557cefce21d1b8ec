/*
 * Holds one task message handed over through navigation so a page can bind to it. The first
 * OnNavigatedTo reads the "PortFolioBoardTaskItemNoteData" parameter into
 * PortFolioBoardTaskItemsNote and sets a flag, so later navigations to the same instance keep the
 * first value. Any exception there goes to the shared exception handler.
 */
using SelviRo.BoardOverview.Models;
using System;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Prism.Mvvm;
using Xamarin.Forms;
using Prism.Navigation;


namespace SelviRo.BoardOverview.ViewModels.ActionItems
{
    public class PortFolioBoardTaskItemsNoteViewModel : ViewModelBase
    {
        #region private Variables

        private bool _initialized;

        /// <summary>
        /// Starts as an empty model so bindings have an object before the navigation parameter is
        /// read.
        /// </summary>
        private PortfolioBoardTaskMessageModel _portFolioBoardTaskItemsNote = new PortfolioBoardTaskMessageModel();

        #endregion

        #region Overrides      

        public PortFolioBoardTaskItemsNoteViewModel(IConfigService configService) :
                base(configService)
        { }

        public PortfolioBoardTaskMessageModel PortFolioBoardTaskItemsNote
        {
            get => _portFolioBoardTaskItemsNote;
            set
            {
                if (object.Equals(_portFolioBoardTaskItemsNote, value))
                {
                    return;
                }
                _portFolioBoardTaskItemsNote = value;
                OnPropertyChanged(nameof(PortFolioBoardTaskItemsNote));
            }
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The flag limits the read to once per view model instance, so returning to the
                // page does not replace the note.
                if (!_initialized)
                {
                   
                    // The key must match the one used by the page that navigates here.
                    PortFolioBoardTaskItemsNote = parameters.GetValue<PortfolioBoardTaskMessageModel>("PortFolioBoardTaskItemNoteData");

                    _initialized = true;
                }

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PortFolioBoardTaskItemsNoteViewModel), nameof(OnNavigatedTo)), true);
            }
        }

        #endregion
    }
}
