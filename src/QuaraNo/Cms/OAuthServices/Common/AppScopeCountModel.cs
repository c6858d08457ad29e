/*
 * Holds a scope count for an app and token foreign key.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class AppScopeCountModel
{
    public uint? FkApp { get; set; }

    public uint? FkToken { get; set; }

    public int ScopeCount { get; set; }
}
