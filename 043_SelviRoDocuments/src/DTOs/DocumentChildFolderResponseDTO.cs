namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// A child folder inside a folder, which has the same fields as DocumentListDTO except for
    /// AssocID and DocumentCount.
    /// </summary>
    public class DocumentChildFolderResponseDTO
    {
        /// <summary>
        /// Gets or sets the document type identifier.
        /// </summary>
        /// <value>The document type identifier.</value>
        public string DocTypeID { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the private.
        /// </summary>
        /// <value>The private.</value>
        public byte? Private { get; set; }

        /// <summary>
        /// Gets or sets the parent identifier.
        /// </summary>
        /// <value>The parent identifier.</value>
        public string ParentID { get; set; }

        /// <summary>
        /// Gets or sets the actaul name of the folder.
        /// </summary>
        /// <value>
        /// The actaul name of the folder.
        /// </value>
        public string ActaulFolderName { get; set; }
    }
}
