/*
 * Copies plot ids onto a data page update model. A null source or null Plots gives null PlotsIds,
 * not an empty list.
 */
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Mapping;

public class DataPageListModelToDataPageUpdateModelMappingApplier:
	BaseDataPageListModelToDataPageUpdateModelMappingApplier
{
	protected override Task MapPlotsIds(DataPageListModel from, DataPageUpdateModel to)
	{
		to.PlotsIds = from?.Plots?.Select(x => x.Id)?.ToList();
		return Task.CompletedTask;
	}
}
