/*
 * Plain vendor contact record with name, email, phone, fax and cell strings, and an integer
 * ContactID.
 */
namespace SelviRo.WorkOrder.DTOs
{
    public class VendorDTO
    {
        public string VendorName { get; set; }
        public string ContactEMail { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactFax { get; set; }
        public string ContactCell { get; set; }
        public int ContactID { get; set; }
    }
}
