/*
 * Holds what the profile view reads for one user: name, contact details and their display flags,
 * address, notification and correspondence choices, lookup lists, group and property assignments,
 * and tenant access state. It derives from Prism's BindableBase, but every property is a plain
 * auto-property, so setting one raises no PropertyChanged event on its own. Unlike the other
 * response DTOs, none of its lists are initialised, and that includes ValidationMessages and
 * ExceptionMessages, so they stay null until something assigns them.
 */
using SelviRo.Calendar.DTOs;
using SelviRo.Core.DTOs;
using Prism.Mvvm;
using System.Collections.Generic;

namespace SelviRo.Profile.DTOs
{
    public class UserMyProfileResponseDTO : BindableBase, IResponseDTO
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public int StreetNumber { get; set; }

        public string HomePhone { get; set; }

        public string WorkPhone { get; set; }

        public string MobilePhone { get; set; }

        public string EmailAddress { get; set; }

        public bool DisplayName { get; set; }

        public bool DisplayAddress { get; set; }

        public bool DisplayEmailAddress { get; set; }

        public bool DisplayPhoneNumbers { get; set; }

        public bool ReceiveDiscussion { get; set; }

        public bool ReceiveNotice { get; set; }

        public bool RecieveInvoiceNotification { get; set; }

        public bool ShowTenantSection { get; set; }

        public int NumBoardTaskSummary { get; set; }

        /// <summary>
        /// These lookup lists arrive with the profile and are null rather than empty when nothing
        /// fills them.
        /// </summary>
        public List<StateDTO> ListStateDTO { get; set; }
        public List<CalendarCategoryDTO> ListCalendarCategoryDTO { get; set; }

        public bool HomePhoneChecked { get; set; }

        public bool WorkPhoneChecked { get; set; }

        public bool MobilePhoneChecked { get; set; }

        /// <summary>
        /// Unlike the bool flags around them, AssociationAccessGranted and IsBroadcastDone are
        /// ints, as are IsHomeOwner and the tenant access levels further down, so check which
        /// values the service sends before treating them as true or false.
        /// </summary>
        public int AssociationAccessGranted { get; set; }
        public int IsBroadcastDone { get; set; }
        public string StreetAddress { get; set; }

        public string AdditionalAddress { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string StateFullName { get; set; }

        public string Zip { get; set; }

        public string UnitNumber { get; set; }
        public bool ReceiveStatements { get; set; }
        public bool ReceiveCorrespondence { get; set; }
        public bool ReceiveCorrespondenceByMail { get; set; }

        public bool ReceiveCorrespondenceByEmail { get; set; }

        public int WebProfileCorrespondenceParameter { get; set; }

        public int WebDefaultCorrespondenceParameter { get; set; }

        public int WebProfileBillingInformationParameter { get; set; }

        public List<InterestGroupDTO> ListInterestGroupDTO { get; set; }
        public List<InterestGroupDTO> ListInterestUsersGroupDTO { get; set; }
        public List<PropertiesAssignedDTO> ListPropertiesAssignedDTO { get; set; }
        public List<UserCategoryDTO> ListUserCategoryDTO { get; set; }
        public bool IsARCMember { get; set; }
        public bool IsBoardMember { get; set; }
        public int BillingTypeID { get; set; }
        public int ShowBoardTaskSummary { get; set; }
        public bool IsNameEditable { get; set; }

        public int IsHomeOwner { get; set; }

        /// <summary>
        /// The property-level value is phrased as allowed and the company-level one as disallowed,
        /// so read each by its own sense rather than assuming the two share a polarity.
        /// </summary>
        public int IsTenantAccessAllowedPropertyLevel { get; set; }

        public int TenantAccessDisallowedCompanyLevel { get; set; }
        public bool IsTenantLogin { get; set; }
        public bool IsTenantLoginActive { get; set; }
        public bool IsTenantLoginPrevious { get; set; }
        public int PreTenantAccessDisallowedCompanyLevel { get; set; }
        /// <summary>
        /// Left null by default here, unlike in the other response DTOs, so check for null before
        /// adding messages.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; }

        public List<ExceptionMessage> ExceptionMessages { get; set; }

    }
}
