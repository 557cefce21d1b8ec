/*
 * Identifies the login and property to switch to, with server naming fields.
 */
namespace SelviRo.Common.DTOs.Account
{
    public class SwitchAccountDTO
    {
        public string WebLoginID { get; set; }
        public string PropertyID { get; set; }
        public string VELBERELName { get; set; }
        public string VELBERELServerName { get; set; }
    }
}
