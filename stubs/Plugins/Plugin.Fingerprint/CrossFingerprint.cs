// Stand-in for the Plugin.Fingerprint package (not served by the registry): the biometric prompt. There is
// no sensor on this machine; the host hands a PromptFingerprint a function that shows the prompt on its
// screen and returns the user's answer. Until it does, biometrics are not available.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        /// <summary>The prompt in use; the host replaces it. The default has no sensor.</summary>
        public static IFingerprint Current { get; set; } = new PromptFingerprint(null);
    }

    /// <summary>A biometric prompt answered by the given function (null: no sensor).</summary>
    public class PromptFingerprint : IFingerprint
    {
        readonly Func<AuthenticationRequestConfiguration, Task<FingerprintAuthenticationResultStatus>> _prompt;

        public PromptFingerprint(Func<AuthenticationRequestConfiguration, Task<FingerprintAuthenticationResultStatus>> prompt)
        {
            _prompt = prompt;
        }

        public Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false) =>
            Task.FromResult(_prompt == null ? FingerprintAvailability.NoSensor : FingerprintAvailability.Available);

        public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig,
            CancellationToken cancellationToken = default)
        {
            if (_prompt == null)
                return new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.NotAvailable };
            Console.WriteLine($"[fingerprint] {authRequestConfig.Title}: {authRequestConfig.Reason}");
            return new FingerprintAuthenticationResult { Status = await _prompt(authRequestConfig) };
        }
    }
}
