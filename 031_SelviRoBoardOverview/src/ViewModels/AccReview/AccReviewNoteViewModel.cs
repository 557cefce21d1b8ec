/*
 * Fills a read-only note view from navigation parameters, tried in a fixed order: a
 * CorrespondenceModel under "committeNotes", then an ACCNoteModel under "notedetails", then plain
 * strings when a "Note" key exists. Only the first match is used. The two typed models have their
 * dates formatted as month/day/four-digit year, and a correspondence sets no NoteType, so its type
 * line stays hidden. If no key matches, the fields keep their previous values.
 */
using System;
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Prism.Navigation;

namespace SelviRo.BoardOverview.ViewModels.AccReview
{
    /// <summary>
    /// Shows one note of an ACC review: a board note (Date, Note, NoteType), a correspondence
    /// ("committeNotes") or a committee note ("notedetails").
    /// </summary>
    public class AccReviewNoteViewModel : ViewModelBase
    {
        private string _date;
        private string _note;
        private string _noteType;

        public AccReviewNoteViewModel(IConfigService configService) : base(configService)
        {
        }

        public string Date
        {
            get => _date;
            set
            {
                _date = value;
                OnPropertyChanged();
            }
        }

        public string Note
        {
            get => _note;
            set
            {
                _note = value;
                OnPropertyChanged();
            }
        }

        public string NoteType
        {
            get => _noteType;
            set
            {
                _noteType = value;
                OnPropertyChanged();
                // IsNoteTypeDisable is computed from NoteType, so its change is raised whenever
                // NoteType is set.
                OnPropertyChanged(nameof(IsNoteTypeDisable));
            }
        }

        /// <summary>
        /// The note type line shows only when the note has one.
        /// </summary>
        public bool IsNoteTypeDisable => !string.IsNullOrWhiteSpace(NoteType);

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.TryGetValue("committeNotes", out CorrespondenceModel correspondence))
                {
                    // In a custom format string, "/" stands for the current culture's date
                    // separator, so the separator can differ between cultures.
                    Date = correspondence.NoteDate.ToString("MM/dd/yyyy");
                    Note = correspondence.TxtNote;
                }
                else if (parameters.TryGetValue("notedetails", out ACCNoteModel committeeNote))
                {
                    Date = committeeNote.CreatedDate.ToString("MM/dd/yyyy");
                    Note = committeeNote.TxtNote;
                    // The committee note's TxtName is shown as its note type.
                    NoteType = committeeNote.TxtName;
                }
                else if (parameters.ContainsKey("Note"))
                {
                    // In this branch all three values are passed already as strings, so no date
                    // formatting is applied.
                    Date = parameters.GetValue<string>("Date");
                    Note = parameters.GetValue<string>("Note");
                    NoteType = parameters.GetValue<string>("NoteType");
                }

                // The base handler runs after the fields are set; if reading a parameter throws,
                // it is skipped and the exception goes to the handler.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccReviewNoteViewModel), nameof(OnNavigatedTo)), true);
            }
        }
    }
}
