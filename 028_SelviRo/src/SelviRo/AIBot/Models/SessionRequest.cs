/*
 * Session value sent to, and returned by, both Init and EndChat.
 */
namespace SelviRo.AIBot.Models
{
    public class SessionRequest
    {
        public string Session { get; set; }
    }
}
