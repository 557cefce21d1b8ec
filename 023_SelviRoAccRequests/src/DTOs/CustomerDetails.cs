/*
 * Customer-level settings: ID, URL, module names and a management code.
 */
namespace SelviRo.AccRequests.DTOs
{
    public class CustomerDetails
    {
        public string CustomerID { get; set; }
        public string CustURL { get; set; }
        public string ClosingModule { get; set; }
        public string MgmtModule { get; set; }
        public string txtmgmtcode { get; set; }
    }
}
