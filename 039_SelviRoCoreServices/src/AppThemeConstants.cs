namespace SelviRo.Core.Services
{
    /// <summary>
    /// Keys of the theme's resources that pages look up in the application's resources.
    /// </summary>
    public static class AppThemeConstants
    {
        public const string EntryLineColorKey = "EntryLineColor";
    }
}
