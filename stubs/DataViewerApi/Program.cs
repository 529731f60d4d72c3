// Stand-in for the DataViewer web API server (not part of this repository's product): the start, e.g. `dotnet run --project stubs/DataViewerApi --urls http://127.0.0.1:5080`.
DataViewerApi.DataViewerApiApp.Build(args).Run();
