/*
 * Returns the first address that DNS resolves for the device's own host name, or a fixed fallback
 * string when none comes back.
 */
using System.Net;
using SelviRo.Core.Services;

namespace SelviRo.Droid.Services
{
    public class IPDroidService : IIPService
    {
        public string GetIP()
        {
            IPAddress[] host = Dns.GetHostAddresses(Dns.GetHostName());
            // ReSharper disable once ConstantConditionalAccessQualifier
            // ReSharper disable once ConstantNullCoalescingCondition
            if (host == null || host.Length == 0 || host[0] == null)
            {
                return "198.51.100.0";
            }

            // The order is whatever Dns.GetHostAddresses returns, so this may be IPv4 or IPv6.
            return host[0].ToString();
        }
    }
}
