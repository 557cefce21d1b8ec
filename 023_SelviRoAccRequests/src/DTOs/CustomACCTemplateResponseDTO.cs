/*
 * Describes a custom request form for an association. Paired flags control each field: a Display
 * flag shows it, an IsEditable or IsRequired flag sets how it is entered, and a Heading string
 * gives its label. The matching value properties hold the owner's data or answers. The class also
 * carries the template's identity, up to three acknowledgements with their texts and checked
 * states, and the fee split with its GL accounts. Extra template fields and type checkboxes come
 * as lists, which have no initializer and stay null until assigned.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
   public class CustomACCTemplateResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Only these two message lists start out empty; every other reference property starts as
        /// null.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();

        public int CustomACCRequestID { get; set; }
        public int AssociationID { get; set; }
        /// <summary>
        /// Nullable, so the form can exist with no request type chosen yet.
        /// </summary>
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
        /// Each phone and email has its own Display and IsEditable pair, so a value can be shown
        /// but kept read-only.
        /// </summary>
        public bool HomePhoneIsEditable { get; set; }
        public bool WorkPhoneDisplay { get; set; }
        public bool WorkPhoneIsEditable { get; set; }
        public bool CellPhoneDisplay { get; set; }
        public bool CellPhoneIsEditable { get; set; }
        public bool EmailAddressDisplay { get; set; }
        public bool EmailAddressIsEditable { get; set; }
        /// <summary>
        /// Each planned date has a Display flag, a Heading label and an IsRequired flag; the value
        /// itself is in PlannedStartDate or PlannedCompletionDate further down.
        /// </summary>
        public bool PlannedStartDateDisplay { get; set; }
        public string PlannedStartDateHeading { get; set; }
        public bool PlannedStartDateIsRequired { get; set; }
        public bool PlannedCompletionDateDisplay { get; set; }
        public string PlannedCompletionDateHeading { get; set; }
        public bool PlannedCompletionDateIsRequired { get; set; }
        /// <summary>
        /// Pairs with OtherACCType, which holds the text for a type not among the listed options.
        /// </summary>
        public bool OtherStatusDisplay { get; set; }
        public bool AttachmentDisplay { get; set; }
        public string AttachmentDisplayHeading { get; set; }
        public bool AttachmentDisplayIsRequired { get; set; }
        /// <summary>
        /// AcknowledgementText and the three numbered texts are separate strings. Each numbered one
        /// has its own Display flag and IsChecked value below.
        /// </summary>
        public string AcknowledgementText { get; set; }
        public bool Acknowledgement1Display { get; set; }
        public string Acknowledgement1Text { get; set; }
        public bool Acknowledgement2Display { get; set; }
        public string Acknowledgement2Text { get; set; }
        public bool Acknowledgement3Display { get; set; }
        public string Acknowledgement3Text { get; set; }
        public string AssociationName { get; set; }
        /// <summary>
        /// Held as ready-made text rather than as a DateTime.
        /// </summary>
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
        /// <summary>
        /// Nullable, so an answer that was left blank stays distinct from any real date.
        /// </summary>
        public DateTime? PlannedStartDate { get; set; }
        public DateTime? PlannedCompletionDate { get; set; }
        public string AcknowledgementsHeadingText { get; set; }
        public string OtherACCType { get; set; }
        public bool IsCheckedAcknowledgement1 { get; set; }
        public bool IsCheckedAcknowledgement2 { get; set; }
        public bool IsCheckedAcknowledgement3 { get; set; }
        public bool IsActive { get; set; }
        public int CustomACCRequestTemplateID { get; set; }
        public string CustomACCRequestTemplateName { get; set; }
        public bool IsACCSubmission { get; set; }

        /// <summary>
        /// Same fee split and GL accounts as MiscPaymentDTO, here tied to this template.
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
        /// Village and Phase each have a Display flag, like the fields above.
        /// </summary>
        public bool VillageDisplay { get; set; }
        public bool PhaseDisplay { get; set; }
        /// <summary>
        /// Extra fields beyond the fixed ones; each entry gives its own type, order and required
        /// flag.
        /// </summary>
        public List<CustomAccRequestFieldDTO> LstCustomAccFieldsDTO { get; set; }
        public List<CustomACCRequestStatusDTO> LstCustomACCRequestStatusDTO { get; set; }
        public string Unit { get; set; }
    }
}
