/*
 * Vendor contact details, each paired with a flag that tells the view whether to show that field.
 */
namespace SelviRo.BoardOverview.Models.BoardWorkOrdersReview
{
    public class Vendor
    {
        public string VendorName { get; set; }
        public bool DisplayVendorName
        {
            get
            {
                // Null or empty means hidden; whitespace such as " " counts as present and is
                // shown.
                if (!string.IsNullOrEmpty(this.VendorName))
                {
                    return true;
                }
                return false;
            }
        }
        public string ContactEMail { get; set; }
        /// <summary>
        /// Same null-or-empty rule as DisplayVendorName, written as a single expression.
        /// </summary>
        public bool DisplayContactEMail { get => !string.IsNullOrEmpty(this.ContactEMail); }
        public string ContactName { get; set; }
        public bool DisplayContactName
        {
            get
            {
                // Null or empty hides the contact name; any other string, including whitespace,
                // shows it.
                if (!string.IsNullOrEmpty(this.ContactName))
                {
                    return true;
                }
                return false;
            }
        }
        public string ContactPhone { get; set; }
        public bool DisplayContactPhone { get => !string.IsNullOrEmpty(this.ContactPhone); }
        public string ContactFax { get; set; }
        public bool DisplayContactFax { get => !string.IsNullOrEmpty(this.ContactFax); }
        public string ContactCell { get; set; }
        public bool DisplayContactCell { get => !string.IsNullOrEmpty(this.ContactCell); }
        /// <summary>
        /// Has no display flag, unlike the text fields above.
        /// </summary>
        public int ContactID { get; set; }
    }
}
