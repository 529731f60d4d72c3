// Stand-in for the DataViewer web API server (not part of this repository's product): practices.
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;

namespace DataViewerApi;

public static class PracticeEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var g = api.MapGroup("Practice");
        g.MapSelections(c => Visible(c).Select(p => c.S.PracticeSummary(p.Id)!));
        g.MapList<PracticeListModel, PracticeFilterModel>(c => Visible(c).Select(p => Lists.Copy<PracticeListModel>(p, x => x.CanDelete = !InUse(c.S, p.Id))), null, "Name");
        g.Get("display", c => Lists.Copy<PracticeDisplayModel>(Find(c, c.Q<Guid>("id"))));
        g.MapEditing<PracticeRow, PracticeEditRetrieveModel, PracticeUpdateModel>(s => s.Practices, Find, (_, p) => Lists.Copy<PracticeEditRetrieveModel>(p), c => new PracticeEditRetrieveModel { Name = "", TimeZoneId = c.Me.User.TimeZoneId },
            (_, row, model) => Save(row, model), m => m.Id,
            Lists.Need(p => p.CanAddPractices, "You may not add practices."), Lists.Need(p => p.CanEditPractices, "You may not edit practices."),
            Lists.Need(p => p.CanDeletePractices, "You may not delete practices."), (c, practice) =>
            {
                if (InUse(c.S, practice.Id))
                    throw new ApiException(409, "The practice is in use: it has patients or controllers.");
                c.S.Users.RemoveWhere(u => !u.IsStaff && u.PracticeId == practice.Id);
            });
    }

    /// <summary>In use while it has patients or controllers allocated to it.</summary>
    public static bool InUse(Store s, Guid practiceId) =>
        s.Patients.Any(p => p.PracticeId == practiceId) || s.Allocations.Any(a => a.PracticeId == practiceId && a.DateRemoved is null);

    private static IEnumerable<PracticeRow> Visible(Ctx c) => c.S.Practices.Where(p => c.Me.SeesPractice(p.Id));

    private static PracticeRow Find(Ctx c, Guid id) => Visible(c).FirstOrDefault(p => p.Id == id) ?? throw new ApiException(404, "No such practice.");

    private static PracticeRow Save(PracticeRow row, PracticeUpdateModel model)
    {
        var zone = string.IsNullOrWhiteSpace(model.TimeZoneId) ? null : model.TimeZoneId.Trim();
        if (zone is not null && SyritecTimeZoneProvider.GetTimeZoneFor(zone) is null)
            throw new ApiException(400, $"Unknown time zone '{zone}'.");
        row.Name = Lists.Required(model.Name, "Name is required.");
        row.TimeZoneId = zone;
        return row;
    }
}
