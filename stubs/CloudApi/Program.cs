// Stand-in for the cloud API server: start it with
// dotnet run --project stubs/CloudApi -- --urls http://127.0.0.1:5080
CloudApi.CloudApiServer.Build(args).Run();
