/*
 * Declares generic HTTP verb calls that return typed results for a URL. Payloads default to
 * default(T), so callers may omit them. The two-parameter overloads send one type and receive
 * another, while LoginAsync returns a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Services.HttpClients;

namespace SelviRo.Core.Services
{
    public interface IApiService
    {
        Task<T> GetAsync<T>(string url);
        Task<List<T>> GetAllAsync<T>(string url);
        Task<List<TOut>> LoginAsync<TIn, TOut>(string url, TIn payload = default(TIn));
        Task<TOut> PostAsync<TIn, TOut>(string url, TIn payload = default(TIn));
        Task<T> PostAsync<T>(string url, T payload = default(T));
        Task<TOut> PutAsync<TIn, TOut>(string url, TIn payload = default(TIn));
        Task<T> PutAsync<T>(string url, T payload = default(T));
        Task<T> DeleteAsync<T>(string url);
    }
}
