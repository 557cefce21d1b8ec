/*
 * Holds configuration switches and text settings returned for a user's association, plus help
 * texts and validation and exception messages. Most members are plain flags or strings with no
 * logic. Two members are nullable, so a missing number or date stays null rather than becoming
 * zero or a minimum date. Unlike the profile response DTOs, this class implements no response
 * interface.
 */
using System;
using System.Collections.Generic;
using SelviRo.Calendar.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.Profile.DTOs
{
    public class ConfigurationDetailResponseDTO
    {
        public string ShowAccountInformationDaysInFuture { get; set; }

        public string WebSiteACCNoteType { get; set; }

        public string WebSiteViolationNoteType { get; set; }

        public string NewWorkOrderStatus { get; set; }

        public string DefaultDirectoryOptions { get; set; }

        public string DefaultAssocWebsite { get; set; }

        public string DefaultDocumentSortOrder { get; set; }

        public bool WebDefaultDirName { get; set; }

        public bool WebDefaultDirAddress { get; set; }

        public bool WebDefaultDirEmail { get; set; }

        public bool WebDefaultDirPhone { get; set; }

        public bool ShowReceiveCorrespondenceInProfile { get; set; }

        public bool DefaultReceiveCorrespondence { get; set; }

        public bool VelberelDataEmailAddress { get; set; }

        public bool VelberelDataeStatementBillingType { get; set; }

        public bool VelberelDataHomePhoneNumber { get; set; }

        public bool VelberelDataWorkPhoneNumber { get; set; }

        public bool VelberelDataMobilePhoneNumber { get; set; }

        public bool ShowApproversBoardInvoiceApprovalScreen { get; set; }

        /// <summary>
        /// Nullable, so null means no value was supplied, which is distinct from zero.
        /// </summary>
        public int? ShowRecentPaymentsBoardInvoiceApproval { get; set; }

        /// <summary>
        /// Not initialised, so it is null until set, unlike ValidationMessages below, which starts
        /// as an empty list.
        /// </summary>
        public List<ExceptionMessage> ExceptionMessages { get; set; }

        public bool AllowHomeOnwerToEditName { get; set; }

        /// <summary>
        /// Null when no date was supplied.
        /// </summary>
        public DateTime? LeastRecurringPaymentDate { get; set; }

        public bool DisAllowPayleasePaymentForRecurringPayment { get; set; }

        public bool DisAllowPayleasePaymentForOneTimePayment { get; set; }

        public string BlockedHOOption { get; set; }

        /// <summary>
        /// Each entry is a HelpTextDTO carrying a module name, a title, the text and a ShowHelp
        /// switch.
        /// </summary>
        public List<HelpTextDTO> LstHelpText { get; set; }

        public bool PermissionGrantedBroadcastText { get; set; }

        public bool AssociationInformationForFooter { get; set; }

        public bool IsACCRequestFee { get; set; }

        public bool IsCustomACCRequest { get; set; }

        public bool IsAccButtonDisable { get; set; }

        public bool IsFooterInfoHide { get; set; }

        public bool IsManagedByHide { get; set; }

        public bool ShowContactUsInformationForMobile { get; set; }

        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
    }
}
