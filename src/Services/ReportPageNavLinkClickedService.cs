/*
 * Relays report-page nav link clicks to subscribers through one event, with the clicking caller as
 * sender.
 */
using System;

namespace SyriTec.DataViewer.Web.UI.Services;

public class ReportPageNavLinkClickedService
{
    public event EventHandler ReportPageClicked;

    public void OnReportPageClicked(object invoker)
    {
        ReportPageClicked?.Invoke(invoker, EventArgs.Empty);
    }
}
