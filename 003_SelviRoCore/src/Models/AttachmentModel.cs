/*
 * Concrete attachment that satisfies AttachmentBase's abstract Id with a plain auto-property.
 */
namespace SelviRo.Core.Models
{
    public class AttachmentModel : AttachmentBase
    {
        public override string Id { get; set; }
    }
}
