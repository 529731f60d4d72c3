using SyriTec.DataViewer.Web.UI.Pages.Report;
using Breezer.DependencyInjection;
using Breezer.Mapping;

namespace SyriTec.DataViewer.Web.UI.Mapping;

/// <summary>
/// Base mapping applier from <see cref="ClinicalReportEditModel"/> to <see cref="ClinicalReportExportEditModel"/>.
/// </summary>
public abstract class BaseClinicalReportEditModelToClinicalReportExportEditModelMappingApplier : MappingApplier<ClinicalReportEditModel, ClinicalReportExportEditModel>
{
  /// <inheritdoc cref="BreezerMapper"/>
  [Inject] public required BreezerMapper _mapper { protected get; init; }

  /// <inheritdoc cref="IConditionalPropertyMapping{TFrom,TTo}"/>
  [Inject] public IConditionalPropertyMapping<ClinicalReportEditModel, ClinicalReportExportEditModel> _conditionalClinicalReportExportEditModelPropertyMapping { protected get; init; }


  /// <inheritdoc />
  public override async Task<ClinicalReportExportEditModel> ApplyMapping(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    // A null source returns null before any rule or hook runs, leaving the target as it was.
    if (from is null) return null;

    // Steps run in this fixed order, and each awaits before the next starts, so an override of one
    // Map method can rely on the earlier properties already being set.
    if (ShouldMapPatient(from, to)) { await MapPatient(from, to); }
    if (ShouldMapController(from, to)) { await MapController(from, to); }
    // Timeframes, Plots and ReportType pass their rule check but their Map methods assign nothing,
    // so the target keeps its prior values for these unless a subclass overrides them.
    if (ShouldMapTimeframes(from, to)) { await MapTimeframes(from, to); }
    if (ShouldMapPlots(from, to)) { await MapPlots(from, to); }
    if (ShouldMapReportType(from, to)) { await MapReportType(from, to); }
    if (ShouldMapReportTimeZoneState(from, to)) { await MapReportTimeZoneState(from, to); }

    // Hooks run last and can fill in or replace any property the steps above left unchanged.
    await ProcessPostHooks(from, to);
    return to;
  }


  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Patient</c> property to the <paramref name="to"/> target's <c>Patient</c> property.
  /// </summary>
  protected virtual Task MapPatient(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    // Patient and Controller are copied by reference, so the export model shares the same objects
    // as the edit model; changes made through one are visible through the other.
    to.Patient = from.Patient;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Controller</c> property to the <paramref name="to"/> target's <c>Controller</c> property.
  /// </summary>
  protected virtual Task MapController(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    to.Controller = from.Controller;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Timeframes</c> property to the <paramref name="to"/> target's <c>Timeframes</c> property.
  /// </summary>
  protected virtual Task MapTimeframes(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Plots</c> property to the <paramref name="to"/> target's <c>Plots</c> property.
  /// </summary>
  protected virtual Task MapPlots(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>ReportType</c> property to the <paramref name="to"/> target's <c>ReportType</c> property.
  /// </summary>
  protected virtual Task MapReportType(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>ReportTimeZoneState</c> property to the <paramref name="to"/> target's <c>ReportTimeZoneState</c> property.
  /// </summary>
  protected virtual Task MapReportTimeZoneState(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    // Copied by reference as well, so both models point to the same time-zone state.
    to.ReportTimeZoneState = from.ReportTimeZoneState;
    return Task.CompletedTask;
  }


  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Patient</c> property can be mapped to the <paramref name="to"/> target's <c>Patient</c> property.
  /// </summary>
  protected virtual bool ShouldMapPatient(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    // Rules are looked up by the target property name; source and target names match in this
    // mapping.
    return _conditionalClinicalReportExportEditModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportEditModel.Patient));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Controller</c> property can be mapped to the <paramref name="to"/> target's <c>Controller</c> property.
  /// </summary>
  protected virtual bool ShouldMapController(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return _conditionalClinicalReportExportEditModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportEditModel.Controller));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Timeframes</c> property can be mapped to the <paramref name="to"/> target's <c>Timeframes</c> property.
  /// </summary>
  protected virtual bool ShouldMapTimeframes(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return _conditionalClinicalReportExportEditModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportEditModel.Timeframes));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Plots</c> property can be mapped to the <paramref name="to"/> target's <c>Plots</c> property.
  /// </summary>
  protected virtual bool ShouldMapPlots(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return _conditionalClinicalReportExportEditModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportEditModel.Plots));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>ReportType</c> property can be mapped to the <paramref name="to"/> target's <c>ReportType</c> property.
  /// </summary>
  protected virtual bool ShouldMapReportType(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return _conditionalClinicalReportExportEditModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportEditModel.ReportType));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>ReportTimeZoneState</c> property can be mapped to the <paramref name="to"/> target's <c>ReportTimeZoneState</c> property.
  /// </summary>
  protected virtual bool ShouldMapReportTimeZoneState(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
  {
    return _conditionalClinicalReportExportEditModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(ClinicalReportExportEditModel.ReportTimeZoneState));
  }
}
