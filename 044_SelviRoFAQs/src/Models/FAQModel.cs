/*
 * One question and answer pair with its own id and the id of its category, all held as strings.
 */
namespace SelviRo.FAQs.Models
{
    public class FAQModel
    {
        public string Id { get; set; }
        public string CategoryId { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
