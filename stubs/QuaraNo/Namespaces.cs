// Stand-in for the maker's framework: namespaces that the module's files import but take no type from.
// Each holds one marker type so that the imports resolve.

namespace QuaraNo.Cms.Actions.ModuleActions
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Common.Models
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Compare
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Converters
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Converters.KeyValueConverters
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.CustomApex
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.CustomApex.Finishers.ApplyFinisher
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.CustomApex.Finishers.CalculatePriceFinishers
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.CustomApex.Preloaders.ApplyPreloader
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.CustomApex.Preloaders.CalculatePricePreloaders
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Extensions
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Extensions.RequestContext
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Finishers
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Finishers.DefaultContentFinishers
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Html.helpers
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.IdentityEx.Entities
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Interfaces
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Languages
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.MediaGallery
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Models
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Mvc
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Navigation
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Account.Role
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Content
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Content.Content
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Language
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Offline
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Offline.DataProtectors
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Portal.Settings
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Requests
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Schema
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Serialization
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Cms.Services
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Collections
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Convert
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Extensions
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Interfaces
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Tree
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Uri
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Common.Uri.Reference
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.Configuration
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.DynamicQuery
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.Entity
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.Fields
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.Persistence.DataAccess
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.Sql
{
    internal class NamespaceMarker
    {
    }
}

namespace QuaraNo.Orm.Sql.Clauses
{
    internal class NamespaceMarker
    {
    }
}
