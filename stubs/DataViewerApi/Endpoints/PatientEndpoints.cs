// Stand-in for the DataViewer web API server (not part of this repository's product): patients, implant dates and controller allocation conflicts.
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Allocation;

namespace DataViewerApi;

public static class PatientEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var g = api.MapGroup("Patient");
        g.MapSelections(c => Visible(c).Select(c.S.PatientSummary), "Identifier");
        g.MapList<PatientListModel, PatientFilterModel>(c => Visible(c).Select(p => new PatientListModel
        {
            Id = p.Id, Identifier = p.Identifier, Practice = c.S.PracticeSummary(p.PracticeId), Controller = c.S.ControllerModel(p.ControllerId),
        }), null, "Identifier");
        g.Get("display", c =>
        {
            var p = Find(c, c.Q<Guid>("id"));
            return new PatientDisplayModel
            {
                Id = p.Id, Identifier = p.Identifier, ParentPractice = c.S.PracticeSummary(p.PracticeId),
                Controller = c.S.ControllerModel(p.ControllerId), ImplantDate = p.ImplantDate,
            };
        });
        g.MapEditing<PatientRow, PatientEditRetrieveModel, PatientUpdateModel>(s => s.Patients, Find, (c, p) => EditModel(c.S, p),
            c => new PatientEditRetrieveModel { Identifier = "", ParentPractice = c.S.PracticeSummary(c.Me.PracticeId) }, Save, m => m.Id,
            Lists.Need(p => p.CanAddPatients, "You may not add patients."), Lists.Need(p => p.CanEditPatients, "You may not edit patients."),
            Lists.Need(p => p.CanDeletePatients, "You may not delete patients."));

        var implant = api.MapGroup("ImplantDate");
        implant.Get("GetImplantDateForController", c =>
        {
            var controller = ControllerEndpoints.Find(c, c.Q<Guid>("controller"));
            var patient = c.S.PatientOfController(controller.Id);
            return patient is not null ? ImplantDate(c.S, patient)
                : new ImplantDateInfoModel { ImplantDateTimeZoneId = c.S.PracticeSummary(c.S.PracticeOfController(controller.Id))?.TimeZoneId };
        });
        implant.Get("GetImplantDateForPatient", c => ImplantDate(c.S, Find(c, c.Q<Guid>("patient"))));

        var conflicts = api.MapGroup("ControllerAllocationConflictProvider");
        conflicts.Get("GetConflictForPatientAssignment", c =>
            Conflict(c, c.Q<Guid>("controller"), c.Q<Guid>("newPractice"), c.Q<Guid?>("newPatient")));
        conflicts.Get("GetConflictForPracticeAssignment", c => Conflict(c, c.Q<Guid>("controller"), c.Q<Guid>("newPractice"), null));
    }

    public static ImplantDateInfoModel ImplantDate(Store s, PatientRow p) =>
        new() { ImplantDate = p.ImplantDate, ImplantDateTimeZoneId = s.PracticeSummary(p.PracticeId)?.TimeZoneId };

    private static IEnumerable<PatientRow> Visible(Ctx c)
    {
        c.Me.Require(c.Me.Can.CanViewPatients, "You may not view patients.");
        return c.S.Patients.Where(p => c.Me.SeesPractice(p.PracticeId));
    }

    public static PatientRow Find(Ctx c, Guid id) => Visible(c).FirstOrDefault(p => p.Id == id) ?? throw new ApiException(404, "No such patient.");

    private static PatientEditRetrieveModel EditModel(Store s, PatientRow p) => new()
    {
        Id = p.Id, Identifier = p.Identifier, ParentPractice = s.PracticeSummary(p.PracticeId),
        Controller = s.ControllerModel(p.ControllerId), ImplantDate = p.ImplantDate,
    };

    /// <summary>
    /// Validates and stores the patient. A practice user's patients stay in their practice. A
    /// controller given moves to this patient (any other patient loses it) and to this practice
    /// (closing its allocation elsewhere). An implant date needs a practice with a time zone.
    /// </summary>
    private static PatientRow Save(Ctx c, PatientRow row, PatientUpdateModel model)
    {
        var identifier = Lists.Required(model.Identifier, "Identifier is required.");
        var practiceId = c.Me.PracticeId ?? model.ParentPractice?.Id ?? throw new ApiException(400, "Practice is required.");
        var practice = c.S.Practices.Get(practiceId, "practice");
        if (c.S.Patients.Any(p => p != row && p.PracticeId == practice.Id && string.Equals(p.Identifier, identifier, StringComparison.OrdinalIgnoreCase)))
            throw new ApiException(409, $"The practice already has a patient '{identifier}'.");
        ControllerRow? controller = null;
        if (model.Controller is { } wanted && wanted.Id != Guid.Empty)
        {
            controller = c.S.Controllers.Find(wanted.Id) is { Deleting: false } found ? found : throw new ApiException(404, "No such controller.");
            c.Me.Require(c.Me.SeesPractice(c.S.PracticeOfController(controller.Id)), "You may not assign that controller.");
        }
        if (model.ImplantDate is not null && string.IsNullOrEmpty(practice.TimeZoneId))
            throw new ApiException(400, "An implant date needs a practice with a time zone.");

        row.Identifier = identifier;
        row.PracticeId = practice.Id;
        row.ImplantDate = model.ImplantDate is { } date ? DateTime.SpecifyKind(date.Date, DateTimeKind.Unspecified) : null;
        row.ControllerId = controller?.Id;
        if (controller is not null)
        {
            c.S.Allocate(controller.Id, practice.Id);
            foreach (var other in c.S.Patients.Where(p => p != row && p.ControllerId == controller.Id))
                other.ControllerId = null;
        }
        return row;
    }

    /// <summary>
    /// Who would lose the controller: the patient now holding it (other than the one being saved)
    /// and the practice it is allocated to, when that is not the new practice.
    /// </summary>
    private static ControllerAllocationConflictResultModel Conflict(Ctx c, Guid controllerId, Guid newPractice, Guid? newPatient)
    {
        var controller = c.S.Controllers.Get(controllerId, "controller");
        c.Me.Require(c.Me.SeesPractice(c.S.PracticeOfController(controller.Id)), "You may not assign that controller.");
        var holder = c.S.PatientOfController(controller.Id);
        if (holder is not null && (newPatient is { } id ? holder.Id == id : holder.PracticeId == newPractice))
            holder = null;
        var practiceId = c.S.PracticeOfController(controller.Id);
        var practice = practiceId is { } p && p != newPractice ? c.S.PracticeSummary(p) : null;
        return new ControllerAllocationConflictResultModel
        {
            HasConflict = holder is not null || practice is not null,
            ExistingPatient = holder is null ? null : new PatientSummaryModel { Id = holder.Id, Identifier = holder.Identifier },
            ExistingPractice = practice,
        };
    }
}
