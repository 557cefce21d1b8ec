namespace SelviRo.Auth
{
    /// <summary>
    /// Names of the sign-in views, used as navigation keys.
    /// </summary>
    public static class ViewConstants
    {
        public const string SelectLoginPage = nameof(SelectLoginPage);
    }
}
