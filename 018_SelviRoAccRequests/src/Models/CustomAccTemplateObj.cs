/*
 * Holds a flat, all-string set of a custom ACC form's header and owner values.
 */
namespace SelviRo.AccRequests.Models
{
    /// <summary>
    /// Every value here is text, including Date and the planned dates; no parsing or formatting is
    /// done.
    /// </summary>
    public  class CustomAccTemplateObj
    {
        public string PageHeading { get; set; }
        public string Association { get; set; }
        public string Date { get; set; }
        public string Owner { get; set; }
        public string AccountNumber { get; set; }
        public string Zip { get; set; }
        public string Village { get; set; }
        public string Phase { get; set; }
        public string Address { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string CellPhone { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// This is text, whereas CustomACCTemplateResponse keeps the planned dates as DateTime?
        /// values.
        /// </summary>
        public string PlannedStartDate { get; set; }
        public string PlannedCompletionDate { get; set; }
        public string ACCType { get; set; }
        public string OtherAccType { get; set; }

    }
}
