namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// One folder entry in the folder list. DocumentCount is non-nullable and defaults to 0 when
    /// the field is absent.
    /// </summary>
    public class DocumentListDTO
    {
        /// <summary>
        /// Gets or sets the document type identifier.
        /// </summary>
        /// <value>The document type identifier.</value>
        public string DocTypeID { get; set; }

        /// <summary>
        /// Gets or sets the assoc identifier.
        /// </summary>
        /// <value>The assoc identifier.</value>
        public string AssocID { get; set; }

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
        /// Gets or sets the document count.
        /// </summary>
        /// <value>The document count.</value>
        public int DocumentCount { get; set; }

        /// <summary>
        /// Gets or sets the actaul name of the folder.
        /// </summary>
        /// <value>
        /// The actaul name of the folder.
        /// </value>
        public string ActaulFolderName { get; set; }
    }
}
