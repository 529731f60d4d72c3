/*
 * Declares the model pairs for which the mapper generator produces mappers, as one chain started
 * from GenerateMappers. ClinicalReportEditModel appears in two pairs, once with its create model
 * and once with the export edit model.
 */
using SyriTec.DataViewer.Common.CCHPExport;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using Breezer.Generators.MapperGenerator;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS0067

namespace SyriTec.DataViewer.Web.UI.Config;

/// <summary>
/// The class has no visible construction in this code; the justification states that Breezer
/// creates it, hence the CA1812 suppression.
/// </summary>
[SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "This is automatically instantiated by Breezer")]
internal class BreezerMapperConfig : AutoMapperGeneratorConfig
{
    public override void Initialise()
    {
        GenerateMappers()

            .BetweenTypes<DataPageListModel, DataPageUpdateModel>()

            .BetweenTypes<DataViewerUserContextModel, UserProfileEditRetrieveModel>()

            .BetweenTypes<ClinicalReportEditModel, ClinicalReportCreateModel>()
            .BetweenTypes<ClinicalReportExportEditModel, ClinicalReportExportCreateModel>()
            .BetweenTypes<ClinicalReportEditModel, ClinicalReportExportEditModel>()

            .BetweenTypes<PracticeUserInviteEditModel, PracticeUserInviteModel>();
    }
}
