/*
 * Defines FluentValidation rules for the invite, allocation, download and data page, plot and
 * series forms. Each validator registers its rules in its constructor, and a failing rule reports
 * either the message set by WithMessage or one built from the property name or its WithName label.
 */
using FluentValidation;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models.Invite;

namespace SyriTec.DataViewer.Web.Shared.Validation;

// Rules for the forms that validate with FluentValidation: required fields, email format, lengths.

public class UserInviteValidator : AbstractValidator<UserInviteModel>
{
    public UserInviteValidator()
    {
        RuleFor(m => m.FirstName).NotEmpty().MaximumLength(100).WithName("First Name");
        RuleFor(m => m.LastName).NotEmpty().MaximumLength(100).WithName("Last Name");
        // The 254-character cap is the usual upper bound for an email address, and EmailAddress is
        // a loose format check that runs only after NotEmpty.
        RuleFor(m => m.Email).NotEmpty().EmailAddress().MaximumLength(254);
        RuleFor(m => m.Message).MaximumLength(2000);
    }
}

public class PracticeUserInviteValidator : AbstractValidator<PracticeUserInviteEditModel>
{
    public PracticeUserInviteValidator()
    {
        // Include applies every UserInviteValidator rule to this model, which needs
        // PracticeUserInviteEditModel to be usable as a UserInviteModel. The practice rule is then
        // added on top.
        Include(new UserInviteValidator());
        RuleFor(m => m.Practice).NotNull().WithMessage("Please select a practice.");
    }
}

public class PracticeControllerAllocationParametersValidator : AbstractValidator<PracticeControllerAllocationParametersModel>
{
    public PracticeControllerAllocationParametersValidator()
    {
        RuleFor(m => m.Controller).NotNull().WithMessage("Please select a controller.");
        RuleFor(m => m.Practice).NotNull().WithMessage("Please select a practice.");
    }
}

public class DownloadControllerDataParametersValidator : AbstractValidator<DownloadControllerDataParametersModel>
{
    public DownloadControllerDataParametersValidator()
    {
        RuleFor(m => m.Controller).NotNull();
        RuleFor(m => m.StartDate).NotNull().WithName("Start Date");
        // The comparison runs only when StartDate has a value, so a missing start reports just its
        // own NotNull error. For example, a start on day 10 with an end on day 9 fails with the
        // custom message, while equal dates pass.
        RuleFor(m => m.EndDate).NotNull().WithName("End Date")
            .GreaterThanOrEqualTo(m => m.StartDate).When(m => m.StartDate.HasValue)
            .WithMessage("End Date must not be before Start Date.");
    }
}

public class DataPageUpdateValidator : AbstractValidator<DataPageUpdateModel>
{
    public DataPageUpdateValidator()
    {
        RuleFor(m => m.Name).NotEmpty().MaximumLength(100);
    }
}

public class DataPlotUpdateValidator : AbstractValidator<DataPlotUpdateModel>
{
    public DataPlotUpdateValidator()
    {
        RuleFor(m => m.Name).NotEmpty().MaximumLength(100);
    }
}

public class DataPlotSeriesValidator : AbstractValidator<DataPlotSeriesModel>
{
    public DataPlotSeriesValidator()
    {
        RuleFor(m => m.Name).NotEmpty().MaximumLength(100);
        RuleFor(m => m.ShortName).MaximumLength(30);
        RuleFor(m => m.Series).NotNull().WithMessage("Please select a data series.");
        // The bounds are inclusive, so 0 and 10 pass while -1 and 11 fail.
        RuleFor(m => m.Precision).InclusiveBetween(0, 10);
    }
}

public class DataPlotSeriesEditRetrieveValidator : AbstractValidator<DataPlotSeriesEditRetrieveModel>
{
    public DataPlotSeriesEditRetrieveValidator()
    {
        // The rule is skipped unless both limits are set, so a single empty limit never fails.
        // GreaterThan is strict, so a minimum of 5 with a maximum of 5 fails.
        RuleFor(m => m.MaxPlotLimit).GreaterThan(m => m.MinPlotLimit).When(m => m.MinPlotLimit is not null && m.MaxPlotLimit is not null)
            .WithName("Max Plot Limit").WithMessage("Max Plot Limit must be above Min Plot Limit.");
    }
}
