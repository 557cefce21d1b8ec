/*
 * Session value plus question text, posted to the question endpoint.
 */
namespace SelviRo.AIBot.Models
{
    public class ChatRequest
    {
        public string Session { get; set; }
        public string Question { get; set; }
    }
}
