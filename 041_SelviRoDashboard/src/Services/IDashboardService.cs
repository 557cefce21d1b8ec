/*
 * Contract for fetching the dashboard's counts and balance data asynchronously.
 */
using SelviRo.Dashboard.Models;
using SelviRo.Core.Services;

using System.Threading.Tasks;

namespace SelviRo.Dashboard.Services
{
  public interface IDashboardService
  {
    Task<DashboardDataModel> GetDashboardData();
  }
}
