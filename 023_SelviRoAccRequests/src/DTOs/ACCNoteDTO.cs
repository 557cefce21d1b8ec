/*
 * Plain data holder for one note: an ID string, two text fields and two non-nullable DateTime
 * stamps, which hold DateTime.MinValue until set.
 */
using System;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCNoteDTO
    {
        public string ArcNoteId { get; set; }
        public DateTime CreatedDate { get; set; }
        public string TxtName { get; set; }
        public string TxtNote { get; set; }
        public DateTime LastReadDate { get; set; }
    }
}
