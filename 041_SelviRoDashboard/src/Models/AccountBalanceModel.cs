/*
 * Holds one selectable balance kind as a numeric ID and label.
 */
namespace SelviRo.Dashboard.Models
{
  public class AccountBalanceModel
  {
    public int AccountBalanceID { get; set; } = default!;
    public string AccountBalanceType { get; set; } = default!;
  }
}
