/*
 * Describes the state an ACC review detail screen binds to. This includes the property address and
 * description, two kinds of notes, attachments and correspondence, flags that show or hide parts
 * of the screen, and commands for notes and attachments.
 */
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Models.BoardAccReview;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccReview;

public interface IAccReviewDetailsViewModel
{
    string PropertyFullAddress { get; set; }
    string ACCDescription { get; set; }
    /// <summary>
    /// Notes and CommitteeNotes hold different model types, so the two lists are filled and shown
    /// separately.
    /// </summary>
    ObservableCollection<BoardACCNoteModel> Notes { get; set; }
    ObservableCollection<ACCNoteModel> CommitteeNotes { get; set; }
    ObservableCollection<BoardACCAttachmentModel> Attachments { get; set; }
    ObservableCollection<CorrespondenceModel> Correspondences { get; set; }
    /// <summary>
    /// These settable flags decide whether the correspondence section and the committee and note
    /// buttons appear.
    /// </summary>
    bool IsShowCorrespondence { get; set; }
    bool IsCommitteeButtonVisible { get; set; }
    bool IsNoteButtonVisible { get; set; }

    #region Commands
    Command NavigateToAttachmentCommand { get; }
    Command NavigateToOpenTabAccReviewDetailsNoteCommand { get; }
    Command NoteSelected { get; }
    Command AddNoteTabAccReviewDetailsNoteCommand { get; }    
    Command NavigateToAddNoteCommand { get; }
    Command NavigateToAddCommitteeNoteCommand { get; }
    #endregion
}
