/*
 * Logged-in user data returned by the service, which ToModel turns into a User model. It derives
 * from ResponseDTO, so its validation and exception lists start empty, and it satisfies ILogin
 * through EmailAddress, Password and IPAddress.
 */
using SelviRo.Core.Models;
using System;

namespace SelviRo.Core.DTOs
{
    public class UserDto:ResponseDTO, ILogin
    {
        public bool IsAssociationActive { get; set; }
        public bool IsBoardMember { get; set; }
        public bool IsLoggedIn { get; set; }
        public bool IsPasswordReset { get; set; }
        public int PropertyStreetNumber { get; set; }
        public string AccountNumber { get; set; }
        public string AssociationCode { get; set; }
        public string AssociationID { get; set; }
        public string AssociationName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FranchiseId { get; set; }
        public string FranchiseName { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// EmailAddress has no storage of its own: it reads and writes WebEmailAddress, so setting
        /// either one changes both.
        /// </summary>
        public string EmailAddress { get => WebEmailAddress; set => WebEmailAddress = value; }
        public string Password { get; set; }
        public string PropertyAddress1 { get; set; }
        public string PropertyAddress2 { get; set; }
        public string PropertyCity { get; set; }
        public string PropertyID { get; set; }
        public string PropertyState { get; set; }
        public string PropertyUnit { get; set; }
        public string PropertyZip { get; set; }
        public string WebEmailAddress { get; set; }
        public string WebLoginID { get; set; }
        [Obsolete("Not used, not needed")]
        public string VELBERELName { get; set; }
        [Obsolete("Not used, not needed")]
        public string VELBERELServerName { get; set; }

        public string IPAddress { get; set; }
        /// <summary>
        /// Copies the name, association, address, account and board flags into a new User;
        /// IsAuthorized takes IsLoggedIn, and fields such as FranchiseId, Url and WebLoginID are
        /// not copied.
        /// </summary>
        public User ToModel()
        {
            // UserDto = this stores a reference to this same instance, so later edits to the DTO
            // show through the model.
            return new User
            {
                FirstName = FirstName,
                LastName = LastName,
                AssociationName = AssociationName,
                PropertyStreetNumber = PropertyStreetNumber,
                PropertyCity = PropertyCity,
                PropertyState = PropertyState,
                PropertyAddress1 = PropertyAddress1,
                PropertyAddress2 = PropertyAddress2,
                PropertyZip = PropertyZip,
                PropertyUnit = PropertyUnit,
                AccountNumber = AccountNumber,
                IsAuthorized = IsLoggedIn,
                IsBoardMember = IsBoardMember,
                AssociationID = AssociationID,
                UserDto = this
            };
        }
    }
}
