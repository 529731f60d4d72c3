/*
 * Holds a practice's list row, display, edit form, update payload, selection summary and filter.
 * Only the summary defines equality, and it compares by Id alone. Two instances loaded separately
 * for the same practice therefore compare equal.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.Shared.Models;

public class PracticeListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [ScaffoldColumn(false)]
    public bool CanDelete { get; set; }
}

public class PracticeDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Time Zone")]
    public string? TimeZoneId { get; set; }
}

public class PracticeEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// Required, at most 200 characters; TimeZoneId has no limit and may be null.
    /// </summary>
    [Required, StringLength(200)]
    public string Name { get; set; }

    [Display(Name = "Time Zone")]
    public string? TimeZoneId { get; set; }
}

public class PracticeUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string? TimeZoneId { get; set; }
}

/// <summary>Selection model of a practice; equal when the ids are equal. A null TimeZoneId = the practice has no zone.</summary>
public class PracticeSummaryModel : IEquatable<PracticeSummaryModel>
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string? TimeZoneId { get; set; }

    /// <summary>
    /// Compares Id only: two summaries with the same Id but different Name or TimeZoneId are equal
    /// and share a hash code.
    /// </summary>
    public bool Equals(PracticeSummaryModel? other) => other is not null && Id == other.Id;

    public override bool Equals(object? obj) => Equals(obj as PracticeSummaryModel);

    public override int GetHashCode() => Id.GetHashCode();

    /// <summary>
    /// Handles null on either side: null == null is true, null == summary is false, and otherwise
    /// Equals decides.
    /// </summary>
    public static bool operator ==(PracticeSummaryModel? left, PracticeSummaryModel? right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(PracticeSummaryModel? left, PracticeSummaryModel? right) => !(left == right);

    public override string ToString() => Name;
}

public class PracticeFilterModel : KeywordsFilterModel
{
}
