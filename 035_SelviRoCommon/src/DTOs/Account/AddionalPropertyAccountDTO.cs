/*
 * Describes one property linked to a web login: its identifiers, street address parts, whether it
 * is the default property, and the VELBERELName, server and franchise naming fields; it is the
 * item type of the additional-property response lists.
 */
namespace SelviRo.Common.DTOs.Account
{
    public class AddionalPropertyAccountDTO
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
        public string Unit { get; set; }
        public bool IsDefaultProperty { get; set; }
        public string VELBERELName { get; set; }
        public string VELBERELServerName { get; set; }
        public string FranchiseName { get; set; }
    }
}
