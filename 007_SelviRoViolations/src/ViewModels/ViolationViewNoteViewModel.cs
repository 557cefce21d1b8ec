/*
 * Holds one violation note for a view. On the first navigation it reads a ViolationsNoteResponse
 * passed under the key "ViolationNote" and exposes it through ViolationNote. The string properties
 * only store their values and raise change notification when the text differs by ordinal
 * comparison; nothing in this class fills them.
 */
using System;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Violations.Models;
using Prism.Common;
using Prism.Navigation;
using SelviRo.Core.ViewModels;

namespace SelviRo.Violations.ViewModels
{
    public class ViolationViewNoteViewModel : ViewModelBase
    {
        private bool _initialized;
        private string _violationID;
        private string _dateToShow;
        private string _note;
        private string _noteType;
        /// <summary>
        /// The field starts as an empty response object, so bindings have an instance to read
        /// before navigation supplies the real note.
        /// </summary>
        private Models.ViolationsNoteResponse _violationNote= new Models.ViolationsNoteResponse();

        public ViolationViewNoteViewModel(IConfigService configService) : base(configService)
        {
        }
        public string ViolationID
        {
            get => _violationID;
            set
            {
                // Ordinal comparison treats a change in letter case as a change. Two nulls count
                // as equal, so no notification is raised.
                if (string.Equals(_violationID, value, StringComparison.Ordinal)) return;
                _violationID = value;
                OnPropertyChanged();
            }
        }

        public string DateToShow
        {
            get => _dateToShow;
            set
            {
                if (string.Equals(_dateToShow, value, StringComparison.Ordinal)) return;
                _dateToShow = value;
                OnPropertyChanged();
            }
        }

        public string Note
        {
            get => _note;
            set
            {
                if (string.Equals(_note, value, StringComparison.Ordinal)) return;
                _note = value;
                OnPropertyChanged();
            }
        }

        public string NoteType
        {
            get => _noteType;
            set
            {
                if (string.Equals(_noteType, value, StringComparison.Ordinal)) return;
                _noteType = value;
                OnPropertyChanged();
            }
        }

        public Models.ViolationsNoteResponse ViolationNote
        {
            get => _violationNote;
            set
            {
                // Assigning the same instance again raises no notification.
                if (Equals(_violationNote, value)) return;
                _violationNote = value;
                OnPropertyChanged();
            }
        }

        #region Public Methods
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The parameter is read only once per view model instance. _initialized is set
                // only after GetValue returns, so if reading the parameter throws, the next
                // navigation tries again.
                if (!_initialized)
                {
                    ViolationNote = parameters.GetValue<Models.ViolationsNoteResponse>("ViolationNote");
                    _initialized = true;
                }
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                // The error source label is built by the base helper from the class name and the
                // method name.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("ViolationViewNoteViewModel", "OnNavigatedTo"));
            }
        }
        #endregion
       }
}
