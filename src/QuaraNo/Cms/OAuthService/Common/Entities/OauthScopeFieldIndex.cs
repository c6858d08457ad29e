/*
 * Field indexes of the OAuth scope entity, numbered from 1, tied to OauthScopeFields.
 */
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities;

[EnumEntityFieldReference(typeof(OauthScopeFields))]
public enum OauthScopeFieldIndex
{
    Id = 1,
    Description,
    Scope,
    DateModified,
}
