using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>One allocation of a controller to a practice; DateRemoved is null while current.</summary>
public class PracticeControllerAllocationModel : IEntityListModel
{
    public Guid Id { get; set; }

    public ControllerModel Controller { get; set; }

    public PracticeSummaryModel Practice { get; set; }

    public DateTime DateAssigned { get; set; }

    public DateTime? DateRemoved { get; set; }
}

public class PracticeControllerAllocationFilterModel : KeywordsFilterModel
{
    public ControllerModel? Controller { get; set; }
}

/// <summary>Allocates Controller to Practice (closing its current allocation).</summary>
public class PracticeControllerAllocationParametersModel
{
    public ControllerModel Controller { get; set; }

    public PracticeSummaryModel Practice { get; set; }
}
