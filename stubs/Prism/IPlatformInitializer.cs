// Stand-in for Prism's Prism.IPlatformInitializer: the phone's (here the host's) registrations handed to the app.
using Prism.Ioc;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
