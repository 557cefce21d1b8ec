/*
 * Holds the list of properties a user can switch between;
 * AccountServiceClient.GetAdditionalProperties returns it from the service.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;
namespace SelviRo.Common.DTOs.Account
{

    public class SwitchAccountDetailesResponseDTO : IResponseDTO
    {

        public List<SwitchLstAddionalProperty> LstAddionalProperty { get; set; }
        /// <summary>
        /// Unlike the other responses, these message lists have no initializer, so they stay null
        /// unless the service reply or a caller sets them.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }

    public class SwitchLstAddionalProperty
    {
        public string WebLoginID { get; set; }
        public string PropertyID { get; set; }
        public string AccountNumber { get; set; }
        public int StreetNumber { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// Typed as object rather than string, so callers must check or convert the value before
        /// using it as text.
        /// </summary>
        public object Unit { get; set; }
        public bool IsDefaultProperty { get; set; }
        public object VELBERELName { get; set; }
        public object VELBERELServerName { get; set; }
        public object FranchiseName { get; set; }
    }

}
