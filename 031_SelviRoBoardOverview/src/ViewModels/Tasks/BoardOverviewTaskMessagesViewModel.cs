/*
 * Lists the messages of one board task and routes user actions from that list. On each navigation
 * to the page the task is kept from the first navigation and its messages are fetched again
 * through the tasks service into a bindable list. Selecting a message opens the single-message
 * page with that message, the new-message command opens the compose page with the current task,
 * and tapping an attachment either opens a PDF link in the browser on iOS or downloads the file
 * through the same service and shows it.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;
using Prism.Navigation;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Validation;
using SelviRo.Config.Services;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Tasks;

namespace SelviRo.BoardOverview.ViewModels.Tasks
{
    public class BoardOverviewTaskMessagesViewModel : ViewModelBase
    {
        /// <summary>
        /// Used both to load the message list and to download attachment contents.
        /// </summary>
        private readonly IBoardTasksService _boardTasksService;

        /// <summary>
        /// Set once, from the first navigation's parameters, and reused for later reloads and for
        /// the new-message page.
        /// </summary>
        private BoardTask _boardTask;

        #region -------------- Properties ---------------

        private List<BoardTaskMessage> _boardTaskMessages;
        public List<BoardTaskMessage> BoardTaskMessages
        {
            get { return _boardTaskMessages; }
            set
            {
                // object.Equals compares list references here, so only a newly assigned list, such
                // as each service result, raises the change notification.
                if (Equals(_boardTaskMessages, value))
                {
                    return;
                }

                _boardTaskMessages = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region -------------- Commands ---------------

        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public Command OnBoardTaskMessageSelected
        {
            get
            {
                return new Command((item) =>
                                   {
                                       try
                                       {
                                           // The bound item is cast, so a non-message item becomes
                                           // null and nothing happens.
                                           var data = item as BoardTaskMessage;

                                           if (data != null)
                                           {
                                               // Navigation is queued on the main thread, and the
                                               // message is passed under the key the single-message
                                               // view model reads.
                                               MainThread.BeginInvokeOnMainThread(async () => await NavigationService.NavigateAsync("BoardOverviewTaskMessagePage", parameters: new NavigationParameters { { "boardTaskMessage", data } }));
                                           }
                                       }
                                       catch (Exception exception)
                                       {
                                           ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(BoardOverviewTaskMessagesViewModel), nameof(OnBoardTaskMessageSelected)), true);
                                       }
                                   });
            }
        }

        public Command OnNewBoardTaskMessageTapped
        {
            get
            {
                return new Command(async () =>
                                   {
                                       try
                                       {
                                           // Passes the current task so the compose page knows
                                           // which task the new message belongs to.
                                           MainThread.BeginInvokeOnMainThread(async () => await NavigationService.NavigateAsync("NewBoardOverviewTaskMessagePage", parameters: new NavigationParameters { { "boardTask", _boardTask } }));
                                       }
                                       catch (Exception exception)
                                       {
                                           ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(BoardOverviewTaskMessagesViewModel), nameof(OnBoardTaskMessageSelected)), true);
                                       }
                                   });
            }
        }

        public Command OnAttachmentTapped
        {
            get
            {
                return new Command(async (item) =>
                                   {
                                       // Busy state is only set for a real message; a null or
                                       // other item leaves the command without effect.
                                       var data = item as BoardTaskMessage;

                                       if (data != null)
                                       {
                                           IsBusy = true;

                                           try
                                           {
                                               // The extension check ignores case, so "Report.PDF"
                                               // also matches; on iOS a PDF is opened by URL built
                                               // from the task and attachment ids instead of being
                                               // downloaded.
                                               if (data.FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                                               {
                                                   await Browser.OpenAsync(PdfHelper.GetPdfUrl("BoardTasks", data.BoardTaskId, data.AttachmentId));
                                               }
                                               else
                                               {
                                                   // Other files and PDFs on other platforms are first
                                                   // fetched through the tasks service, then handed to
                                                   // ViewAttachment.
                                                   var attachment = new BoardOverviewAttachment(data);

                                                   await attachment.FetchAttachment(_boardTasksService);

                                                   await ViewAttachment(attachment);
                                               }
                                           }
                                           catch (Exception exception)
                                           {
                                               ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(BoardOverviewTaskMessagesViewModel), nameof(OnNavigatedTo)), true);
                                           }
                                           finally
                                           {
                                               // Runs after success or a handled failure, so the
                                               // busy indicator always clears once the attachment
                                               // action ends.
                                               IsBusy = false;
                                           }
                                       }
                                   });
            }
        }

        #endregion

        public BoardOverviewTaskMessagesViewModel(IBoardTasksService boardTasksService, IConfigService configService) : base(configService)
        {
            _boardTasksService = boardTasksService;
        }

        #region -------------- Overrides ----------------

        /// <summary>
        /// Runs on every navigation to the page, so returning from the compose or message page
        /// fetches the message list again.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                base.OnNavigatedTo(parameters);

                // Only the first navigation supplies the task; later navigations that carry no
                // "boardTask" key keep the stored one.
                if (_boardTask == null)
                {
                    _boardTask = parameters.GetValue<BoardTask>("boardTask");
                }

                IsBusy = true;

                /* Make API Call to get specific board task details */
                TaskWrapper.Run(async () =>
                {
                    // The result goes through the property setter, so the bound list updates when
                    // the fetch completes; a null task here throws when its id is read.
                    BoardTaskMessages = await _boardTasksService.GetBoardTaskMessages(_boardTask.BoardTaskId);
                });
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(BoardOverviewTaskMessagesViewModel), nameof(OnNavigatedTo)), true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}
