/*
 * Lists one association with its ID, name, code and a count held as text.
 */
namespace SelviRo.Core.DTOs
{
    public class AssociationList
    {
        public int AssocID { get; set; }

        public string Name { get; set; }

        public string Count { get; set; }

        public string AssocCode { get; set; }

    }
}
