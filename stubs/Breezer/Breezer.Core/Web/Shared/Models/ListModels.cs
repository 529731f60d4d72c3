// Stand-in for the Breezer framework (not served): shared ordering, filtering, paging, document and user models.
using System.ComponentModel;

namespace Breezer.Web.Shared.Models.Ordering
{
    /// <summary>One sort key: a property name of the list model and a direction.</summary>
    public class OrderInfoModel
    {
        public OrderInfoModel()
        {
        }

        public OrderInfoModel(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; set; }

        public ListSortDirection Direction { get; set; }
    }
}

namespace Breezer.Web.Shared.Models.Filtering
{
    /// <summary>Free-text filter; the entity filter models derive from it.</summary>
    public class KeywordsFilterModel
    {
        public string Keywords { get; set; }
    }

    /// <summary>Selects the list overloads that send no filter.</summary>
    public class NoFilterModel
    {
    }
}

namespace Breezer.Web.Shared.Models.Paging
{
    /// <summary>
    /// One page of a list. A request's rangeStart is the index of the first item (inclusive) and
    /// rangeEnd the index after the last (exclusive); TotalCount counts every match of the filter.
    /// </summary>
    public class ListResultModel<T>
    {
        public List<T> Items { get; set; } = new();

        public int TotalCount { get; set; }
    }
}

namespace Breezer.Web.Shared.Models.Documents
{
    /// <summary>A file in transit, streamed rather than sent as JSON.</summary>
    public class DocumentDataModel
    {
        public Stream ContentStream { get; set; }

        public string FileName { get; set; }

        public string MimeType { get; set; }
    }
}

namespace Breezer.Web.Shared.Models.Users
{
    public class UserInfoModel
    {
        public Guid Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }
    }
}
