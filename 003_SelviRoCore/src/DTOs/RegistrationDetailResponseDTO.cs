/*
 * Options for the registration screen: association and state lists, flags that show or hide fields
 * and links, mandatory-field rules and account-number help text.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public class RegistrationDetailResponseDTO
    {
        /// <summary>
        /// The association and state lists are null until assigned, while both message lists start
        /// empty; the class does not implement IResponseDTO even though it has the same lists.
        /// </summary>
        public List<AssociationDTO> LstAssociation { get; set; }
        public List<StateDTO> LstStates { get; set; }
        public bool ShowAssociationRegistration { get; set; }
        public bool ShowRecieveCorrespondence { get; set; }
        public bool ShowRecieveCorrespondenceByEmail { get; set; } 
        public bool ShowForgotPasswordLink { get; set; }
        public bool ShowRememberMeCheckBox { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public bool IsAccountNumberIsMandatoryDuringRegistration { get; set; }
        public bool IsStreetNumberIsMandatoryDuringRegistration { get; set; }
        public string AccountNumberHelptext { get; set; }
        public bool ShowTenantCheckBox { get; set; }
    }
}
