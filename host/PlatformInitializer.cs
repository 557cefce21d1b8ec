// Plays the phone's part: the platform's registrations that the Android head (029_SelviRoDroid) would hand to the
// app, here the host's device stand-ins (host/Devices).
using Prism;
using Prism.Ioc;
using SelviRo.Common.Services;
using SelviRo.Core.Services;
using SelviRo.Core.Views;
using SelviRo.Host.Devices;

namespace SelviRo.Host
{
    /// <summary>
    /// Prism calls RegisterTypes while the App builds its container, which is how the app's code
    /// receives these host classes for its service interfaces.
    /// </summary>
    public class PlatformInitializer : IPlatformInitializer
    {
        private readonly Dialogs _dialogs;

        /// <summary>
        /// The Dialogs object comes from the Phone, so speech prompts join the same list the screen
        /// draws and the user answers.
        /// </summary>
        public PlatformInitializer(Dialogs dialogs)
        {
            _dialogs = dialogs;
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Singletons: one instance for the whole app, shared by every resolve.
            containerRegistry.RegisterSingleton<IHttpClientHandlerService, HttpClientHandlerService>();
            containerRegistry.RegisterSingleton<IIPService, IPService>();
            containerRegistry.RegisterSingleton<IDownloadService, DownloadService>();
            // Registered with Register rather than RegisterSingleton, so each resolve gets a new
            // PhotoService.
            containerRegistry.Register<IPhotoService, PhotoService>();
            containerRegistry.RegisterSingleton<IPrintService, PrintService>();
            containerRegistry.RegisterSingleton<IImageOptimizer, ImageOptimizer>();
            // Handed over as an instance that is already built, because it needs the Dialogs
            // object, which the container does not hold.
            containerRegistry.RegisterInstance<ISpeechRecognition>(new SpeechRecognition(_dialogs));
            containerRegistry.RegisterSingleton<IToast, Toast>();
            containerRegistry.RegisterSingleton<IAppStore, AppStore>();
        }
    }
}
