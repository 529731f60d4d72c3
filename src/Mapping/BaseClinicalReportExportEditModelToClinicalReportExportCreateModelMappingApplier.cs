using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using Breezer.DependencyInjection;
using Breezer.Mapping;

namespace SyriTec.DataViewer.Web.UI.Mapping;

/// <summary>
/// Base mapping applier from <see cref="ClinicalReportExportEditModel"/> to <see cref="ClinicalReportExportCreateModel"/>.
/// </summary>
public abstract class BaseClinicalReportExportEditModelToClinicalReportExportCreateModelMappingApplier : MappingApplier<ClinicalReportExportEditModel, ClinicalReportExportCreateModel>
{
  /// <inheritdoc cref="BreezerMapper"/>
  [Inject] public required BreezerMapper _mapper { protected get; init; }

  /// <inheritdoc cref="IConditionalPropertyMapping{TFrom,TTo}"/>
  [Inject] public IConditionalPropertyMapping<ClinicalReportExportEditModel, ClinicalReportExportCreateModel> _conditionalClinicalReportExportCreateModelPropertyMapping { protected get; init; }


  /// <inheritdoc />
  public override async Task<ClinicalReportExportCreateModel> ApplyMapping(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    // A null source returns null with no rule checks and no hooks, and the given target is not
    // modified.
    if (from is null) return null;

    // PlotIds, TimeZoneId, StartAt and EndAt have Map methods that assign nothing, so after
    // mapping they hold whatever the target held before, typically their defaults, unless a
    // subclass overrides them or a post hook sets them.
    if (ShouldMapPlotIds(from, to)) { await MapPlotIds(from, to); }
    if (ShouldMapReportType(from, to)) { await MapReportType(from, to); }
    if (ShouldMapTimeZoneId(from, to)) { await MapTimeZoneId(from, to); }
    // PatientId and ControllerId are converted through the shared mapper, so their result depends
    // on the converter registered for that source type and target name.
    if (ShouldMapPatientId(from, to)) { await MapPatientId(from, to); }
    if (ShouldMapControllerId(from, to)) { await MapControllerId(from, to); }
    if (ShouldMapStartAt(from, to)) { await MapStartAt(from, to); }
    if (ShouldMapEndAt(from, to)) { await MapEndAt(from, to); }

    // Hooks run after all property steps, so they observe PatientId and ControllerId already
    // converted.
    await ProcessPostHooks(from, to);
    return to;
  }


  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Plots</c> property to the <paramref name="to"/> target's <c>PlotIds</c> property.
  /// </summary>
  protected virtual Task MapPlotIds(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>ReportType</c> property to the <paramref name="to"/> target's <c>ReportType</c> property.
  /// </summary>
  protected virtual Task MapReportType(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    to.ReportType = from.ReportType;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>ReportTimeZoneState</c> property to the <paramref name="to"/> target's <c>TimeZoneId</c> property.
  /// </summary>
  protected virtual Task MapTimeZoneId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Patient</c> property to the <paramref name="to"/> target's <c>PatientId</c> property.
  /// </summary>
  protected virtual async Task MapPatientId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    // The lookup name is taken from ClinicalReportCreateModel rather than
    // ClinicalReportExportCreateModel, so this conversion uses the converter registered under that
    // type's PatientId name.
    to.PatientId = await _mapper.Map<global::SyriTec.DataViewer.Web.Shared.Models.PatientSummaryModel, Guid?>(from: from.Patient, existingObject: to.PatientId, asClassName: nameof(ClinicalReportCreateModel.PatientId));
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Controller</c> property to the <paramref name="to"/> target's <c>ControllerId</c> property.
  /// </summary>
  protected virtual async Task MapControllerId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    // Same as PatientId: the class name comes from ClinicalReportCreateModel.ControllerId, and the
    // current ControllerId is passed in as the existing value.
    to.ControllerId = await _mapper.Map<global::SyriTec.DataViewer.Web.Shared.Models.Controllers.ControllerModel, Guid?>(from: from.Controller, existingObject: to.ControllerId, asClassName: nameof(ClinicalReportCreateModel.ControllerId));
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>StartAt</c> property to the <paramref name="to"/> target's <c>StartAt</c> property.
  /// </summary>
  protected virtual Task MapStartAt(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>EndAt</c> property to the <paramref name="to"/> target's <c>EndAt</c> property.
  /// </summary>
  protected virtual Task MapEndAt(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return Task.CompletedTask;
  }


  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Plots</c> property can be mapped to the <paramref name="to"/> target's <c>PlotIds</c> property.
  /// </summary>
  protected virtual bool ShouldMapPlotIds(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    // The rule is keyed by the target name PlotIds even though the source property is Plots.
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.PlotIds));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>ReportType</c> property can be mapped to the <paramref name="to"/> target's <c>ReportType</c> property.
  /// </summary>
  protected virtual bool ShouldMapReportType(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.ReportType));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>ReportTimeZoneState</c> property can be mapped to the <paramref name="to"/> target's <c>TimeZoneId</c> property.
  /// </summary>
  protected virtual bool ShouldMapTimeZoneId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    // The rule is keyed by TimeZoneId while the value would come from ReportTimeZoneState.
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.TimeZoneId));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Patient</c> property can be mapped to the <paramref name="to"/> target's <c>PatientId</c> property.
  /// </summary>
  protected virtual bool ShouldMapPatientId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.PatientId));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Controller</c> property can be mapped to the <paramref name="to"/> target's <c>ControllerId</c> property.
  /// </summary>
  protected virtual bool ShouldMapControllerId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.ControllerId));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>StartAt</c> property can be mapped to the <paramref name="to"/> target's <c>StartAt</c> property.
  /// </summary>
  protected virtual bool ShouldMapStartAt(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.StartAt));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>EndAt</c> property can be mapped to the <paramref name="to"/> target's <c>EndAt</c> property.
  /// </summary>
  protected virtual bool ShouldMapEndAt(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
  {
    return _conditionalClinicalReportExportCreateModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportCreateModel.EndAt));
  }
}
