// Part of the stand-in for the shop's backend, which can't be had here.
// Run: dotnet run --project stubs/Backend --urls http://127.0.0.1:5080
NorviRa.Backend.BackendApp.Create(args).Run();
