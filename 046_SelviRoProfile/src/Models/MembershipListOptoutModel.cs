using System;

namespace SelviRo.Profile.Models
{
    /// <summary>
    /// The user's membership list choice as read; a date of DateTime.MinValue means none was made.
    /// </summary>
    public class MembershipListOptoutModel
    {
        public bool numMembershipListOptOut { get; set; }
        public bool numMembershipListOptIn { get; set; }
        public string txtMembershipListOptOutEmailAddress { get; set; }
        public string txtMembershipListOptOutAddress1 { get; set; }
        public string txtMembershipListOptOutAddress2 { get; set; }
        public string txtMembershipListOptOutSignature { get; set; }
        public DateTime dteMembershipListOptOutDate { get; set; }
    }

    /// <summary>
    /// The membership list choice to save; the date travels as MM/dd/yyyy text.
    /// </summary>
    public class MembershipListOptoutDetailsRequestModel
    {
        public bool numMembershipListOptOut { get; set; }
        public string txtMembershipListOptOutEmailAddress { get; set; }
        public string txtMembershipListOptOutAddress1 { get; set; }
        public string txtMembershipListOptOutAddress2 { get; set; }
        public string txtMembershipListOptOutSignature { get; set; }
        public string dteMembershipListOptOutDate { get; set; }
    }

    public class MembershipOptOutDetailsResponseModel
    {
        public bool Saved { get; set; }
    }
}
