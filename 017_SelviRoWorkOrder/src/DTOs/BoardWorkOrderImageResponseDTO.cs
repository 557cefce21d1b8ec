/*
 * Describes one work order attachment: its metadata, its content as a Base64 string, and message
 * lists that start empty, plus two properties that produce display text.
 */
using SelviRo.Core.DTOs;
using System;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderImageResponseDTO : IResponseDTO
    {
        public string WorkOrderImageID { get; set; }
        public int? WorkOrderID { get; set; }
        public DateTime? dteCreated { get; set; }
        public string Filename { get; set; }
        public string DocType { get; set; }
        public int? FileSize { get; set; }
        public string FileSizeText
        {
            get
            {
                // FileSize is inserted as stored, with no unit conversion, so 120 gives 120 KB,
                // and a null size gives a space followed by KB because a null argument formats as
                // empty.
                return string.Format("{0} {1}", FileSize, "KB");
            }
        }
        public string DateCreatedToShow
        {
            get
            {
                if (dteCreated.HasValue)
                {
                    return dteCreated.Value.ToString("MM/dd/yyyy");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string AttachmentToBase64String { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage> { };
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage> { };
    }
}
