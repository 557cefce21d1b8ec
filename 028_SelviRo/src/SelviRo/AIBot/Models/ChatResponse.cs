/*
 * Reply to a question: answer text plus a link string.
 */
namespace SelviRo.AIBot.Models
{
    public class ChatResponse
    {
        public string Answer { get; set; }
        public string Link { get; set; }
    }
}
