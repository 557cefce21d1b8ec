/*
 * Shows a single note (date, text and type) that AccRequestDetailsViewModel passes in as
 * navigation parameters under the keys "Date", "Note" and "NoteType".
 */
using System;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using SelviRo.Config.Services;

namespace SelviRo.AccRequests.ViewModels
{
    public class AccRequestNotePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set after the first read of parameters, so navigating to the same instance again keeps
        /// the first note's values.
        /// </summary>
        private bool _initialized;
        private string _date;
        private string _note;
        private string _noteType;

        public AccRequestNotePageViewModel(IConfigService configService) : base(configService) { }

        #region "Properties"
        public string Date
        {
            get { return _date; }
            set
            {
                if (string.Equals(_date, value, StringComparison.Ordinal))
                    return;

                _date = value;
                OnPropertyChanged(nameof(Date));
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                if (string.Equals(_note, value, StringComparison.Ordinal))
                    return;

                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }
        public string NoteType
        {
            get { return _noteType; }
            set
            {
                if (string.Equals(_noteType, value, StringComparison.Ordinal))
                    return;

                _noteType = value;
                OnPropertyChanged(nameof(NoteType));
            }
        }
        #endregion

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Parameters are copied only once; later navigations skip straight to the base
                // call.
                if (!_initialized)
                {
                    Date = parameters.GetValue<string>("Date");
                    Note = parameters.GetValue<string>("Note");
                    NoteType = parameters.GetValue<string>("NoteType");
                    _initialized = true;
                }

                // The base handler runs on every navigation, but a throw from the parameter reads
                // above skips it and goes to the catch.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("AccRequestNotePageViewModel", nameof(OnNavigatedTo)));
            }
        }
    }
}
