namespace SelviRo.Documents
{
    /// <summary>
    /// Service URLs for the documents module
    /// </summary>
    public static class ServiceUrls
    {
        /// <summary>
        /// Retrieves the all documents folders endpoint.
        /// </summary>
        public static readonly string GetAllDocumentsFolders = "/DocumentsService/GetAllDocumentFolders";

        /// <summary>
        /// Retrieves the all document folder files endpoint.
        /// </summary>
        public static readonly string GetAllDocumentFolderFiles = "/DocumentsService/GetAllDocumentFolderFiles";

        /// <summary>
        /// Retrieves the get document detail endpoint.
        /// </summary>
        public static readonly string GetDocumentDetail = "/DocumentsService/GetDocumentDetail";
    }
}
