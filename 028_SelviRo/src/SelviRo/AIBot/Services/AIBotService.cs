/*
 * Sends the chat bot's three calls, which start a session, end it and ask a question, as POST
 * requests through the injected IApiService. Each method returns the API task directly without
 * awaiting it.
 */
using System.Threading.Tasks;

using SelviRo.AIBot.Models;
using SelviRo.Core.Services;

namespace SelviRo.AIBot.Services
{
    public class AIBotService : IAIBotService
    {
        readonly IApiService _apiService;

        public AIBotService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<SessionRequest> Init(SessionRequest model)
        {
            return _apiService.PostAsync<SessionRequest, SessionRequest>("api/AI/Init", model);
        }

        public Task<SessionRequest> EndChat(SessionRequest model)
        {
            return _apiService.PostAsync<SessionRequest, SessionRequest>("api/AI/End", model);
        }

        /// <summary>
        /// Unlike the two session calls, this reply comes back as a ChatResponse rather than a
        /// SessionRequest.
        /// </summary>
        public Task<ChatResponse> AskQuestion(ChatRequest model)
        {
            return _apiService.PostAsync<ChatRequest, ChatResponse>("api/AI/AskVelberel", model);
        }
    }
}
