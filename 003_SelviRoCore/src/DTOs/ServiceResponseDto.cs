/*
 * Flat service result combining a status code and message, save and login flags, user identity and
 * property address fields; it derives from DtoBase.
 */
namespace SelviRo.Core.DTOs
{
    public class ServiceResponseDto : DtoBase
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public bool IsSaved { get; set; }
        public string WebLoginID { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public bool IsLoggedIn { get; set; }
        public bool IsAssociationActive { get; set; }
        public string AccountNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AssociationCode { get; set; }
        /// <summary>
        /// Association and property IDs are strings here, while PropertyStreetNumber is an int.
        /// </summary>
        public string AssociationID { get; set; }
        public string AssociationName { get; set; }
        public string PropertyCity { get; set; }
        public string PropertyState { get; set; }
        public string PropertyAddress1 { get; set; }
        public string PropertyAddress2 { get; set; }
        public string PropertyZip { get; set; }
        public string PropertyUnit { get; set; }
        /// <summary>
        /// IsAuthorized is a separate flag from IsLoggedIn; UserDto has only IsLoggedIn, and its
        /// ToModel copies that into User.IsAuthorized.
        /// </summary>
        public bool IsAuthorized { get; set; }
        public int PropertyStreetNumber { get; set; }
        public bool IsBoardMember { get; set; }
        public string PropertyID { get; set; }
        public string VELBERELName { get; set; }
        public string VELBERELServerName { get; set; }
        public string FranchiseName { get; set; }
        /// <summary>
        /// IsDataSaved sits beside IsSaved, and the two are set independently.
        /// </summary>
        public bool IsDataSaved { get; set; }
        public bool IsTenantAllowed { get; set; }
    }
}
