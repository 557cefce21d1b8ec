/*
 * Holds a custom ACC request form template together with the owner's entered values. For each
 * standard field there is a Display flag, and some fields also have IsEditable, IsRequired or
 * Heading values, which decide whether the field is shown, can be edited, or must be filled. The
 * same object also carries the prefilled owner data, the planned dates, the three
 * acknowledgements, fee amounts, GL accounts, custom fields and status options. The planned dates
 * are also given as MM/dd/yyyy text.
 */
using SelviRo.Core.DTOs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelviRo.AccRequests.Models
{
    public class CustomACCTemplateResponse
    {

        public int CustomACCRequestID { get; set; }
        public int AssociationID { get; set; }
        public int? ACCTypeID { get; set; }
        public string PageHeading { get; set; }
        public bool AssocNameDisplay { get; set; }
        public bool TodayDateDisplay { get; set; }
        public bool OwnerNameDisplay { get; set; }
        public bool AccountNoDisplay { get; set; }
        public bool AddressDisplay { get; set; }
        public bool ZipDisplay { get; set; }
        public bool HomePhoneDisplay { get; set; }
        /// <summary>
        /// Each IsEditable flag applies only to the phone or email field whose Display flag comes
        /// just before it.
        /// </summary>
        public bool HomePhoneIsEditable { get; set; }
        public bool WorkPhoneDisplay { get; set; }
        public bool WorkPhoneIsEditable { get; set; }
        public bool CellPhoneDisplay { get; set; }
        public bool CellPhoneIsEditable { get; set; }
        public bool EmailAddressDisplay { get; set; }
        public bool EmailAddressIsEditable { get; set; }
        public bool PlannedStartDateDisplay { get; set; }
        public string PlannedStartDateHeading { get; set; }
        /// <summary>
        /// The IsRequired flags for the planned dates and the attachment go alongside their Display
        /// flags and headings.
        /// </summary>
        public bool PlannedStartDateIsRequired { get; set; }
        public bool PlannedCompletionDateDisplay { get; set; }
        public string PlannedCompletionDateHeading { get; set; }
        public bool PlannedCompletionDateIsRequired { get; set; }
        public bool OtherStatusDisplay { get; set; }
        public bool AttachmentDisplay { get; set; }
        public string AttachmentDisplayHeading { get; set; }
        public bool AttachmentDisplayIsRequired { get; set; }
        public string AcknowledgementText { get; set; }
        /// <summary>
        /// Each of the three acknowledgements has a Display flag, a text and a checked state held
        /// in IsCheckedAcknowledgementN.
        /// </summary>
        public bool Acknowledgement1Display { get; set; }
        public string Acknowledgement1Text { get; set; }
        public bool Acknowledgement2Display { get; set; }
        public string Acknowledgement2Text { get; set; }
        public bool Acknowledgement3Display { get; set; }
        public string Acknowledgement3Text { get; set; }
        public string AssociationName { get; set; }
        public string TodayDate { get; set; }
        public string OwnerName { get; set; }
        public string AccountNumber { get; set; }
        public string Address { get; set; }
        public string Zip { get; set; }
        public string CustomACCTemplateName { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string CellPhone { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? PlannedStartDate { get; set; }
        public DateTime? PlannedCompletionDate { get; set; }
        public string AcknowledgementsHeadingText { get; set; }
        public string OtherACCType { get; set; }
        public bool IsCheckedAcknowledgement1 { get; set; }
        public bool IsCheckedAcknowledgement2 { get; set; }
        public bool IsCheckedAcknowledgement3 { get; set; }
        /// <summary>
        /// The owner's answer to each acknowledgement; form validation reports a missing one under
        /// these names.
        /// </summary>
        public bool Acknowledgement1 { get => IsCheckedAcknowledgement1; set => IsCheckedAcknowledgement1 = value; }
        /// <summary>
        /// Like Acknowledgement1, this reads and writes the IsChecked property, so there is a
        /// single stored value.
        /// </summary>
        public bool Acknowledgement2 { get => IsCheckedAcknowledgement2; set => IsCheckedAcknowledgement2 = value; }
        public bool Acknowledgement3 { get => IsCheckedAcknowledgement3; set => IsCheckedAcknowledgement3 = value; }
        public bool IsActive { get; set; }
        public int CustomACCRequestTemplateID { get; set; }
        public string CustomACCRequestTemplateName { get; set; }
        public bool IsACCSubmission { get; set; }
        /// <summary>
        /// The fee amounts and GL account names are stored exactly as received; nothing in this
        /// type adds them up or checks them.
        /// </summary>
        public decimal FeeAmount { get; set; }
        public decimal VELBERELFee { get; set; }
        public decimal ManagementFee { get; set; }

        public decimal AssocFee { get; set; }
        public string ManagementGLAccount { get; set; }
        public string AssocGLAccount { get; set; }
        public string Village { get; set; }
        public string Phase { get; set; }
        /// <summary>
        /// The Village and Phase values have Display flags just like the standard fields.
        /// </summary>
        public bool VillageDisplay { get; set; }

        public bool PhaseDisplay { get; set; }

        /// <summary>
        /// Read from the JSON key "LstCustomAccFields"; each entry is one extra field that the
        /// template defines.
        /// </summary>
        [JsonProperty("LstCustomAccFields")]
        public List<CustomAccRequestField> CustomFields { get; set; }

        /// <summary>
        /// Read from the JSON key "LstCustomACCRequestStatus"; each entry's IsChecked marks which
        /// ACC type is selected.
        /// </summary>
        [JsonProperty("LstCustomACCRequestStatus")]
        public List<CustomACCRequestStatus> CustomStatus { get; set; }

        public string Unit { get; set; }

        public string StartDate
        {
            get
            {
                // A null PlannedStartDate gives an empty string; otherwise the date is formatted
                // as MM/dd/yyyy.
                return PlannedStartDate.HasValue ? PlannedStartDate.Value.ToString("MM/dd/yyyy") : string.Empty;
            }
        }

        public string CompletionDate
        {
            get
            {
                // Formatted the same way as StartDate, but from PlannedCompletionDate.
                return PlannedCompletionDate.HasValue ? PlannedCompletionDate.Value.ToString("MM/dd/yyyy") : string.Empty;
            }
        }
    }
}
