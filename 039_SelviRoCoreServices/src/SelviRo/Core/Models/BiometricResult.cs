namespace SelviRo.Core.Models
{
    /// <summary>
    /// Outcome of a biometric sign-in attempt.
    /// </summary>
    public enum BiometricResult
    {
        Cancelled,
        Failed,
        Success,
        UnAvailable,

        // The biometric service names two of them in another spelling.
        Canceled = Cancelled,
        Unavailable = UnAvailable,
        // The login preferences page names the missing sensor so.
        NotAvailableOnDevice = UnAvailable
    }
}
