/*
 * Checks that a seeded practice appears on the rendered practice list, waiting up to ten seconds
 * for the asynchronously loaded rows.
 */
using Bunit;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Tests;

public class PracticeJobTests
{
    [Fact]
    public async Task PracticeListShowsStoredPractices()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.Practices.Add(new DataViewerApi.PracticeRow { Name = "Harbour Clinic", TimeZoneId = "Australia/Sydney" }));

        var page = app.Ui.Render<AutoPracticeListPage>();

        page.WaitForAssertion(() => Assert.Contains("Harbour Clinic", page.Markup), TimeSpan.FromSeconds(10));
    }
}
