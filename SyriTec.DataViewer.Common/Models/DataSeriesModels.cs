namespace SyriTec.DataViewer.Common.Models;

/// <summary>Selection model of a data series.</summary>
public class DataSeriesSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }
}

public class DataSeriesModel
{
    public Guid Id { get; set; }

    public string? Name { get; set; }
}

/// <summary>Selection model of a standard unit.</summary>
public class StandardUnitModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }
}
