/*
 * One chat entry with sender and text; IsResponse starts true.
 */
namespace SelviRo.AIBot.Models
{
    public class ChatMessage
    {
        public string Sender { get; set; }
        public string Message { get; set; }
        public bool IsResponse { get; set; } = true;
    }
}
