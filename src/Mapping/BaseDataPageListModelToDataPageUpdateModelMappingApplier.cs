/*
 * Maps a data-page list model onto an update model one property at a time. ApplyMapping asks the
 * injected conditional mapping about Name, IsReadOnly, PageType, PlotsIds and Id in that order,
 * and for each one allowed awaits the matching virtual Map method. Post hooks then run and the
 * same target object is returned. Subclasses change a single property by overriding its Should or
 * Map method.
 */
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;
using Breezer.Mapping;
using System.Threading.Tasks;
using System;

namespace SyriTec.DataViewer.Web.UI.Mapping
{
	public abstract class BaseDataPageListModelToDataPageUpdateModelMappingApplier : MappingApplier<DataPageListModel, DataPageUpdateModel>
	{
		[Inject]
		public required BreezerMapper _mapper { protected get; init; }
		[Inject]
		public IConditionalPropertyMapping<DataPageListModel, DataPageUpdateModel> _conditionalDataPageUpdateModelPropertyMapping { protected get; init; }
		
		public override async Task<DataPageUpdateModel?> ApplyMapping(DataPageListModel? from, DataPageUpdateModel? to)
		{
			// A null source yields null even when a target is given, and post hooks are skipped.
			if (from == null) return null;
			
			// The target is not null-checked; each Map method writes into it, so it must be
			// non-null whenever a property is allowed.
			if (ShouldMapName(from, to))
			{
				await MapName(from, to);
			}
			
			if (ShouldMapIsReadOnly(from, to))
			{
				await MapIsReadOnly(from, to);
			}
			
			if (ShouldMapPageType(from, to))
			{
				await MapPageType(from, to);
			}
			
			if (ShouldMapPlotsIds(from, to))
			{
				await MapPlotsIds(from, to);
			}
			
			if (ShouldMapId(from, to))
			{
				await MapId(from, to);
			}
			
			// Runs after every property step, so hooks see the target as mapped.
			await ProcessPostHooks(from, to);
			
			return to;
		}
		
		// Virtual Mappings
		
		protected virtual Task MapName(DataPageListModel from, DataPageUpdateModel to)
		{
			to.Name = from.Name;
			return Task.CompletedTask;
		}
		
		protected virtual Task MapIsReadOnly(DataPageListModel from, DataPageUpdateModel to)
		{
			to.IsReadOnly = from.IsReadOnly;
			return Task.CompletedTask;
		}
		
		protected virtual Task MapPageType(DataPageListModel from, DataPageUpdateModel to)
		{
			to.PageType = from.PageType;
			return Task.CompletedTask;
		}
		
		protected virtual async Task MapPlotsIds(DataPageListModel from, DataPageUpdateModel to)
		{
			// The only step not copied directly: Plots goes through the shared mapper into the
			// PlotsIds type, given the current PlotsIds and the property name.
			to.PlotsIds = await _mapper.Map(from.Plots, to.PlotsIds, nameof(to.PlotsIds));
		}
		
		protected virtual Task MapId(DataPageListModel from, DataPageUpdateModel to)
		{
			to.Id = from.Id;
			return Task.CompletedTask;
		}
		
		protected virtual bool ShouldMapName(DataPageListModel from, DataPageUpdateModel to)
		{
			// Property names are passed as string literals, so they must match what the
			// conditional mapping expects.
			return _conditionalDataPageUpdateModelPropertyMapping.ShouldMap(from, to, "Name");
		}
		protected virtual bool ShouldMapIsReadOnly(DataPageListModel from, DataPageUpdateModel to)
		{
			return _conditionalDataPageUpdateModelPropertyMapping.ShouldMap(from, to, "IsReadOnly");
		}
		protected virtual bool ShouldMapPageType(DataPageListModel from, DataPageUpdateModel to)
		{
			return _conditionalDataPageUpdateModelPropertyMapping.ShouldMap(from, to, "PageType");
		}
		protected virtual bool ShouldMapPlotsIds(DataPageListModel from, DataPageUpdateModel to)
		{
			return _conditionalDataPageUpdateModelPropertyMapping.ShouldMap(from, to, "PlotsIds");
		}
		protected virtual bool ShouldMapId(DataPageListModel from, DataPageUpdateModel to)
		{
			return _conditionalDataPageUpdateModelPropertyMapping.ShouldMap(from, to, "Id");
		}
	}
}
