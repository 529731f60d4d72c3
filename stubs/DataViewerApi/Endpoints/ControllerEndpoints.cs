// Stand-in for the DataViewer web API server (not part of this repository's product): controllers, allocations, soft delete and pumps.
using System.ComponentModel;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace DataViewerApi;

public static class ControllerEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var g = api.MapGroup("Controller");
        g.MapSelections(c => Visible(c).Select(c.S.ControllerModel), "SerialNumber");
        g.MapList<ControllerListModel, ControllerFilterModel>(c => Visible(c).Select(r => new ControllerListModel
        {
            Id = r.Id, SerialNumber = r.SerialNumber,
            AssignedPatient = c.S.PatientOfController(r.Id) is { } p ? c.S.PatientSummary(p) : null,
        }), null, "SerialNumber");
        g.Get("display", c => c.S.ControllerModel(Find(c, c.Q<Guid>("id"))));
        g.MapEditing<ControllerRow, ControllerEditRetrieveModel, ControllerUpdateModel>(s => s.Controllers, Find, (_, r) => Lists.Copy<ControllerEditRetrieveModel>(r), _ => new ControllerEditRetrieveModel { SerialNumber = "" }, (c, row, m) => Save(c.S, row, m), m => m.Id,
            Lists.Need(p => p.CanAddControllers, "You may not add controllers."), Lists.Need(p => p.CanEditControllers, "You may not edit controllers."),
            Lists.Need(p => p.CanDeleteControllers, "You may not delete controllers."), (c, r) => c.S.RemoveController(r.Id));

        // Marks the controller (uploads are refused, lists hide it), then removes it with all its data:
        // at once, or on a background task when queueFunction is true.
        api.MapGroup("ControllerSoftDelete").Post("DeleteController", c =>
        {
            c.Me.Require(c.Me.Can.CanDeleteControllers, "You may not delete controllers.");
            var controller = Find(c, c.Q<Guid>("controller"));
            controller.Deleting = true;
            if (!c.Q<bool>("queueFunction"))
                c.S.RemoveController(controller.Id);
            else
                _ = Task.Run(() =>
                {
                    lock (c.S.Gate)
                        c.S.RemoveController(controller.Id);
                });
            return null;
        });

        api.MapGroup("ControllerAllocation").Post("AllocateControllerToPractice", c =>
        {
            var model = c.Body<PracticeControllerAllocationParametersModel>();
            c.Me.Require(c.Me.Can.CanAllocateControllers, "You may not allocate controllers.");
            var controller = Find(c, model.Controller?.Id ?? Guid.Empty);
            var practice = c.S.Practices.Get(model.Practice?.Id ?? Guid.Empty, "practice");
            c.S.Allocate(controller.Id, practice.Id);
            return null;
        });

        api.MapGroup("PracticeControllerAllocation").MapList<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel>(c =>
        {
            c.Me.Require(c.Me.Can.CanViewControllers, "You may not view controllers.");
            var filter = c.Q<PracticeControllerAllocationFilterModel>("filter")?.Controller?.Id;
            return c.S.Allocations
                .Where(a => c.Me.SeesPractice(a.PracticeId) && (filter is null || a.ControllerId == filter))
                .Select(a => new PracticeControllerAllocationModel
                {
                    Id = a.Id, Controller = c.S.ControllerModel(a.ControllerId)!, Practice = c.S.PracticeSummary(a.PracticeId)!,
                    DateAssigned = a.DateAssigned, DateRemoved = a.DateRemoved,
                });
        }, (f, r) => f.Controller is null || r.Controller?.Id == f.Controller.Id, "DateAssigned", ListSortDirection.Descending);

        var pumps = api.MapGroup("Pump");
        pumps.MapSelections(c => Pumps(c).Select(r => Lists.Copy<PumpSummaryModel>(r)));
        pumps.MapList<PumpListModel, PumpFilterModel>(c => Pumps(c).Select(r => Lists.Copy<PumpListModel>(r)), null, "Name");
        pumps.Get("display", c => Pumps(c).FirstOrDefault(p => p.Id == c.Q<Guid>("id")) is { } p
            ? Lists.Copy<PumpDisplayModel>(p)
            : throw new ApiException(404, "No such pump."));
        pumps.MapEditing<PumpRow, PumpEditRetrieveModel, PumpUpdateModel>(s => s.Pumps, (c, id) => Pumps(c).FirstOrDefault(p => p.Id == id) ?? throw new ApiException(404, "No such pump."),
            (_, p) => Lists.Copy<PumpEditRetrieveModel>(p),
            _ => new PumpEditRetrieveModel { Name = "", SerialNumber = "" }, (_, row, m) => SavePump(row, m), m => m.Id,
            Lists.Need(p => p.CanAddControllers, "You may not add pumps."), Lists.Need(p => p.CanEditControllers, "You may not edit pumps."),
            Lists.Need(p => p.CanDeleteControllers, "You may not delete pumps."));
    }

    /// <summary>Controllers the caller sees: all for staff, those allocated to their practice otherwise; never one being deleted.</summary>
    public static IEnumerable<ControllerRow> Visible(Ctx c)
    {
        c.Me.Require(c.Me.Can.CanViewControllers || c.Me.Can.CanGenerateReport, "You may not view controllers.");
        return c.S.Controllers.Where(r => !r.Deleting && c.Me.SeesPractice(c.S.PracticeOfController(r.Id)));
    }

    public static ControllerRow Find(Ctx c, Guid id) => Visible(c).FirstOrDefault(r => r.Id == id) ?? throw new ApiException(404, "No such controller.");

    private static ControllerRow Save(Store s, ControllerRow row, ControllerUpdateModel model)
    {
        var serial = Lists.Required(model.SerialNumber, "Serial number is required.");
        if (s.Controllers.Any(r => r != row && string.Equals(r.SerialNumber, serial, StringComparison.OrdinalIgnoreCase)))
            throw new ApiException(409, $"A controller with serial number {serial} already exists.");
        row.SerialNumber = serial;
        row.Notes = model.Notes;
        return row;
    }

    private static IEnumerable<PumpRow> Pumps(Ctx c)
    {
        c.Me.Require(c.Me.Can.CanViewControllers, "You may not view pumps.");
        return c.S.Pumps;
    }

    private static PumpRow SavePump(PumpRow row, PumpUpdateModel model)
    {
        row.Name = Lists.Required(model.Name, "Name is required.");
        row.SerialNumber = Lists.Required(model.SerialNumber, "Serial number is required.");
        row.Notes = model.Notes;
        return row;
    }
}
