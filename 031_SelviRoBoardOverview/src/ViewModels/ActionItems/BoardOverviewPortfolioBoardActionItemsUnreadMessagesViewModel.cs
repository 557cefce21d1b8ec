/*
 * Shows the messages and attachments of one portfolio board task and routes the user from them to
 * detail pages. On navigation it loads the task's message data from the task service, using the
 * item received under "PortfolioboardTaskitems" on the first visit and the stored item on later
 * ones. It derives visibility flags for each message's attachments and for the task-level sections
 * before publishing the result through BoardTaskItemsData. Commands open a note page, fetch and
 * show attachments (PDFs on iOS through a browser URL, everything else through ViewAttachment) and
 * open the new-message page with the same task item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Prism.Navigation;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.ActionItems;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Xamarin.Essentials;
using DeviceInfo = Xamarin.Essentials.DeviceInfo;
using SelviRo.Core;

namespace SelviRo.BoardOverview.ViewModels.ActionItems
{
    public class BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel : ViewModelBase
    {
        private readonly IPortfolioBoardTaskService _portfolioTaskService;

        private PortfolioBoardTaskDetailMessageResponseModel _boardTaskItemsData;
        private string _noViolationDataFoundText = "There are no Violations for this account.";
        /// <summary>
        /// Kept across navigations; once set, OnNavigatedTo ignores the parameter and reloads
        /// messages for this task, for example when returning from the new-message page.
        /// </summary>
        public PortfolioBoardTaskDetailResponseModel _boardTasksitems;
        public List<PortfolioBoardTaskDetailMessageResponseModel> PortFolioBoardTaskMessagesList;
        private bool _noEventsFound;
        /// <summary>
        /// Cleared while NavigateToAttachmentCommand fetches an attachment and restored in its
        /// finally block; that command's canExecute reads it.
        /// </summary>
        private bool _canNavigateToAttachment = true;

        public BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel(IPortfolioBoardTaskService portfolioBoardService, IConfigService configService)
    : base(configService)
        {
            _portfolioTaskService = portfolioBoardService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                IsBusy = true;

                // First visit: the task must arrive under this key, since its id is read straight
                // away.
                if (_boardTasksitems == null)
                {
                    _boardTasksitems = parameters.GetValue<PortfolioBoardTaskDetailResponseModel>("PortfolioboardTaskitems");
                    // GetPortfolioBoardTaskMessages is async void and not awaited, so this call
                    // returns at its first await; failures while loading are handled inside that
                    // method rather than by the catch below, and the finally here runs before
                    // loading finishes.
                    GetPortfolioBoardTaskMessages(_boardTasksitems.PortfolioBoardTaskId);
                }
                else
                {
                    GetPortfolioBoardTaskMessages(_boardTasksitems.PortfolioBoardTaskId);
                }

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel", "OnNavigatedTo"), true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void GetPortfolioBoardTaskMessages(string taskId)
        {
            try
            {
                IsBusy = true;
                var portfolioBoardTaskMessages = await _portfolioTaskService.GetPortfolioBoardTaskMessage(taskId);
                // Each message's AttachmentVisibility mirrors whether its attachment list has
                // items: a message with 2 attachments shows the attachment area, one with 0 hides
                // it.
                for (var i = 0; i < portfolioBoardTaskMessages.ListPortfolioBoardTaskMessagemodel.Count; i++)
                {
                    if (portfolioBoardTaskMessages.ListPortfolioBoardTaskMessagemodel[i].listAttachmentModel.Count == 0)
                    {
                        portfolioBoardTaskMessages.ListPortfolioBoardTaskMessagemodel[i].AttachmentVisibility = false;
                    }
                    else
                    {
                        portfolioBoardTaskMessages.ListPortfolioBoardTaskMessagemodel[i].AttachmentVisibility = true;
                    }
                }

                // Section flags are only switched on here, never off; an empty list leaves
                // whatever value the returned model carries.
                if (portfolioBoardTaskMessages.ListPortfolioTaskAttachmentmodel.Count != 0)
                {
                    portfolioBoardTaskMessages.IsTaskAttachmentVisible = true;
                }
                if (portfolioBoardTaskMessages.ListPortfolioBoardTaskMessagemodel.Count != 0)
                {
                    portfolioBoardTaskMessages.IsTaskNoteVisible = true;
                }

                // Published only after all flags are set, so bindings see a complete model; an
                // exception on the way leaves the previous data in place.
                BoardTaskItemsData = portfolioBoardTaskMessages;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, $"{nameof(BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel)}.{nameof(GetPortfolioBoardTaskMessages)}", true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region Properties
        public PortfolioBoardTaskDetailMessageResponseModel BoardTaskItemsData
        {
            get => _boardTaskItemsData;
            set
            {
                if (Equals(_boardTaskItemsData, value))
                    return;

                _boardTaskItemsData = value;
                OnPropertyChanged(nameof(BoardTaskItemsData));
            }
        }

        public string NoViolationDataFoundText
        {
            get => _noViolationDataFoundText;
            set
            {
                if (StringComparer.Ordinal.Equals(_noViolationDataFoundText, value))
                    return;

                _noViolationDataFoundText = value;
                OnPropertyChanged(nameof(NoViolationDataFoundText));
            }
        }

        public bool NoEventsFound
        {
            get => _noEventsFound;
            set
            {
                if (_noEventsFound == value)
                    return;

                _noEventsFound = value;
                OnPropertyChanged(nameof(NoEventsFound));
            }
        }

        public Command NavigateToNoteCommand
        {
            get
            {
                return new Command(item =>
                {
                    try
                    {
                        // Items of any other type are ignored.
                        var portFolioBoardtaskItemNote = item as PortfolioBoardTaskMessageModel;
                        if (portFolioBoardtaskItemNote != null)

                        {
                            // Navigation is posted to the main thread; the surrounding try covers
                            // only the cast and the posting, not the navigation itself.
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                var navigationParameters = new NavigationParameters();
                                // The note page receives the message model under this key.
                                navigationParameters.Add("PortFolioBoardTaskItemNoteData", portFolioBoardtaskItemNote);
                                await NavigationService.NavigateAsync("PortFolioBoardTaskItemsNotePage", navigationParameters);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel", "NavigateToNoteCommand"), true);
                    }
                });
            }
        }

        public Command NavigateToAttachmentCommand
        {
            get
            {
                return new Command(async item =>
                {
                    try
                    {
                        // Blocks further runs through canExecute while this one is in flight; the
                        // finally restores it whether the fetch succeeds or fails.
                        _canNavigateToAttachment = false;
                        // Direct cast: a bound item of another type throws here and is reported by
                        // the handler below.
                        var attachment = (PortfolioTaskAttachmentModel)item;
                        var attachmentData = await _portfolioTaskService.GetPortfolioBoardTaskAttachment(attachment.AttachmentId);
                        // The extension comes from the fetched AttachmentName, e.g. "minutes.PDF"
                        // gives ".PDF", which matches "pdf" case-insensitively; the display name
                        // is taken from the tapped item.
                        attachmentData.FileExtension = Path.GetExtension(attachmentData.AttachmentName);
                        attachmentData.FileName = attachment.FileName;
                        if(attachmentData.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) && 
                            DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            // On iOS, PDFs open in the browser from a URL built from the task and
                            // attachment ids instead of going through ViewAttachment.
                            await Browser.OpenAsync(PdfHelper.GetPdfUrl("BoardActionItems", attachment.PortfolioBoardTaskId, attachment.AttachmentId));
                        }
                        else
                        {
                            await ViewAttachment(attachmentData);
                        }

                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel", "NavigateToAttachmentCommand"), true);
                    }
                    finally
                    {
                        _canNavigateToAttachment = true;
                    }
                },
                                    x => _canNavigateToAttachment);
            }
        }

        public Command OnAttachmentTapped
         {
             get
             {
                 return new Command(async item =>
                 {
                     // Handles the other attachment model type; items that do not match do
                     // nothing.
                     var attachment = item as PortfolioBoardAttachmentModel;
                     if (attachment != null)
                     {
                         // IsBusy brackets the fetch and display and is cleared in finally even on
                         // failure.
                         IsBusy = true;
                         try
                         {
                            var attachmentData = await _portfolioTaskService.GetPortfolioBoardTaskAttachment(attachment.AttachmentId);
                            attachmentData.FileExtension = Path.GetExtension(attachmentData.AttachmentName);
                            // Unlike NavigateToAttachmentCommand, the file name comes from the
                            // fetched AttachmentName rather than the tapped item.
                            attachmentData.FileName = attachmentData.AttachmentName;
                            if(attachmentData.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) && 
                            DeviceInfo.Platform == DevicePlatform.iOS)
                            {
                                // The PDF URL is built with 0 in the task id position and the
                                // fetched attachment's id.
                                await Browser.OpenAsync(PdfHelper.GetPdfUrl("BoardActionItems", 0, attachmentData.AttachmentID));
                            }
                            else
                            {
                             await ViewAttachment(attachmentData);
                            }
                         }
                         catch (Exception ex)
                         {
                             ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel", "OnNavigatedTo"), true);
                         }
                         finally
                         {
                             IsBusy = false;
                         }
                     }
                 });
             }
         }   

        public Command OnBoardPortfolioActionNewMessageTapped
        {
            get
            {
                return new Command(async () =>
                                   {
                                       try
                                       {
                                           MainThread.BeginInvokeOnMainThread(async () =>
                                                                              {
                                                                                  // Passes the stored task item under
                                                                                  // "boardNewMessagesItems", the key the new-message
                                                                                  // view model reads to prefill Subject and supply the
                                                                                  // task id for saving.
                                                                                  await NavigationService
                                                                                     .NavigateAsync("BoardOverviewPortfolioBoardActionItemsNewMessagePage", new NavigationParameters
                                                                                                    {
                                                                                                        {
                                                                                                            "boardNewMessagesItems", _boardTasksitems
                                                                                                        }
                                                                                                    });
                                                                              });
                                       }
                                       catch (Exception ex)
                                       {
                                           ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel", "OnBoardPortfolioActionNewMessageTapped"), true);
                                       }
                                   });
            }
        }
        #endregion
    }
}
