/*
 * Declares starting speech recognition, which asynchronously yields a string.
 */
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public interface ISpeechRecognition
    {
        Task<string> StartListening();
    }
}
