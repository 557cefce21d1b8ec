/*
 * Contract for starting a chat session, ending it and asking questions, implemented by
 * AIBotService.
 */
using System.Threading.Tasks;

using SelviRo.AIBot.Models;

namespace SelviRo.AIBot.Services
{
    public interface IAIBotService
    {
        Task<SessionRequest> Init(SessionRequest model);
        Task<SessionRequest> EndChat(SessionRequest model);
        Task<ChatResponse> AskQuestion(ChatRequest model);
    }
}
