/*
 * Attachment metadata with optional Base64 content, plus display strings that are recomputed from
 * FileSize and CreatedDate on each read.
 */
using System;

namespace SelviRo.Violations.Models
{
	public class ViolationAttachment
	{
		public int? FileSize { get; set; }

		public DateTime? CreatedDate { get; set; }

		public string FileName { get; set; }

		/// <summary>
		/// Integer division truncates, so 1,536,000 bytes gives "1 MB", 1,500 gives "1 KB" and 500
		/// gives "0 KB"; a null, zero or negative size gives null.
		/// </summary>
		public string FileSizeText => FileSize > 0
										  ? FileSize >= 1024 * 1024
												? $"{FileSize / (1024 * 1024)} MB"
												: $"{FileSize / (1024)} KB"
										  : null;

		public string CreatedDateText => CreatedDate?.ToString("MM/dd/yyyy");

		public string AttachmentToBase64String { get; set; }

		public string WorkOrderID { get; set; }

		public string FileExtension { get; set; }

		public string ViolationID { get; set; }

		public string ImageLinkID { get; set; }

		/// <summary>
		/// Uses the same format as CreatedDateText, but gives an empty string instead of null when
		/// no date is set.
		/// </summary>
		public string DateCreatedToShow => CreatedDate.HasValue ? CreatedDate.Value.ToString("MM/dd/yyyy") : string.Empty;

		public string DocType { get; set; }

		public string DataBaseName { get; set; }
	}
}
