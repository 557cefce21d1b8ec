// Stand-in for the app's REST backend: the dashboard's summary of the signed-in account, counted
// from the other areas' tables (violations, work orders, ACC requests, board items) and the ledger.
// A table that no area has seeded counts nothing.
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class DashboardEndpoints
{
    /// <summary>ACC request states in which the request no longer waits for a decision.</summary>
    private static readonly string[] DecidedAccStates = { "Approved", "Denied", "Closed" };

    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("UserService/GetUserDashBoardData", store, (request, caller) =>
        {
            lock (store.Sync)
            {
                var board = caller.IsBoardMember;
                // Owner counts are the account's own items; board counts cover the whole association.
                int Own(string table, Func<JObject, bool> open) =>
                    store.Table(table).Count(r => (int?)r["PropertyID"] == caller.PropertyId && open(r));
                int Board(string table, Func<JObject, bool> open) =>
                    board ? store.Table(table).Count(r => (int?)r["AssociationID"] == caller.AssociationId && open(r)) : 0;

                Func<JObject, bool> violationOpen = v => string.Equals((string)v["Status"], "Open", StringComparison.OrdinalIgnoreCase);
                Func<JObject, bool> workOrderOpen = w => (int?)store.Table("workorderstatuses")
                    .FirstOrDefault(s => (int?)s["numWorkOrderStatusID"] == (int?)w["StatusID"])?["numClosed"] != 1;
                Func<JObject, bool> accPending = a => !DecidedAccStates.Contains((string)a["Status"], StringComparer.OrdinalIgnoreCase);
                Func<JObject, bool> notDone = t => (bool?)t["Completed"] != true;

                var balance = store.Table("ledger")
                    .Where(l => (int)l["PropertyID"] == caller.PropertyId && (DateTime)l["Trandate"] < DateTime.Today.AddDays(1))
                    .Sum(l => (decimal)l["Amount"]);

                return Task.FromResult(Json.Ok(new JObject
                {
                    ["ViolationCount"] = Own("violations", violationOpen),
                    ["WorkOrderCount"] = Own("workorders", workOrderOpen),
                    ["AccRequestCount"] = Own("accrequests", accPending),
                    ["TaskCount"] = Board("board-tasks", notDone),
                    ["PedningAccReviewCount"] = Board("accrequests", accPending),
                    ["BoardVoilationCount"] = Board("violations", violationOpen),
                    ["InvoiceApprovalCount"] = board ? BoardReceivablesEndpoints.Waiting(store, caller).Count() : 0,
                    ["Balance"] = balance,
                    ["AccountCount"] = Caller.Properties(caller.User, store).Count(),
                    ["PropertyID"] = EncryptionService.EncryptData(caller.PropertyId.ToString()),
                    ["WebLoginID"] = EncryptionService.EncryptData(caller.WebLoginId.ToString()),
                    ["IsAssociationPaymentBlocked"] = (bool?)caller.Association["IsPaymentBlocked"] == true,
                    ["IsPaymentBlocked"] = (bool?)caller.Property["IsPaymentBlocked"] == true,
                    ["BlockedPaymentOptions"] = (int?)caller.Property["BlockedPaymentOptions"] ?? 0,
                    ["PortFolioTaskCount"] = board && (bool?)caller.Association["PortfolioModule"] == true ? Board("board-tasks-actionitems", a => string.Equals((string)a["TaskStatus"], "Open", StringComparison.OrdinalIgnoreCase)) : 0,
                    ["BoardWorkOrderCount"] = Board("workorders", workOrderOpen)
                }));
            }
        });
    }
}
