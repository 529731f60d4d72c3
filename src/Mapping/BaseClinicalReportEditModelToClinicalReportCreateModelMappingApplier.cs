using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using Breezer.DependencyInjection;
using Breezer.Mapping;

namespace SyriTec.DataViewer.Web.UI.Mapping;

/// <summary>
/// Base mapping applier from <see cref="ClinicalReportEditModel"/> to <see cref="ClinicalReportCreateModel"/>.
/// </summary>
public abstract class BaseClinicalReportEditModelToClinicalReportCreateModelMappingApplier : MappingApplier<ClinicalReportEditModel, ClinicalReportCreateModel>
{
  /// <inheritdoc cref="BreezerMapper"/>
  [Inject] public required BreezerMapper _mapper { protected get; init; }

  /// <inheritdoc cref="IConditionalPropertyMapping{TFrom,TTo}"/>
  [Inject] public IConditionalPropertyMapping<ClinicalReportEditModel, ClinicalReportCreateModel> _conditionalClinicalReportCreateModelPropertyMapping { protected get; init; }


  /// <inheritdoc />
  public override async Task<ClinicalReportCreateModel> ApplyMapping(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    // A null source returns null and skips all rules and hooks.
    if (from is null) return null;

    // Only four target properties are handled here; every other property of the create model keeps
    // the value it had on entry.
    if (ShouldMapPatientId(from, to)) { await MapPatientId(from, to); }
    if (ShouldMapControllerId(from, to)) { await MapControllerId(from, to); }
    // StartAt and EndAt pass their rule checks but assign nothing, so the create model's dates
    // stay unchanged unless a subclass or hook sets them.
    if (ShouldMapStartAt(from, to)) { await MapStartAt(from, to); }
    if (ShouldMapEndAt(from, to)) { await MapEndAt(from, to); }

    // Hooks run after the IDs are resolved, so a hook can read PatientId and ControllerId.
    await ProcessPostHooks(from, to);
    return to;
  }


  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Patient</c> property to the <paramref name="to"/> target's <c>PatientId</c> property.
  /// </summary>
  protected virtual async Task MapPatientId(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    // Nullable Guid target: the converter receives the current PatientId, which may be null, as
    // its existing value.
    to.PatientId = await _mapper.Map<global::SyriTec.DataViewer.Web.Shared.Models.PatientSummaryModel, Guid?>(from: from.Patient, existingObject: to.PatientId, asClassName: nameof(ClinicalReportCreateModel.PatientId));
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Controller</c> property to the <paramref name="to"/> target's <c>ControllerId</c> property.
  /// </summary>
  protected virtual async Task MapControllerId(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    to.ControllerId = await _mapper.Map<global::SyriTec.DataViewer.Web.Shared.Models.Controllers.ControllerModel, Guid?>(from: from.Controller, existingObject: to.ControllerId, asClassName: nameof(ClinicalReportCreateModel.ControllerId));
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>StartAt</c> property to the <paramref name="to"/> target's <c>StartAt</c> property.
  /// </summary>
  protected virtual Task MapStartAt(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>EndAt</c> property to the <paramref name="to"/> target's <c>EndAt</c> property.
  /// </summary>
  protected virtual Task MapEndAt(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    return Task.CompletedTask;
  }


  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Patient</c> property can be mapped to the <paramref name="to"/> target's <c>PatientId</c> property.
  /// </summary>
  protected virtual bool ShouldMapPatientId(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    return _conditionalClinicalReportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportCreateModel.PatientId));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Controller</c> property can be mapped to the <paramref name="to"/> target's <c>ControllerId</c> property.
  /// </summary>
  protected virtual bool ShouldMapControllerId(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    return _conditionalClinicalReportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportCreateModel.ControllerId));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>StartAt</c> property can be mapped to the <paramref name="to"/> target's <c>StartAt</c> property.
  /// </summary>
  protected virtual bool ShouldMapStartAt(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    return _conditionalClinicalReportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportCreateModel.StartAt));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>EndAt</c> property can be mapped to the <paramref name="to"/> target's <c>EndAt</c> property.
  /// </summary>
  protected virtual bool ShouldMapEndAt(ClinicalReportEditModel from, ClinicalReportCreateModel to)
  {
    return _conditionalClinicalReportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportCreateModel.EndAt));
  }
}
