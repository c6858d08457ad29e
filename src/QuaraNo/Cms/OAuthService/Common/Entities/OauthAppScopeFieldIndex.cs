using System.ComponentModel.DataAnnotations;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities;

/// <summary>
/// Refers to OauthScopeFields rather than an app-scope field type.
/// </summary>
[EnumEntityFieldReference(typeof(OauthScopeFields))]
public enum OauthAppScopeFieldIndex
{
    Id = 1,
    FkCmsOauthApp,
    FkCmsOauthScope,
}
