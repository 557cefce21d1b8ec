// Plays the phone's part (029's SpeechRecognition): there is no microphone, so the words are typed on the
// screen; the next input line is what was heard (an empty line hears nothing).
using System.Threading.Tasks;
using SelviRo.Core.Services;

namespace SelviRo.Host.Devices
{
    public class SpeechRecognition : ISpeechRecognition
    {
        private readonly Dialogs _dialogs;

        public SpeechRecognition(Dialogs dialogs)
        {
            _dialogs = dialogs;
        }

        public async Task<string> StartListening() => (await _dialogs.AskLine("Speak (type the words)")) ?? string.Empty;
    }
}
