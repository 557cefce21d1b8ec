/*
 * One document entry for the mobile app list, with title, file name, external links, published
 * content, order and committee.
 */
namespace SelviRo.Core.DTOs
{
    public class WSCCTDocumentsMobileAppListDTO
    {
        public long DocumentID { get; set; }
        public string DocumentTitle { get; set; }
        public string DocumentName { get; set; }
        public string ExternalLink { get; set; }
        public string ExternalContentLink { get; set; }
        /// <summary>
        /// OrderID is nullable, so an entry may have no order.
        /// </summary>
        public int? OrderID { get; set; }
        public string PublishedContent { get; set; }
        public long DocumentIDRef { get; set; }
        public string DocumentIDString { get; set; }
        public string SelectedCommittee { get; set; }
    }
}
