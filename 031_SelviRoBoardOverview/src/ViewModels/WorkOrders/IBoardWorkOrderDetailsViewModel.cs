/*
 * Describes the state a work order detail screen binds to: the order, its vendor, notes and
 * attachments. It adds display text, expand and collapse toggles with their icons, and commands to
 * view or add notes and attachments.
 */
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.WorkOrders;

public interface IBoardWorkOrderDetailsViewModel
{
    Vendor VendorDetail { get; set; }
    /// <summary>
    /// These three texts are read-only and are meant to be derived from the other state rather than
    /// set.
    /// </summary>
    string VendorName { get; }
    string CreatedDateText { get; }
    string CreatedByText { get; }
    Command ShowDetails { get; }
    ObservableCollection<BoardWorkOrderImageResponse> Attachments { get; set; }
    ObservableCollection<BoardWorkOrderNote> Notes { get; set; }
    bool IsUpdateAllowed { get; set; }
    BoardWorkOrder BoardWorkOrder { get; set; }
    /// <summary>
    /// Each section has a flag and a matching icon, so a toggle command can change both to show or
    /// hide it.
    /// </summary>
    bool ShouldShowMoreDetails { get; set; }
    bool ShouldShowMoreVendorInfo { get; set; }
    ImageSource ShowDetailsButtonImageSource { get; set; }
    ImageSource ShowVendorButtonImageSource { get; set; }
    bool HasVendorInfo { get; set; }
    bool ShowCreatedBy { get; set; }

    #region Commands
    Command ShowMoreOrLessDetailsCommand { get; }
    Command ShowMoreOrLessVendorCommand { get; }
    Command NavigateToViewNoteCommand { get; }
    Command NavigateToAddNoteCommand { get; }
    Command NavigateToAttachmentCommand { get; }
    Command NavigateToAddAttachmentCommand { get; }
    #endregion Commands
}
