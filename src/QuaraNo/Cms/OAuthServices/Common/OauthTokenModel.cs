/*
 * Projection of an OAuth token that draws fields from three entities: the token itself, the linked
 * account and the token-scope link. Token fields give the app, account, access type, tokens,
 * redirect URL and dates, while the link's FkScope values become the Scopes list.
 */
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OauthTokenModel
{
    [EntityProjector(true)]
    [OauthTokenField(OauthTokenFieldIndex.Id)]
    public uint? Id { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.FkApp)]
    public uint? FkApp { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.FkAccount)]
    public uint? FkAccount { get; set; }

    /// <summary>
    /// Name is mapped to AccountFieldIndex.FirstName, so it holds only the account's first name.
    /// </summary>
    [AccountField(AccountFieldIndex.FirstName)]
    public string Name { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.AccessType)]
    public OauthTokenAccessType? AccessType { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.AccessToken)]
    public string AccessToken { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.RefreshToken)]
    public string RefreshToken { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.RedirectUrl)]
    public string RedirectUrl { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.DateValidTill)]
    public DateTime? DateValidTill { get; set; }

    [OauthTokenField(OauthTokenFieldIndex.DateCreated)]
    public DateTime? DateCreated { get; set; }

    /// <summary>
    /// Scopes holds scope ids; OAuthAdminController.AppsTokensDetails matches them against
    /// AvailableScopes to send full scope records.
    /// </summary>
    [OauthTokenScopeField(OauthTokenScopeFieldIndex.FkScope)]
    public List<uint> Scopes { get; set; }
}

/// <summary>
/// OauthTokenViewModel adds no members and is the request-body type for the token detail and delete
/// actions.
/// </summary>
public class OauthTokenViewModel : OauthTokenModel
{
}
