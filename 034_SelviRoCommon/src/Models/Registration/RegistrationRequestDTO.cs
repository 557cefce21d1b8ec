/*
 * Holds one registration as flat, settable properties: the account and tenant number, name,
 * address, three phones, email and association, four display switches, and the membership opt-in
 * and opt-out fields.
 */
using System;

namespace SelviRo.Common.Models.Registration
{
    /// <summary>
    /// The registration as the server reads it; phones and email go encrypted, and the opt-out
    /// fields are left out (null) when membership is off.
    /// </summary>
    public class RegistrationRequestDTO
    {
        public int NumTenant { get; set; }
        public string AccountNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string StreetNumber { get; set; }
        public string StreetAddress { get; set; }
        public string AdditionalAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string UnitNumber { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string MobilePhone { get; set; }
        public string EmailAddress { get; set; }
        public int AssociationID { get; set; }
        /// <summary>
        /// The four display switches are plain bools, so any switch left unset is false.
        /// </summary>
        public bool DisplayName { get; set; }
        public bool DisplayAddress { get; set; }
        public bool DisplayEmailAddress { get; set; }
        public bool DisplayPhoneNumbers { get; set; }
        public string txtMembershipListOptOutAddress1 { get; set; }
        public string txtMembershipListOptOutAddress2 { get; set; }
        public string txtMembershipListOptOutEmailAddress { get; set; }
        public string txtMembershipListOptOutSignature { get; set; }
        /// <summary>
        /// This flag and the two correspondence flags are nullable, so null stays distinct from
        /// false; numMembershipOptIn is a plain bool and can only be true or false.
        /// </summary>
        public bool? numMembershipListOptOut { get; set; }
        public bool numMembershipOptIn { get; set; }
        public bool? ReceiveCorrespondenceByEmail { get; set; }
        public bool? ReceiveCorrespondenceByMail { get; set; }
        /// <summary>
        /// Nullable as well, so the opt-out date can stay unset.
        /// </summary>
        public DateTime? dteMembershipListOptOutDate { get; set; }
    }
}
