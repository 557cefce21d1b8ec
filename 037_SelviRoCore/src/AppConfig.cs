using System.Collections.Generic;

namespace SelviRo.Core
{
  /// <summary>
  /// App configuration.
  /// </summary>
  public static class AppConfig
  {
    /// <summary>
    /// The interval at which a background message request is performed (in minutes)
    /// </summary>
    public static int BackgroundMessageInterval = 5;

    /// <summary>
    /// BaseApiUrl and NoAuthUrl both read this value, so changing it moves authenticated and
    /// unauthenticated calls together. The environment variable SELVIRO_API_URL, when set, names it.
    /// </summary>
    private static readonly string BaseUrl = System.Environment.GetEnvironmentVariable("SELVIRO_API_URL") ?? "https://api.hoaportal.example/MobileAPI/";

    /// <summary>
    /// Base API Url to connect to.
    /// </summary>
    public static string BaseApiUrl = BaseUrl ?? "";

    /// <summary>
    /// Whether the app is linked to a specific franchise or not.
    /// </summary>
    public static bool IsFranchise => IntFranchiseId > 0;

    /// <summary>
    /// The Franchise ID for the firm. Only used in cases where the app links to its own subscribers.
    /// </summary>
    public static string FranchiseId = null;

    /// <summary>
    /// The integer value of the franchise ID.
    /// </summary>
    public static int IntFranchiseId => int.TryParse(FranchiseId, out int val) ? val : 0;

    /// <summary>
    /// The expected domain for RevoPay.
    /// </summary>
    public static string RevoPayUrl = "https://uatpayorportal.revopay.com";

    /// <summary>
    /// Base API Url without authorization header.
    /// </summary>
    public static readonly string NoAuthUrl = BaseUrl ?? "";

    /// <summary>
    /// The apps that require a custom version of the contact form than standard.
    /// </summary>
    public static readonly IList<string> CustomContactInfoClients = new List<string>
    {
      "com.velberel.teltevexapp"
    };

    /// <summary>
    /// The apps that require a custom version of the contact form than standard (Spectrum).
    /// </summary>
    public static readonly IList<string> CustomContactInfoSpectrum = new List<string>
    {
      "com.velberel.spectrumapp"
    };

    /// <summary>
    /// Domains for which authentication headers should be sent.
    /// </summary>
    public static readonly IList<string> WhitelistedDomains = new List<string>
    {
      "www.hoastaging.example"
    };
  }
}
