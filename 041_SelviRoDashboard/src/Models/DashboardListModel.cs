/*
 * One dashboard list row of source, text and number strings.
 */
namespace SelviRo.Dashboard.Models
{
  public class DashboardListModel
  {
    public string Source { get; set; } = default!;
    public string Text { get; set; } = default!;
    /// <summary>
    /// Held as a string, not a number.
    /// </summary>
    public string Number { get; set; } = default!;
  }
}
