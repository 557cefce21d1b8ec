namespace SelviRo.Common.ViewModels.Login
{
    /// <summary>
    /// What the app info popup shows.
    /// </summary>
    public interface IAppInfoViewModel
    {
        string PackageName { get; }
        string BaseUrl { get; }
        string VersionAndBuild { get; }
        string ApiVersion { get; }
    }
}
