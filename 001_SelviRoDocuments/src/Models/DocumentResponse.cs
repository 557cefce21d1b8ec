/*
 * Shapes a documents listing reply that carries validation and exception messages alongside the
 * folders and files found. Each DocFile also turns its nullable creation date and byte size into
 * display strings.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.Documents.Models
{
    public class DocumentsResponse
    {
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
        public List<DocFolder> Folders { get; set; }
        public List<DocFile> Files { get; set; }
    }

    public class DocFolder
    {
        public string DocTypeId { get; set; }
        public string ParentId { get; set; }
        public string FolderName { get; set; }
        public string Description { get; set; }
        public byte? Private { get; set; }
        public string AssociationId { get; set; }
        /// <summary>
        /// Gets or sets the document count
        /// </summary>
        public int DocumentCount { get; set; }
    }

    public class DocFile
    {
        public string FileId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string AssociationId { get; set; }
        public string WebLoginId { get; set; }
        public string DocTypeId { get; set; }
        public string FileTypeId { get; set; }
        public string Description { get; set; }
        public string SaveAs { get; set; }
        public DateTime? LastDownload { get; set; }
        public int? Size { get; set; }
        public string FileExtension { get; set; }
        public int? RepId { get; set; }
        public int? Year { get; set; }
        public int Status { get; set; }

        public int? QueueId { get; set; }

        public decimal? Rate { get; set; }
        public string GetDate
        {
            get
            {
                var date = string.Empty;
                // A null or DateTime.MinValue creation date yields an empty string rather than a
                // date; otherwise the short date follows the current culture.
                if (CreatedDate != null && CreatedDate != DateTime.MinValue)
                {
                    date = CreatedDate.Value.ToShortDateString();
                }

                return date;
            }
        }
        public string GetSizeUnit
        {
	        get
	        {
		        // Size uses integer division, so fractions are dropped: 1536 gives "1 KB", 500
		        // gives "0 KB" and 3145728 gives "3 MB". Null, zero or negative sizes give an
		        // empty string.
		        if (Size != null && Size > 0)
		        {
			        if (Size < 1024 * 1024)
			        {
				        return string.Format("{0} KB", (Size / 1024));
			        }
			        else
			        {
				        return string.Format("{0} MB", (Size / (1024 * 1024)));
			        }
		        }

		        return string.Empty;
	        }
        }
    }
}
