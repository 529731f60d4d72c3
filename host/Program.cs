/*
 * Builds the data viewer web host from the command-line arguments and runs it.
 */
using SyriTec.DataViewer.Web.Host;

DataViewerHost.Build(args).Run();
