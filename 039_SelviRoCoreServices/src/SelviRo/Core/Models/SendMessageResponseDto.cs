/*
 * Extends ServiceResponseDto with two string ids, MessageID and NoteID.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Core.Models
{
    public class SendMessageResponseDto : ServiceResponseDto
    {
        public string MessageID { get; set; }
        public string NoteID { get; set; }

        
    }
}
