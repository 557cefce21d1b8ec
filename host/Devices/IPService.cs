// Plays the phone's part (029's IPDroidService): the device's IP address sent with the sign-in data. This
// machine answers the loopback address.
using SelviRo.Core.Services;

namespace SelviRo.Host.Devices
{
    public class IPService : IIPService
    {
        public string GetIP() => "127.0.0.1";
    }
}
