/*
 * Carries an association's ID, name and code as a small list item.
 */
namespace SelviRo.Core.DTOs
{
    public class AssociationDTO
    {
        public int AssociationID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }
}
