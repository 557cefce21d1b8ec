/*
 * Requests linking another property account to the user, giving the address as separate text parts
 * (street number included), an account number and verification details;
 * AccountServiceClient.AddAccount posts it as given.
 */
namespace SelviRo.Common.DTOs.Account
{
    using SelviRo.Core.DTOs;
    /// <summary>
    /// This class represents Additional Account Request properties.
    /// </summary>
    public class AdditionalAccountRequestDTO : IRequest
    {
        public string StreetNumber { get; set; }
        public string StreetAddress { get; set; }
        public string AdditionalAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string UnitNumber { get; set; }
        public string AccountNumber { get; set; }
        public UserVerificationDTO UserVerfication { get; set; }
    }
}
