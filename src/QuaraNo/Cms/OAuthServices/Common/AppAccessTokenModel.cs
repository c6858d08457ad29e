/*
 * A nullable pair of a token foreign key and its valid-till date.
 */
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class AppAccessTokenModel
{
    public uint? FkOauthToken { get; set; }

    public DateTime? DateValidTill { get; set; }
}
