using SyriTec.DataViewer.Web.Shared.Models.Invite;
using Breezer.DependencyInjection;
using Breezer.Mapping;

namespace SyriTec.DataViewer.Web.UI.Mapping;

/// <summary>
/// Base mapping applier from <see cref="PracticeUserInviteEditModel"/> to <see cref="PracticeUserInviteModel"/>.
/// </summary>
public abstract class BasePracticeUserInviteEditModelToPracticeUserInviteModelMappingApplier : MappingApplier<PracticeUserInviteEditModel, PracticeUserInviteModel>
{
  /// <inheritdoc cref="BreezerMapper"/>
  [Inject] public required BreezerMapper _mapper { protected get; init; }

  /// <inheritdoc cref="IConditionalPropertyMapping{TFrom,TTo}"/>
  [Inject] public IConditionalPropertyMapping<PracticeUserInviteEditModel, PracticeUserInviteModel> _conditionalPracticeUserInviteModelPropertyMapping { protected get; init; }


  /// <inheritdoc />
  public override async Task<PracticeUserInviteModel> ApplyMapping(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    // A null source yields a null result, so the target passed in is left untouched and the post
    // hooks never run; callers must handle a null return.
    if (from is null) return null;

    // Each property is gated separately by the injected conditional rule, so a property whose rule
    // returns false keeps whatever value the target already held.
    if (ShouldMapPracticeId(from, to)) { await MapPracticeId(from, to); }
    if (ShouldMapFirstName(from, to)) { await MapFirstName(from, to); }
    if (ShouldMapLastName(from, to)) { await MapLastName(from, to); }
    if (ShouldMapMessage(from, to)) { await MapMessage(from, to); }
    if (ShouldMapEmail(from, to)) { await MapEmail(from, to); }
    if (ShouldMapIsAdmin(from, to)) { await MapIsAdmin(from, to); }

    // Post hooks run after every gated property has been handled, so a hook sees the final mapped
    // state of the target and may overwrite any of it.
    await ProcessPostHooks(from, to);
    return to;
  }


  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Practice</c> property to the <paramref name="to"/> target's <c>PracticeId</c> property.
  /// </summary>
  protected virtual async Task MapPracticeId(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    // The practice summary is turned into a Guid by the shared mapper rather than by a direct
    // copy, passing the target's current PracticeId as the existing value and the target property
    // name as the class name under which the conversion is looked up.
    to.PracticeId = await _mapper.Map<global::SyriTec.DataViewer.Web.Shared.Models.PracticeSummaryModel, Guid>(from: from.Practice, existingObject: to.PracticeId, asClassName: nameof(PracticeUserInviteModel.PracticeId));
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>FirstName</c> property to the <paramref name="to"/> target's <c>FirstName</c> property.
  /// </summary>
  protected virtual Task MapFirstName(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    // Plain reference copy; a null FirstName on the form becomes null on the target.
    to.FirstName = from.FirstName;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>LastName</c> property to the <paramref name="to"/> target's <c>LastName</c> property.
  /// </summary>
  protected virtual Task MapLastName(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    to.LastName = from.LastName;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Message</c> property to the <paramref name="to"/> target's <c>Message</c> property.
  /// </summary>
  protected virtual Task MapMessage(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    to.Message = from.Message;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>Email</c> property to the <paramref name="to"/> target's <c>Email</c> property.
  /// </summary>
  protected virtual Task MapEmail(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    to.Email = from.Email;
    return Task.CompletedTask;
  }

  /// <summary>
  /// Maps the <paramref name="from"/> source's <c>IsAdmin</c> property to the <paramref name="to"/> target's <c>IsAdmin</c> property.
  /// </summary>
  protected virtual Task MapIsAdmin(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    to.IsAdmin = from.IsAdmin;
    return Task.CompletedTask;
  }


  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Practice</c> property can be mapped to the <paramref name="to"/> target's <c>PracticeId</c> property.
  /// </summary>
  protected virtual bool ShouldMapPracticeId(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    // The rule is keyed by the target property name, PracticeId, not by the source property
    // Practice, so rules must be registered under target names.
    return _conditionalPracticeUserInviteModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(PracticeUserInviteModel.PracticeId));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>FirstName</c> property can be mapped to the <paramref name="to"/> target's <c>FirstName</c> property.
  /// </summary>
  protected virtual bool ShouldMapFirstName(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    return _conditionalPracticeUserInviteModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(PracticeUserInviteModel.FirstName));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>LastName</c> property can be mapped to the <paramref name="to"/> target's <c>LastName</c> property.
  /// </summary>
  protected virtual bool ShouldMapLastName(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    return _conditionalPracticeUserInviteModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(PracticeUserInviteModel.LastName));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Message</c> property can be mapped to the <paramref name="to"/> target's <c>Message</c> property.
  /// </summary>
  protected virtual bool ShouldMapMessage(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    return _conditionalPracticeUserInviteModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(PracticeUserInviteModel.Message));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>Email</c> property can be mapped to the <paramref name="to"/> target's <c>Email</c> property.
  /// </summary>
  protected virtual bool ShouldMapEmail(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    return _conditionalPracticeUserInviteModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(PracticeUserInviteModel.Email));
  }

  /// <summary>
  /// Gets whether the <paramref name="from"/> source's <c>IsAdmin</c> property can be mapped to the <paramref name="to"/> target's <c>IsAdmin</c> property.
  /// </summary>
  protected virtual bool ShouldMapIsAdmin(PracticeUserInviteEditModel from, PracticeUserInviteModel to)
  {
    return _conditionalPracticeUserInviteModelPropertyMapping.ShouldMap(from: from, to: to, propertyName: nameof(PracticeUserInviteModel.IsAdmin));
  }
}
