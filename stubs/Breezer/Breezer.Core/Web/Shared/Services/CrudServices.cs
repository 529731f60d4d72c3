// Stand-in for the Breezer framework (not served): the CRUD service contracts the API clients implement.
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;

namespace Breezer.Web.Shared.Services.Crud;

// Type-parameter order is the update model first, then the edit model.

public interface IDeleteModelService<TUpdateModel>
{
    Task Delete(Guid id);
}

public interface IEditModelCreateService<TEditModel>
{
    Task<TEditModel> CreateEditModel();
}

public interface IEditModelRetrieveService<TEditModel>
{
    Task<TEditModel> GetEditModel(Guid id);

    Task<TEditModel> GetEditModel();
}

public interface IInsertModelService<TUpdateModel, TEditModel>
{
    Task<TEditModel> Insert(TUpdateModel insertModel);
}

public interface IUpdateModelService<TUpdateModel, TEditModel>
{
    Task<TEditModel> Update(Guid id, TUpdateModel updateModel);

    Task<TEditModel> Update(TUpdateModel updateModel);
}

public interface ISelectModelService<TSummaryModel>
{
    Task<ListResultModel<TSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null);
}

public interface IListModelService<TListModel, TFilterModel>
{
    Task<ListResultModel<TListModel>> List(TFilterModel? filter = default, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null);
}

public interface IListItemService<TListModel, TFilterModel>
{
    Task<EntityListItem<TListModel>> ListItem(Guid id, TFilterModel? filter = default);
}

public interface IDisplayModelService<TDisplayModel>
{
    Task<TDisplayModel> Get(Guid id);

    Task<TDisplayModel> Get();
}
