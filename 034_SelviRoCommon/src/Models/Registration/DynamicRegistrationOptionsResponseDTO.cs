/*
 * Holds the flags and data that shape the registration screen: which fields are mandatory, which
 * links, checkboxes and correspondence options appear, the account-number help text, and the
 * association list. Every boolean is false when unset. LstAssociation has no initializer, so it
 * stays null unless assigned, unlike ExceptionMessages.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Models.Registration
{
    public class DynamicRegistrationOptionsResponseDTO
    {
        public bool WebProfileCorrespondenceParameter { get; set; }
        public bool WebDefaultCorrespondenceParameter { get; set; }
        public bool WebShowAssociationList { get; set; }
        public bool ShowForgotPasswordLink { get; set; }
        public bool ShowRememberMeCheckBox { get; set; }
        public bool IsAccountNumberIsMandatoryDuringRegistration { get; set; }
        public bool IsStreetNumberIsMandatoryDuringRegistration { get; set; }
        public string AccountNumberHelptext { get; set; }
        public bool ShowRecieveCorrespondenceByEmail { get; set; }
        public List<AssociationDTO> LstAssociation { get; set; }
        public bool ShowTenantCheckBox { get; set; }
        public bool EnableMemberShipDuringRegistration { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
