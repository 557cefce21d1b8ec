/*
 * Holds one association's numeric ID, display name and code.
 */
namespace SelviRo.Common.Models.Registration
{
    public class AssociationModel
    {
        public int AssociationID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
