/*
 * Holds one board task message for display. On navigation it reads the message passed under the
 * "boardTaskMessage" key into a bindable property, whose setter raises a change notification only
 * when the new value differs from the stored one.
 */
using Xamarin.Forms;
using Prism.Navigation;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Validation;
using SelviRo.Config.Services;
using SelviRo.BoardOverview.Models;

namespace SelviRo.BoardOverview.ViewModels.Tasks
{
    public class BoardOverviewTaskMessageViewModel : ViewModelBase
    {
        #region -------------- Properties ---------------

        private BoardTaskMessage _boardTaskMessage;
        public BoardTaskMessage BoardTaskMessage
        {
            get { return _boardTaskMessage; }
            set
            {
                if (Equals(_boardTaskMessage, value))
                {
                    return;
                }

                _boardTaskMessage = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public BoardOverviewTaskMessageViewModel(IConfigService configService) : base(configService)
        {
        }
        
        #region -------------- Overrides ----------------

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // This key must match the one the messages list view model uses when it navigates here
            // with the selected message.
            BoardTaskMessage = parameters.GetValue<BoardTaskMessage>("boardTaskMessage");

            base.OnNavigatedTo(parameters);
        }

        #endregion
    }
}
