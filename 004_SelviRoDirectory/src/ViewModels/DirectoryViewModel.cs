/*
 * Backs a directory screen: on navigation it loads the list of directory categories, and choosing
 * one loads that category's entries, decrypts their contact fields and publishes them for display.
 * Search filters a snapshot of the loaded entries by name, address, city and state, and clearing
 * the search text reloads the entries from the service. State changes go through setters that
 * notify only when the value differs, so lists are replaced with new instances rather than edited
 * in place to make the view refresh. The two command properties build a new Command on every read,
 * and the setters re-announce them when the entries or the search text change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using SelviRo.Directory.Models;
using SelviRo.Directory.Services;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Directory.ViewModels
{
    /// <summary>
    /// Directory ViewModel
    /// </summary>
    public class DirectoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Name used as exception source
        /// </summary>
        private const string ControllerName = nameof(DirectoryViewModel);

        /// <summary>
        /// Directory service
        /// </summary>
		private readonly IDirectoryService _directoryService;

        /// <summary>
        /// Original directory user list for search
        /// </summary>
        private List<DirectoryUserListDTO> _originalDirectoryUserListForSearch = new List<DirectoryUserListDTO>();

        /// <summary>
		/// Search text
		/// </summary>
        private string _searchText;

        /// <summary>
        /// selected directory item
        /// </summary>
        private DirectoryListDTO _selectedDirectoryValue;
        #region Property Declaration
        /// <summary>
        /// Starts false and is set to true by the first SelectedDirectoryValue change; nothing here
        /// sets it back to false.
        /// </summary>
        private bool isCategoryChosen;
        /// <summary>
        /// Starts true and is recomputed by GetDirectoryList and by each search, as whether the
        /// list being shown has any entries.
        /// </summary>
        private bool isDirectoryVisible = true;
        private bool isSearchVisible;
        /// <summary>
        /// Both lists start empty rather than null; their setters compare by reference, so a
        /// changed list has to be a new instance to reach the view.
        /// </summary>
        private List<DirectoryListDTO> _directoryList = new List<DirectoryListDTO>();
        private List<DirectoryUserListDTO> _directoryUserList = new List<DirectoryUserListDTO>();

        #endregion

        #region Property Getter and Setter
        /// <summary>
        /// Property for isCategoryChosen
        /// </summary> 
        public bool IsCategoryChosen
        {
            get => isCategoryChosen;
            set
            {
                // The early return keeps bindings from being notified when the value did not
                // change; the other boolean setters follow the same pattern.
                if (isCategoryChosen == value)
                {
                    return;
                }

                isCategoryChosen = value;

                OnPropertyChanged(nameof(IsCategoryChosen));
            }
        }

        /// <summary>
        /// Property for isDirectoryVisible
        /// </summary> 
        public bool IsDirectoryVisible
        {
            get => isDirectoryVisible;
            set
            {
                if (isDirectoryVisible == value)
                {
                    return;
                }

                isDirectoryVisible = value;

                OnPropertyChanged(nameof(IsDirectoryVisible));
            }
        }
        /// <summary>
        /// Property for isSearchVisible
        /// </summary> 
        public bool IsSearchVisible
        {
            get => isSearchVisible;
            set
            {
                if (isSearchVisible == value)
                {
                    return;
                }

                isSearchVisible = value;

                OnPropertyChanged(nameof(IsSearchVisible));
            }
        }

        /// <summary>
        /// Property for DirectoryList
        /// </summary> 
        public List<DirectoryListDTO> DirectoryList
        {
            get => _directoryList;
            set
            {
                // List equality here is reference equality, so editing the current list and
                // assigning it again is ignored; callers pass a new list instead.
                if (Equals(_directoryList, value))
                {
                    return;
                }

                _directoryList = value;

                OnPropertyChanged(nameof(DirectoryList));
            }
        }
        /// <summary>
        /// Property for DirectoryUserList
        /// </summary> 
        public List<DirectoryUserListDTO> DirectoryUserList
        {
            get => _directoryUserList;
            set
            {
                if (Equals(_directoryUserList, value))
                {
                    return;
                }

                _directoryUserList = value;

                // Both commands are recreated on each read, so announcing them makes bindings
                // fetch fresh Command instances along with the new list.
                OnPropertyChanged(nameof(OnSearchTapped));
                OnPropertyChanged(nameof(OnShowMoreLessTapped));
                OnPropertyChanged(nameof(DirectoryUserList));
            }
        }

        

        /// <summary>
        /// Property for Directory Type Value
        /// </summary> 
        public DirectoryListDTO SelectedDirectoryValue
        {
            get => _selectedDirectoryValue;
            set
            {
                if (Equals(_selectedDirectoryValue, value))
                {
                    return;
                }
                try
                {
                    // The category flag is raised even when the new value is null, but the entry
                    // list is only reloaded for a non-null selection.
                    IsCategoryChosen = true;
                    _selectedDirectoryValue = value;
                    OnPropertyChanged(nameof(SelectedDirectoryValue));
                    if (_selectedDirectoryValue != null)
                    {
                        // GetDirectoryList is async void, so the setter returns before the entries
                        // arrive and errors after its await are handled inside it, not by the
                        // catch below.
                        GetDirectoryList();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(ControllerName, nameof(SelectedDirectoryValue)), true);
                }
            }
        }


        /// <summary>
		/// Property Search text
		/// </summary>
		public string SearchText
        {
            get => _searchText;
            set
            {
                // Ordinal comparison treats a change of case as a new value, so typing "A" after
                // "a" still notifies.
                if (string.Equals(_searchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                try
                {
                    _searchText = value;
                    OnPropertyChanged(nameof(OnSearchTapped));
                    OnPropertyChanged(nameof(SearchText));
                    // Clearing the text, to null or empty, restores the category's full list by
                    // reloading it from the service, not from the search snapshot.
                    if (string.IsNullOrEmpty(_searchText))
                    {
                        GetDirectoryList();
                    }
                }
                catch (Exception exception)
                {
                    ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(ControllerName, nameof(SearchText)), true);
                }
            }
        }

        /// <summary>
        /// OnSearchTapped property
        /// </summary>
        public Command OnSearchTapped
        {
            get
            {
                return new Command(() =>
                {
                    try
                    {
                        // Only a non-empty query filters; tapping search with empty text just
                        // drops the snapshot so the next search takes a fresh one.
                        if (!string.IsNullOrEmpty(SearchText))
                        {
                            // The snapshot is taken on the first search after a load, when
                            // GetDirectoryList has set it to null, so later searches narrow the
                            // full list rather than the previous result: searching "ann" and then
                            // "an" both filter the same loaded entries.
                            if (_originalDirectoryUserListForSearch == null)
                            {
                                _originalDirectoryUserListForSearch = DirectoryUserList;
                            }
                            // Query and fields are both lowercased, giving case-insensitive
                            // substring matching, so "spr" matches a City of "Springfield".
                            var searchText = SearchText.ToLower();
                            var filteredDirectoryList = new List<DirectoryUserListDTO>(_originalDirectoryUserListForSearch.Where(
                               i => i.Name.ToLower().Contains(searchText) ||
                            i.Address.ToLower().Contains(searchText) ||
                            i.City.ToLower().Contains(searchText) ||
                            i.State.ToLower().Contains(searchText)));
                            DirectoryUserList = filteredDirectoryList;
                            // Hides the list when nothing matched; IsSearchVisible is left
                            // unchanged so the search box stays usable.
                            IsDirectoryVisible = filteredDirectoryList.Any();
                        }
                        else
                        {
                            _originalDirectoryUserListForSearch = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(ControllerName, nameof(OnSearchTapped)), true);
                    }
                });
            }
        }
        /// <summary>
        /// OnShowMoreLessTapped property
        /// </summary>
        public Command OnShowMoreLessTapped
        {
            get
            {
                return new Command((item) =>
                {
                    try
                    {
                        // The command parameter is expected to be the tapped entry; a parameter of
                        // any other type does nothing.
                        var directoryUserListItem = item as DirectoryUserListDTO;
                        if (directoryUserListItem != null)
                        {
                            // A new list makes the DirectoryUserList setter see a different
                            // reference and notify; the entries themselves are shared, so the
                            // toggle also changes the same item in the search snapshot.
                            var clone = new List<DirectoryUserListDTO>(DirectoryUserList);
                            // Entries are matched by the 1-based ListSequenceId assigned in
                            // GetDirectoryList, not by reference.
                            var IsAttachedItem = clone.Find(d => d.ListSequenceId == directoryUserListItem.ListSequenceId);
                            IsAttachedItem.ShowMore = !IsAttachedItem.ShowMore;
                            DirectoryUserList = clone;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(ControllerName, nameof(OnShowMoreLessTapped)), true);
                    }
                });
            }
        }


        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryViewModel"/> class.
        /// </summary> 
        public DirectoryViewModel(IDirectoryService directoryService,
                                IConfigService configService) : base (configService)
        {
            _directoryService = directoryService;
            // A configured title with non-whitespace text wins; a missing config, missing
            // directory info or blank title falls back to the localized page title.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.DirectoryInfo?.Title) ? StringResources.DirectoryPageTitle : ConfigService.ConfigDetails.DirectoryInfo?.Title;
        }

        /// <summary>
        /// Help Text Module Name
        /// </summary>
        public override HelpTextModule HelpTextModuleName => HelpTextModule.Directory;

        #region life-cycle events
        /// <summary>
        /// This event gets called when the view is navigated to.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // GetDirectoryData is async void, so the categories load in the background and
                // base.OnNavigatedTo runs before they arrive.
                GetDirectoryData();
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(ControllerName, nameof(OnNavigatedTo)), true);
            }
        }
        /// <summary>
        /// Method to Get directory Data
        /// </summary>
        public async void GetDirectoryData()
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so DirectoryList is
                // assigned there for the bound view.
                var response = await _directoryService.GetAllDirectory().ConfigureAwait(true);
                DirectoryList = response.ListDirectoryListDTO;

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(ControllerName, nameof(GetDirectoryData)), true);
            }
        }
        /// <summary>
        /// Method to Get directory List
        /// </summary>
        private async void GetDirectoryList()
        {
            try
            {
                // Emptying the current list in place raises no change notification because the
                // instance is the same; the view refreshes when the new list is assigned below.
                DirectoryUserList.Clear();

                // Entries are requested for the category selected at the time of the call.
                var directoryId = _selectedDirectoryValue.DirectoryID;
                var response = await _directoryService.GetDirectoryUserList(directoryId).ConfigureAwait(true);
                // A null response leaves both flags true; for a non-null response they are set
                // false here and recomputed from the entry count once the loop finishes.
                IsDirectoryVisible = response == null;
                IsSearchVisible = response == null;

                if (response != null)
                {
                    var clone = new List<DirectoryUserListDTO>();
                    // Entries are changed in place: phone, work and mobile numbers are decrypted
                    // each into its own field.
                    for (var i = 0; i <= response.DirectoryUserListDTO.Count - 1; ++i)
                    {
                        var item = response.DirectoryUserListDTO[i];
                        if (!string.IsNullOrWhiteSpace(item.Phone))
                        {
                            var decryptedPhoneNumber = EncryptionService.Decrypt(item.Phone);
                            // A value that decrypts to blank text becomes an empty string;
                            // otherwise it gets a letter label, so a home number reads "H - "
                            // followed by the decrypted text.
                            item.Phone = !string.IsNullOrWhiteSpace(decryptedPhoneNumber) ? "H - " + decryptedPhoneNumber : "";
                        }
                        if (!string.IsNullOrWhiteSpace(item.WorkPhoneNumber))
                        {
                            var decryptedPhoneNumber = EncryptionService.Decrypt(item.WorkPhoneNumber);
                            item.WorkPhoneNumber = !string.IsNullOrWhiteSpace(decryptedPhoneNumber) ? "W - " + decryptedPhoneNumber : "";

                        }
                        if (!string.IsNullOrWhiteSpace(item.MobileNumber))
                        {
                            var decryptedPhoneNumber = EncryptionService.Decrypt(item.MobileNumber);
                            item.MobileNumber = !string.IsNullOrWhiteSpace(decryptedPhoneNumber) ? "M - " + decryptedPhoneNumber : "";
                        }
                        if (!string.IsNullOrWhiteSpace(item.Email))
                        {
                            // The email is decrypted without a label and is stored even when the
                            // result is blank.
                            item.Email = EncryptionService.Decrypt(item.Email);
                        }
                        // Sequence ids are 1-based positions in the response, so three entries get
                        // ids 1, 2 and 3; OnShowMoreLessTapped uses them to find the tapped entry.
                        item.ListSequenceId = i + 1;
                        clone.Add(item);
                    }
                    // Dropping the snapshot makes the next search copy this new list rather than
                    // filter the previous category's entries.
                    _originalDirectoryUserListForSearch = null;
                    // Both flags follow whether the category has entries, so an empty response
                    // hides the list and the search box.
                    IsDirectoryVisible = clone.Any();
                    IsSearchVisible = clone.Any();
                    DirectoryUserList = clone;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(ControllerName, nameof(GetDirectoryList)), true);
            }
        }
        #endregion
    }
}
