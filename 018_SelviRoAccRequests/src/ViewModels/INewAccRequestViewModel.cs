/*
 * Declares the form state for creating a new ACC request: the template and its custom fields,
 * validatable owner and contact fields, a status type choice from its options, a description and
 * planned dates, three acknowledgement checkboxes, paid and custom flags, pending attachments, a
 * read-only convenience fee, and commands to submit, cancel, and add or remove attachments.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelviRo.AccRequests.Models;
using SelviRo.Core.Models;
using System;
using Xamarin.Forms;

namespace SelviRo.AccRequests.ViewModels
{
    public interface INewAccRequestViewModel
    {
        CustomACCTemplateResponse Template { get; }
        ObservableCollection<CustomAccRequestField> CustomFields { get; }
        ValidatableObject<string> AssociationName { get; set; }
        ValidatableObject<string> TodayDate { get; set; }
        ValidatableObject<string> OwnerName { get; set; }
        ValidatableObject<string> AccountNumber { get; set; }
        ValidatableObject<string> Zip { get; set; }
        ValidatableObject<string> Address { get; set; }
        ValidatableObject<string> HomePhone { get; set; }
        ValidatableObject<string> WorkPhone { get; set; }
        ValidatableObject<string> CellPhone { get; set; }
        ValidatableObject<string> EmailAddress { get; set; }
        ValidatableObject<string> AccTypeDescription { get; set; }
        ValidatableObject<string> PdfAddress { get; set; }
        /// <summary>
        /// Typed decimal rather than double, so the fee holds exact base-ten amounts.
        /// </summary>
        decimal ConvenienceFee { get; }

        IEnumerable<ACCStatusTypeModel> StatusTypes { get; }

        ObservableCollection<AttachmentModel> Attachments { get; set; }

        ACCStatusTypeModel SelectedStatusType { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Nullable, so either planned date can be left unset.
        /// </summary>
        DateTime? PlannedStartDate { get; set; }
        DateTime? PlannedCompletionDate { get; set; }
        bool Acknowledge1isChecked { get; set; }
        bool Acknowledge2isChecked { get; set; }
        bool IsPaidACCChecked { get; set; }
       
        bool Acknowledge3isChecked { get; set; }
        bool IsCustomAcc { get; set; }
        bool IsPaidACC { get; set; }
        /// <summary>
        /// Read-only here, unlike IsCustomAcc, so only the implementation can change it.
        /// </summary>
        bool ShowCustomTemplate { get;  }
        Command OnSubmitTapped { get; }
        Command OnCancelTapped { get; }
        Command OnAddAttachmentTapped { get; }
        Command OnRemoveAttachmentTapped { get; }
    }
}
