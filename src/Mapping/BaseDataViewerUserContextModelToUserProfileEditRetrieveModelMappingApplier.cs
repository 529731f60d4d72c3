/*
 * Maps a user context model onto a profile edit-retrieve model one property at a time.
 * ApplyMapping checks Id, Avatar, FirstName, LastName, Email, ReceiveEmailNotifications and
 * TimeZoneId in that order with the injected conditional mapping and awaits each allowed Map
 * method. It then runs post hooks and returns the same target. In this class only
 * ReceiveEmailNotifications and TimeZoneId are actually copied; the other five Map methods do
 * nothing, so copying them takes an override.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;
using System.Threading.Tasks;
using System;
using Breezer.Mapping;

namespace SyriTec.DataViewer.Web.UI.Mapping
{
	public abstract class BaseDataViewerUserContextModelToUserProfileEditRetrieveModelMappingApplier : MappingApplier<DataViewerUserContextModel, UserProfileEditRetrieveModel>
	{
		[Inject]
		public required BreezerMapper _mapper { protected get; init; }
		[Inject]
		public IConditionalPropertyMapping<DataViewerUserContextModel, UserProfileEditRetrieveModel> _conditionalUserProfileEditRetrieveModelPropertyMapping { protected get; init; }
		
		public override async Task<UserProfileEditRetrieveModel?> ApplyMapping(DataViewerUserContextModel? from, UserProfileEditRetrieveModel? to)
		{
			// A null source returns null at once, without running post hooks.
			if (from == null) return null;
			
			// The check still runs for properties whose base Map method is empty, so an override
			// of MapId only takes effect when Id is allowed.
			if (ShouldMapId(from, to))
			{
				await MapId(from, to);
			}
			
			if (ShouldMapAvatar(from, to))
			{
				await MapAvatar(from, to);
			}
			
			if (ShouldMapFirstName(from, to))
			{
				await MapFirstName(from, to);
			}
			
			if (ShouldMapLastName(from, to))
			{
				await MapLastName(from, to);
			}
			
			if (ShouldMapEmail(from, to))
			{
				await MapEmail(from, to);
			}
			
			if (ShouldMapReceiveEmailNotifications(from, to))
			{
				await MapReceiveEmailNotifications(from, to);
			}
			
			if (ShouldMapTimeZoneId(from, to))
			{
				await MapTimeZoneId(from, to);
			}
			
			// Post hooks run after all seven property steps.
			await ProcessPostHooks(from, to);
			
			return to;
		}
		
		// Virtual Mappings
		
		protected virtual Task MapId(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			// Leaves the target's Id as it was; a target holding Id 5 still holds 5 afterwards.
			return Task.CompletedTask;
		}
		
		/// <summary>
		/// Same as MapId: the target's avatar, names and email keep their prior values unless a
		/// subclass overrides these methods.
		/// </summary>
		protected virtual Task MapAvatar(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return Task.CompletedTask;
		}
		
		protected virtual Task MapFirstName(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return Task.CompletedTask;
		}
		
		protected virtual Task MapLastName(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return Task.CompletedTask;
		}
		
		protected virtual Task MapEmail(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return Task.CompletedTask;
		}
		
		protected virtual Task MapReceiveEmailNotifications(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			to.ReceiveEmailNotifications = from.ReceiveEmailNotifications;
			return Task.CompletedTask;
		}
		
		protected virtual Task MapTimeZoneId(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			// Copied as-is; no check here that the identifier names a known time zone.
			to.TimeZoneId = from.TimeZoneId;
			return Task.CompletedTask;
		}
		
		protected virtual bool ShouldMapId(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "Id");
		}
		protected virtual bool ShouldMapAvatar(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "Avatar");
		}
		protected virtual bool ShouldMapFirstName(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "FirstName");
		}
		protected virtual bool ShouldMapLastName(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "LastName");
		}
		protected virtual bool ShouldMapEmail(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "Email");
		}
		protected virtual bool ShouldMapReceiveEmailNotifications(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "ReceiveEmailNotifications");
		}
		protected virtual bool ShouldMapTimeZoneId(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
		{
			return _conditionalUserProfileEditRetrieveModelPropertyMapping.ShouldMap(from, to, "TimeZoneId");
		}
	}
}
