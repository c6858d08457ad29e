/*
 * Projection model for an OAuth app, in which each property is bound by attribute to an entity
 * field so the ORM projector can fill it from a query.
 */
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OauthAppModel
{
    [EntityProjector(true)]
    [OauthAppField(OauthAppFieldIndex.Id)]
    public uint? Id { get; set; }

    [OauthAppField(OauthAppFieldIndex.Active)]
    public bool? Active { get; set; }

    [OauthAppField(OauthAppFieldIndex.Description)]
    public string Description { get; set; }

    [OauthAppField(OauthAppFieldIndex.Limitation)]
    public OAuthAppLimition? Limitation { get; set; }

    [OauthAppField(OauthAppFieldIndex.AppId)]
    public string AppId { get; set; }

    [OauthAppField(OauthAppFieldIndex.AppSecret)]
    public string AppSecret { get; set; }

    /// <summary>
    /// Scope collects FkCmsOauthScope values from the app-scope link entity, so one app yields a
    /// list of scope ids.
    /// </summary>
    [OauthAppScopeField(OauthAppScopeFieldIndex.FkCmsOauthScope)]
    public List<uint> Scope { get; set; }

    /// <summary>
    /// Tokens is filled with the nested token projections for the app.
    /// </summary>
    [EntityProjector]
    public List<OauthTokenModel> Tokens { get; set; }
}

/// <summary>
/// OauthAppViewModel adds no members; the admin controller binds its request bodies to it.
/// </summary>
public class OauthAppViewModel : OauthAppModel
{
}
