/*
 * Field indexes of the OAuth app entity, numbered from 1 and tied to OauthAppFields by attribute.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities;

[EnumEntityFieldReference(typeof(OauthAppFields))]
public enum OauthAppFieldIndex
{
    Id = 1,
    Description,
    AppId,
    AppSecret,
    Active,
    DateCreated,
    DateModified,
    Limitation,
}
