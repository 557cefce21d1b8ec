/*
 * Holds one document entry with its ID, title, name, links, order and published content. It adds
 * two flags derived from whether the link and the content are present.
 */
namespace SelviRo.Core.Models
{
    public class WSCCTDocumentsMobileAppListModel
    {
        public long DocumentID { get; set; }

        public string DocumentTitle { get; set; }

        public string DocumentName { get; set; }
        public string ExternalLink { get; set; }

        public int? OrderID { get; set; }

        public string PublishedContent { get; set; }

        public long DocumentIDRef { get; set; }

        public string DocumentIDString { get; set; }

        public string SelectedCommittee { get; set; }

        public string ExternalContentLink { get; set; }

        public bool HideExternallink
        {
            get
            {
                // True when ExternalLink has text, and false for null or an empty string. A link
                // of only spaces counts as present.
                return string.IsNullOrEmpty(ExternalLink) == false;
            }
        }

        public bool HidePublishContent
        {
            get
            {
                return string.IsNullOrEmpty(PublishedContent) == false;
            }
        }
    }
}
