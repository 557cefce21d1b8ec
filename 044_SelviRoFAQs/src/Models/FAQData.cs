/*
 * Holds one FAQ entry as flat string fields: its ids, the question and answer text, and the name
 * of its category.
 */
namespace SelviRo.FAQs.Models
{
    public class FAQData
    {
        public string numFAQID { get; set; }
        public string numAssocID { get; set; }
        public string numFAQCategoryID { get; set; }
        public string txtQuestion { get; set; }
        public string txtAnswer { get; set; }
        public string txtCategoryName { get; set; }
    }
}
