/*
 * View model for the documents tab that loads a listing into DocumentFolders each time the page is
 * navigated to and reacts to item taps. Loading and tap handling are queued on the main thread,
 * and failures go to ExceptionHandlingSvc instead of propagating. A tapped file has its detail
 * fetched and is opened as an attachment, while a tapped folder opens DocumentDetailsPage with its
 * id and name. The constructor also registers the instance in the app container so other code can
 * resolve it through the Documents tab parent interface.
 */
using System;
using System.Collections.Generic;
using Unity;
using Unity.Lifetime;
using Xamarin.Forms;
using SelviRo.Core.Models;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Documents.Models;
using SelviRo.Documents.Services;
using SelviRo.Config.Services;
using Prism.Navigation;
using Xamarin.Essentials;

namespace SelviRo.Documents.ViewModels
{
    public class DocumentsViewModel : ParentTabBaseViewModel, ITabParentViewModel<TabParentTypes.Documents>
    {
        private readonly IDocumentService _documentService;
        private List<DocumentChild> _documentFolders;

        public DocumentsViewModel(IDocumentService documentService,
                                  IConfigService configService) : base(configService)
        {
            // Registered with a container-controlled lifetime, so resolving this interface from
            // AppCache.AppContainer returns this object rather than a new one.
            AppCache.AppContainer.RegisterInstance<ITabParentViewModel<TabParentTypes.Documents>>(this, new ContainerControlledLifetimeManager());

            _documentService = documentService;
            // Falls back to the localized page name when the configured title is null, empty or
            // whitespace, including when the Document section is absent.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.Document?.Title) ? StringResources.DocumentsPage : ConfigService.ConfigDetails.Document.Title;
        }

        public Command OnDocumentItemSelected
        {
            get
            {
                // A new Command is built on every read of the property, and arguments that are not
                // a DocumentChild are ignored.
                return new Command((item) =>
                {

                    if (item is DocumentChild documentChild)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            // A file of the top level opens as in a folder's list.
                            if (!documentChild.IsFolder)
                            {
                                try
                                {
                                    // The detail is fetched by FileId and DocumentId, and the
                                    // result is passed to ViewAttachment.
                                    await ViewAttachment(await _documentService.GetDocumentDetail(documentChild.FileId, documentChild.DocumentId));
                                }
                                catch (Exception ex)
                                {
                                    ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(DocumentsViewModel), nameof(OnDocumentItemSelected)), true);
                                }
                                // Without this return a file would fall through to the folder
                                // navigation below.
                                return;
                            }
                            // The folder's name is passed as "documentTitle", and its id as
                            // "documentId", for the details page.
                            await NavigationService.NavigateAsync("DocumentDetailsPage", new NavigationParameters
                            {
                                {"documentId", documentChild.DocumentId },
                                {"documentTitle", documentChild.FolderName }
                            });
                        });
                    }
                });
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    // Every visit reloads the listing with the fixed argument "-1", independent of
                    // the navigation parameters.
                    DocumentFolders = await _documentService.GetFoldersAndFiles("-1");
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(DocumentsViewModel), nameof(OnNavigatedTo)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            });
            // Runs right away, before the load queued above has finished.
            base.OnNavigatedTo(parameters);
        }

        #region Properties
        public List<DocumentChild> DocumentFolders
        {
            get => _documentFolders;
            set
            {
                // List does not override Equals, so only assigning the same instance skips
                // notification; a new list with equal items still raises it.
                if (Equals(_documentFolders, value))
                    return;

                _documentFolders = value;
                OnPropertyChanged();
            }
        }

        public TabIdentifiers TabId => TabParentTypes.BaseTabType.ParentTab;

        public override HelpTextModule HelpTextModuleName => HelpTextModule.Documents;


        #endregion
    }
}
