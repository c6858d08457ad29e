using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities;

/// <summary>
/// Lowercase member names. online is 0 and offline is 1.
/// </summary>
public enum OauthTokenAccessType
{
    online = 0,
    offline,
}

/// <summary>
/// Ordinals start at 1. New members belong at the end so the existing indexes keep their numbers.
/// </summary>
[EnumEntityFieldReference(typeof(OauthTokenFields))]
public enum OauthTokenFieldIndex
{
    Id = 1,
    FkApp,
    FkAccount,
    AccessType,
    AccessToken,
    RefreshToken,
    RedirectUrl,
    DateValidTill,
    DateCreated,
    DateModified,
    TokenTimeout,
}
