namespace SelviRo.Documents.Models
{
    /// <summary>
    /// Defines the document folder model
    /// </summary>
    public class DocumentFolder
    {
        /// <summary>
        /// Gets or sets the document id
        /// </summary>
        public string DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the parent id
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets the folder name
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// Gets or sets the document count
        /// </summary>
        public int DocumentCount { get; set; }
    }
}
