/*
 * Reports a fee result read-only: fee text, fee setup id, token and result.
 */
namespace SelviRo.Payments.Models
{
    public interface IRevoPayFeeModel
    {
        string Fee { get; }
        int FeeSetupId { get; }
        string VelberelToken { get; }
        string Result { get; }
    }
}
