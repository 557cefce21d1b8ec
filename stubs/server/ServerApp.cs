// Stand-in for the app's REST backend: builds the web application and maps each area's endpoints
// under /MobileAPI, the path that the app's API base ends with.
using SelviRo.Server.Areas;

namespace SelviRo.Server;

public static class ServerApp
{
    /// <summary>
    /// The web application over a new store seeded from dataDir (default: data/ beside the program).
    /// </summary>
    public static WebApplication Create(string[] args, string dataDir = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var store = Store.Load(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data"));
        // A service, so whoever runs the server in-process (the tests) can read and reset it.
        builder.Services.AddSingleton(store);
        var app = builder.Build();
        app.Services.GetRequiredService<IHostApplicationLifetime>();

        var api = app.MapGroup("/MobileAPI");
        CoreEndpoints.Map(api, store);
        // Each area maps its own endpoints here, one line an area.
        AccRequestsEndpoints.Map(api, store);
        DirectoryEndpoints.Map(api, store);
        ViolationsEndpoints.Map(api, store);
        PhotosCalendarEndpoints.Map(api, store);
        CommonEndpoints.Map(api, store);
        DocumentsEndpoints.Map(api, store);
        DashboardEndpoints.Map(api, store);
        WorkOrdersEndpoints.Map(api, store);
        ProfileEndpoints.Map(api, store);
        MessagesEndpoints.Map(api, store);
        BoardTasksEndpoints.Map(api, store);
        PaymentsEndpoints.Map(api, store);
        ReservationsEndpoints.Map(api, store);
        BoardReceivablesEndpoints.Map(api, store);
        BoardReviewEndpoints.Map(api, store);

        return app;
    }
}
