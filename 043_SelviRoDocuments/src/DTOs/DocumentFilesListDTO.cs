/*
 * Holds one file entry of a document folder listing. Two read-only properties turn the nullable
 * creation date and the byte size into display text.
 */
using System;

namespace SelviRo.Documents.DTOs
{
    public class DocumentFilesListDTO
    {
        public string FileID { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string AssociationID { get; set; }

        /// <summary>
        /// Returns an empty string when CreatedDate is null or equals DateTime.MinValue. Otherwise
        /// it returns the short date in the current culture's format.
        /// </summary>
        public string GetDate
        {
            get
            {
                var value = string.Empty;
                if (CreatedDate.HasValue)
                {
                    if (CreatedDate.Value > DateTime.MinValue)
                    {
                        value = CreatedDate.Value.ToShortDateString();
                    }
                }

                return value;
            }
        }

        public string WebLoginID { get; set; }

        public string DocTypeID { get; set; }

        public string FileTypeID { get; set; }

        public string Description { get; set; }

        public string SaveAs { get; set; }

        public DateTime? LastDownload { get; set; }

        public int? Size { get; set; }

        /// <summary>
        /// A null or non-positive Size fails the lifted comparison and gives an empty string.
        /// Integer division truncates: 1,572,864 gives "1 MB", 1,500 gives "1 KB", and 500 gives "0
        /// KB".
        /// </summary>
        public string GetSizeUnit
        {
            get
            {
                if (Size > 0)
                {
                    if (Size >= 1048576)
                    {
                        return $"{Size / 1048576} MB";
                    }

                    return $"{Size / 1024} KB";
                }

                return string.Empty;
            }
        }

        public string FileExtension { get; set; }

        public int? RepID { get; set; }

        public int? Year { get; set; }

        public int Status { get; set; }

        public int? QueueID { get; set; }

        public decimal? mnyRate { get; set; }
    }
}
