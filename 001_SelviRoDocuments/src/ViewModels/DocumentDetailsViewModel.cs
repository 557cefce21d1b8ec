/*
 * Shows the contents of one document folder and opens the item the user picks. On first navigation
 * it reads a documentId and documentTitle parameter, sets the title and starts a background load
 * of the folder's children into DocumentChildren. Choosing a subfolder pushes another
 * DocumentDetailsPage with that folder's id and name, so the user drills down one page per level.
 * Choosing a file on iOS opens PDFs in the browser through a PdfHelper URL. Any other file has its
 * detail fetched from the document service and is then shown either in the browser or through
 * ViewAttachment.
 */
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using SelviRo.Documents.Models;
using SelviRo.Documents.Services;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace SelviRo.Documents.ViewModels
{
    public class DocumentDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// Used both to list a folder's children and to fetch one file's detail.
        /// </summary>
        readonly IDocumentService _documentService;

        /// <summary>
        /// Stops OnNavigatedTo from reloading the list and resetting the title when the user comes
        /// back to this page from a subfolder.
        /// </summary>
        bool _initialized;

        string _documentTitle;

        /// <summary>
        /// Stays null until the background load in OnNavigatedTo assigns it.
        /// </summary>
        List<DocumentChild> _documentChildren;

        public DocumentDetailsViewModel(IDocumentService documentService,
                                        IConfigService configService) : base(configService)
        {
            _documentService = documentService;
        }

        public string DocumentTitle
        {
            get => _documentTitle;
            set
            {
                // Ordinal comparison, so a value that differs only in case still counts as a
                // change and raises a notification.
                if (string.Equals(_documentTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _documentTitle = value;
                OnPropertyChanged(nameof(DocumentTitle));
            }
        }

        public List<DocumentChild> DocumentChildren
        {
            get => _documentChildren;
            set
            {
                // List<T> does not override Equals, so this compares references: only assigning a
                // different list instance notifies bindings, and changing the existing list does
                // not.
                if (object.Equals(_documentChildren, value))
                {
                    return;
                }

                _documentChildren = value;
                OnPropertyChanged(nameof(DocumentChildren));
            }
        }

        /// <summary>
        /// Because the property is expression-bodied, each read builds a new Command instance.
        /// </summary>
        public Command OnDocumentChildSelected =>
            new Command(async child =>
            {
                IsBusy = true;
                try
                {
                    // A null or non-DocumentChild parameter skips all work, and finally still
                    // clears IsBusy.
                    var selectedChild = child as DocumentChild;
                    if (selectedChild != null)
                    {
                        if (selectedChild.IsFolder)
                        {
                            // Uses the same parameter keys that OnNavigatedTo reads, so the new
                            // page instance lists this subfolder under its folder name.
                            await NavigationService.NavigateAsync("DocumentDetailsPage", 
                                                                  new NavigationParameters { { "documentId", selectedChild.DocumentId }, 
                                                                                             { "documentTitle", selectedChild.FolderName } });
                        }
                        else
                        {
                            // Matches any name whose last three characters are pdf in any case,
                            // e.g. "Report.PDF", and is true only on iOS.
                            var isPdf = Regex.IsMatch(selectedChild.FileName, "(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS;
                            if (isPdf)
                            {
                                await Browser.OpenAsync(PdfHelper.GetPdfUrl("Documents",
                                                                            selectedChild.DocumentId,
                                                                            selectedChild.FileId));
                            }
                            else
                            {
                                // The returned detail's FileExtension is checked as well, so an
                                // iOS file whose name does not end in pdf but whose extension does
                                // still opens in the browser.
                                var result = await _documentService.GetDocumentDetail(selectedChild.FileId, selectedChild.DocumentId);
                                if (Regex.IsMatch(result.FileExtension, "(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                                {
                                    await Browser.OpenAsync(PdfHelper.GetPdfUrl("Documents",
                                                                            selectedChild.DocumentId,
                                                                            selectedChild.FileId));
                                }
                                else
                                {
                                    await ViewAttachment(result);
                                }                                
                            }                            
                        }                        
                    }
                }
                catch (Exception exception)
                {
                    // Cleared here before the handler runs, and cleared again in finally.
                    IsBusy = false;
                    // Failures are reported under the command's name instead of escaping the async
                    // lambda.
                    ExceptionHandlingSvc.HandleException(exception, nameof(OnDocumentChildSelected));
                }
                finally
                {
                    IsBusy = false;
                }
            });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (!_initialized)
            {
                var documentId = parameters.GetValue<string>("documentId");
                DocumentTitle = parameters.GetValue<string>("documentTitle");

                // TaskWrapper.Run is not awaited, so navigation completes at once and the list
                // appears once DocumentChildren is assigned.
                TaskWrapper.Run(async () =>
                {                    
                    var result = await _documentService.GetFoldersAndFiles(documentId);
                    DocumentChildren = result;
                });

                // Set as soon as the load starts, not when it finishes.
                _initialized = true;
            }
        }
    }
}
