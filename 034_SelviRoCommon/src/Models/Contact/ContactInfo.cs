/*
 * Holds contact details and derives one display line for city, state and zip.
 */
namespace SelviRo.Common.Models.Contact
{
    /// <summary>
    /// Contact details of the association or its management company.
    /// </summary>
    public class ContactInfo
    {
        public string CompanyName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string EmailAddress { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyState { get; set; }
        public string CompanyZip { get; set; }

        /// <summary>
        /// Trimming spaces and commas drops separators left by empty parts: "City", "ST", "12345"
        /// gives "City, ST 12345"; an empty zip gives "City, ST"; an empty city gives "ST 12345";
        /// all parts empty or null give "".
        /// </summary>
        public string CityStateZip => $"{CompanyCity}, {CompanyState} {CompanyZip}".Trim(' ', ',');
    }
}
