/*
 * Declares a contract that hands out a configured HttpClient through one property.
 */
using System.Net.Http;

namespace SelviRo.Core.Services
{
    public interface IVelberelHttpClient
    {
        HttpClient Instance { get; }
    }
}
