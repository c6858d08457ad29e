/*
 * Field indexes of the entity linking OAuth apps to scopes, numbered from 1 and tied to
 * OauthAppScopeFields.
 */
using System.ComponentModel.DataAnnotations;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities;

[EnumEntityFieldReference(typeof(OauthAppScopeFields))]
public enum OauthAppScopeFieldIndex
{
    Id = 1,
    FkCmsOauthApp,
    FkCmsOauthScope,
}
