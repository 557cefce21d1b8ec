/*
 * Describes what the request-details view model exposes: the request's attachments and notes,
 * display strings for status, colour, dates and description, an editability flag, and commands for
 * notes and attachments.
 */
using System.Collections.ObjectModel;
using SelviRo.AccRequests.Models;
using SelviRo.Core.ViewModels;
using Xamarin.Forms;

namespace SelviRo.AccRequests.ViewModels
{
    public interface IAccRequestDetailsViewModel
    {
        /// <summary>
        /// ObservableCollection raises change notifications when items are added or removed, so
        /// bound lists update without replacing the property.
        /// </summary>
        ObservableCollection<AccRequestAttachment> Attachments { get; set; }

        ObservableCollection<AccRequestResponseNote> Notes { get; set; }
        string StatusColor { get; set; }
        bool IsEditable { get; set; }
        string DateToShow { get; set; }
        string Status { get; set; }
        string Description { get; set; }

        string RequestDateText { get; set; }

        Command OnACCRequestsNoteItemSelected { get; }
        Command NavigateToAccRequestAttachmentCommand { get; }
        Command NavigateToAddNoteCommand { get; }
        Command AccRequestAddAttachment { get; }
    }
}
