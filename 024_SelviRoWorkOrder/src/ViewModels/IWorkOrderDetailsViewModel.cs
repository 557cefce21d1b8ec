/*
 * View model contract for the work-order detail screen. It exposes the loaded details and list
 * row, observable notes and attachments, visibility flags for optional fields and the add-note
 * button, a show-more toggle with its button text, and commands for info, notes and attachments.
 * It also takes on the core note-adding contract.
 */
using System.Collections.ObjectModel;
using SelviRo.Core.Models;
using SelviRo.WorkOrder.Models;
using Xamarin.Forms;
using WorkOrderModel = SelviRo.WorkOrder.Models.WorkOrder;

namespace SelviRo.WorkOrder.ViewModels
{
    public interface IWorkOrderDetailsViewModel : IAddNote
    {
        string ShowButtonText { get; set; }
        bool ShouldShowMore { get; set; }
        bool ShouldShowVendor { get; set; }
        bool ShouldShowHomePhone { get; set; }
        bool ShouldShowEmail { get; set; }
        bool ShouldShowCategory { get; set; }
        bool ShouldShowItem { get; set; }
        bool ShouldShowDueDate { get; set; }
        bool ShouldShowFollowUpDate { get; set; }
        bool ShouldShowAddNoteButton { get; set; }
        /// <summary>
        /// ObservableCollection raises change events on add and remove, so bound lists update
        /// without the property itself being replaced.
        /// </summary>
        ObservableCollection<WorkOrderAttachment> Attachments { get; set; }
        ObservableCollection<WorkOrderNote> Notes { get; set; }
        WorkOrderDetails WorkOrderDetails { get; set; }
        WorkOrderModel WorkOrder { get; set; }

        Command OnInfoTapped { get; }
        Command NavigateToAddNoteCommand { get; }
        Command NavigateToNoteCommand { get; }
        Command NavigateToAddAttachmentCommand { get; }
        Command NavigateToAttachmentCommand { get; }
        Command ShowMoreOrLessCommand { get; }
        ImageSource InfoImageSource { get; }
    }
}
