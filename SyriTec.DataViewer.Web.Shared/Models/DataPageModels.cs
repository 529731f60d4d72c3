using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>A page of plots (trend page or daily plot page), with its plots and their series.</summary>
public class DataPageListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Read Only")]
    public bool IsReadOnly { get; set; }

    [Display(Name = "Page Type")]
    public DataPageType PageType { get; set; }

    public List<DataPlotModel> Plots { get; set; } = new();
}

public class DataPageDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Read Only")]
    public bool IsReadOnly { get; set; }

    [Display(Name = "Page Type")]
    public DataPageType PageType { get; set; }
}

public class DataPageEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required, StringLength(100)]
    public string Name { get; set; }

    [Display(Name = "Read Only")]
    public bool IsReadOnly { get; set; }

    [Display(Name = "Page Type")]
    public DataPageType PageType { get; set; }
}

/// <summary>Guid.Empty Id = new page. PlotsIds orders the page's plots; null leaves them as they are.</summary>
public class DataPageUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public bool IsReadOnly { get; set; }

    public DataPageType PageType { get; set; }

    public List<Guid>? PlotsIds { get; set; }
}

public class DataPageSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

/// <summary>Pages of any of the listed types (empty = all).</summary>
public class DataPageFilterModel : KeywordsFilterModel
{
    public List<DataPageType> PageType { get; set; } = new();
}

public class DataPlotEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required, StringLength(100)]
    public string Name { get; set; }

    /// <summary>Picked from the pages; maps to DataPlotUpdateModel.ParentPageId (the mapper takes its Id).</summary>
    [Required, Display(Name = "Parent Page")]
    public DataPageSummaryModel ParentPageId { get; set; }
}

public class DataPlotUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public Guid ParentPageId { get; set; }
}

public class DataPlotSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

/// <summary>Plots of any of the listed pages (empty = all).</summary>
public class DataPlotFilterModel : KeywordsFilterModel
{
    public List<DataPageSummaryModel> ParentPage { get; set; } = new();
}

/// <summary>Series of any of the listed plots (empty = all).</summary>
public class DataPlotSeriesFilterModel : KeywordsFilterModel
{
    public List<DataPlotSummaryModel> ParentPlot { get; set; } = new();
}

public class DataPlotSeriesDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Short Name")]
    public string ShortName { get; set; }

    public DataSeriesSummaryModel Series { get; set; }

    public int Precision { get; set; }

    public DataSeriesColor Color { get; set; }

    [Display(Name = "Display Type")]
    public TrendDisplayType DisplayType { get; set; }
}
