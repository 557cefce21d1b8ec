// Plays the phone's part (029's HttpClientHandlerDroidService): the app's HTTP handler. A plain HttpClientHandler
// that counts the requests in flight, so the host can wait until the network is quiet.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SelviRo.Core.Services;

namespace SelviRo.Host.Devices
{
    public class HttpClientHandlerService : IHttpClientHandlerService
    {
        public HttpClientHandler GetHttpClientHandler() => new CountingHandler();

        private sealed class CountingHandler : HttpClientHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Network.Begin();
                try
                {
                    return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                }
                finally
                {
                    Network.End();
                }
            }
        }
    }

    /// <summary>The app's HTTP requests in flight.</summary>
    public static class Network
    {
        private static int s_inFlight;
        private static long s_lastActivity;

        public static int InFlight => Volatile.Read(ref s_inFlight);

        /// <summary>When a request last started or ended.</summary>
        public static System.DateTime LastActivity => new System.DateTime(Interlocked.Read(ref s_lastActivity), System.DateTimeKind.Utc);

        internal static void Begin()
        {
            Interlocked.Increment(ref s_inFlight);
            Interlocked.Exchange(ref s_lastActivity, System.DateTime.UtcNow.Ticks);
        }

        internal static void End()
        {
            Interlocked.Exchange(ref s_lastActivity, System.DateTime.UtcNow.Ticks);
            Interlocked.Decrement(ref s_inFlight);
        }
    }
}
