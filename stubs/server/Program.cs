// Stand-in for the app's REST backend: start it with --urls http://127.0.0.1:5080
SelviRo.Server.ServerApp.Create(args).Run();
