/*
 * Holds one entry of a folder listing, either a subfolder or a file, and turns its raw creation
 * date and byte size into display strings.
 */
using System;

namespace SelviRo.Documents.Models
{
    public class DocumentChild
    {
        public string DocumentId { get; set; }
        public string FolderName { get; set; }
        public bool IsFolder { get; set; }
        public string FileId { get; set; }
        public string FileName { get; set; }
        public string UploadDate
        {
            get
            {
                DateTime? uploadDate = this.FileCreatedDate;

                return uploadDate?.ToString("MM/dd/yyyy");
            }
        }
        public double FileSize { get; set; }
        public string FormattedFileSize
        {
	        get
	        {
		        // Zero, negative or NaN sizes give null; for example 1536 gives "1.5 KB" and
		        // 3145728 gives "3 MB".
		        if (!(FileSize > 0))
		        {
			        return null;
		        }

		        if (FileSize < 1024.0 * 1024)
		        {
					return string.Format("{0:0.##} KB", FileSize / 1024.0);
		        }
	            
				return string.Format("{0:0.##} MB", FileSize / 1024.0 / 1024.0);
	        }
        }
        public DateTime? FileCreatedDate { get; set; }


    }
}
