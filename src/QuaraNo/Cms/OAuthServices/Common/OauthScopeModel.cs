/*
 * Projection of a scope entity: its id, description and scope string, each bound to a field index
 * through OauthScopeField.
 */
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OauthScopeModel
{
    [EntityProjector(true)]
    [OauthScopeField(OauthScopeFieldIndex.Id)]
    public uint? Id { get; set; }

    [OauthScopeField(OauthScopeFieldIndex.Description)]
    public string Description { get; set; }

    [OauthScopeField(OauthScopeFieldIndex.Scope)]
    public string Scope { get; set; }
}
