/*
 * Tests that actions guarded by the access-token validators run as the token's account only when
 * the token carries the required scope, has not expired and belongs to an active app, and that the
 * OauthService calls register scopes and apps and check tokens. NotesController is the protected
 * module: each test mints tokens through the service for an account found by email, then calls the
 * controller over the shared host's HTTP client. All tests share the "program" collection's host
 * and database, so every test creates the tokens and apps it needs instead of relying on rows left
 * by others.
 */
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using QuaraNo.Cms.Activities;
using QuaraNo.Cms.OAuthService.Common;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthService.Controllers;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Cms.OAuthServices.Controllers;
using QuaraNo.Orm.Entities;
using Xunit;

namespace QuaraNo.Cms.OAuthServices.Tests;

/// <summary>A calling module's API, protected by the access-token validators.</summary>
public class NotesController(CmsRequestContext requestContext, IServiceProvider services, ICmsActivitiesService activitiesService)
    : CmsApiControllerBase<SimpleOauthService>(requestContext, services, activitiesService)
{
    /// <summary>
    /// Returns the name of the account and the description of the app that the token resolves to;
    /// the first test reads both back from the JSON.
    /// </summary>
    [OAuthAccessTokenValidator(Scope = "profile.read")]
    public IActionResult Profile() => Json(new { RequestContext.Account.Name, App = RequestContext.OAuthApp().Description });

    /// <summary>
    /// AllowCookie lets a signed-in session stand in for a token: the cookie test expects 200 here
    /// but 401 on Profile with the same client.
    /// </summary>
    [OAuthAccessTokenValidator(Scope = "profile.read", AllowCookie = true)]
    public IActionResult ProfileOrCookie() => Json(new { RequestContext.Account.Name });

    /// <summary>
    /// The same scope rule under the other attribute name: the tests expect a profile.read token to
    /// pass here and a notes.write token to be refused, as on Profile.
    /// </summary>
    [OAuthaccessTokenValidator(Scope = "profile.read")]
    public IActionResult Legacy() => Json(new { RequestContext.Account.Name });
}

/// <summary>Access-token checks on other modules' actions and the service calls.</summary>
[Collection("program")]
public class AccessTokenTests(ProgramHost host)
{
    /// <summary>
    /// Resolved from the shared host on each access; the registration test checks that
    /// UseOAuthServices hands over this same instance.
    /// </summary>
    private OauthService Service => host.Host.Services.GetRequiredService<OauthService>();

    /// <summary>
    /// Looks up the account id by email with a raw query, loads the app (host.AppId unless fkApp is
    /// given) and asks the service for an offline token holding one scope, returning only the
    /// access-token string.
    /// </summary>
    private string CreateToken(string scope, string email = "user@example.test", uint? fkApp = null)
    {
        var account = Convert.ToUInt32(host.Scalar("SELECT id FROM cms_account WHERE email = $a", email));
        using var entityHelper = EntityHelper.Create();
        var app = entityHelper.FetchEntity<OauthAppEntity>(OauthAppFields.Id == (fkApp ?? host.AppId));
        return Service.CreateAccessToken(entityHelper, app, account, "http://127.0.0.1:9/cb", OauthTokenAccessType.offline, [scope]).AccessToken;
    }

    /// <summary>
    /// Sends the token in the access-token header, or no header when token is null, and returns
    /// only the status code.
    /// </summary>
    private async Task<HttpStatusCode> Call(string url, string token)
    {
        var client = host.Client(ajax: false);
        if (token is not null) client.DefaultRequestHeaders.Add("access-token", token);
        return (await client.GetAsync(url)).StatusCode;
    }

    [Fact]
    public async Task ProtectedActionRunsAsTheTokensAccountAndSlidesTheExpiry()
    {
        var token = CreateToken("profile.read");
        // Moves the expiry to one hour ahead, so the later check that it lies more than 29 days
        // ahead shows that the call pushed it forward. The format matches the text that the query
        // at 671 parses back.
        host.Sql("UPDATE cms_oauth_token SET date_valid_till = $a WHERE access_token = $b", DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss.fffffff"), token);

        // Here the token goes in the access_token query parameter; Call sends it as a header, so
        // both ways are covered.
        var response = await host.Client(ajax: false).GetStringAsync($"/Notes/Profile?access_token={token}");

        Assert.Equal("Uma User", (string)JObject.Parse(response)["Name"]);
        Assert.Equal("Test client", (string)JObject.Parse(response)["App"]);
        var validTill = DateTime.Parse((string)host.Scalar("SELECT date_valid_till FROM cms_oauth_token WHERE access_token = $a", token));
        Assert.True(validTill > DateTime.Now.AddDays(29));
        Assert.Equal(HttpStatusCode.OK, await Call("/Notes/Legacy", token));
    }

    [Fact]
    public async Task MissingOtherScopeExpiredAndInactiveAppTokensAreRefused()
    {
        // No token and no sign-in on this client, so the call is refused.
        Assert.Equal(HttpStatusCode.Unauthorized, await Call("/Notes/Profile", null));
        // A token for another scope is refused under both attribute names.
        Assert.Equal(HttpStatusCode.Unauthorized, await Call("/Notes/Profile", CreateToken("notes.write")));
        Assert.Equal(HttpStatusCode.Unauthorized, await Call("/Notes/Legacy", CreateToken("notes.write")));

        var expired = CreateToken("profile.read");
        // Expiry one minute in the past.
        host.Sql("UPDATE cms_oauth_token SET date_valid_till = $a WHERE access_token = $b", DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss.fffffff"), expired);
        Assert.Equal(HttpStatusCode.Unauthorized, await Call("/Notes/Profile", expired));

        var app = host.AddApp("Inactive app", "inactive-client", "inactive-secret", "profile.read");
        var inactive = CreateToken("profile.read", fkApp: app);
        // The service still accepts the token on its own, so the 401 after deactivation comes from
        // the app being inactive, not from the token.
        Assert.True(Service.ValidateAccessToken(inactive, "profile.read"));
        host.Sql("UPDATE cms_oauth_app SET active = 0 WHERE id = $a", app);
        Assert.Equal(HttpStatusCode.Unauthorized, await Call("/Notes/Profile", inactive));
    }

    [Fact]
    public async Task AllowCookieLetsASignedInSessionThrough()
    {
        var client = host.Client(ajax: false);
        // Signs in through the form post; the next two calls reuse this client.
        await client.PostAsync("/PortalAccount/SignIn", new FormUrlEncodedContent(new Dictionary<string, string> { ["Email"] = "user@example.test", ["Password"] = ProgramHost.Password }));

        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/Notes/ProfileOrCookie")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/Notes/Profile")).StatusCode);
    }

    [Fact]
    public void ServiceCallsRegisterScopesAndAppsAndCheckTokens()
    {
        OauthService registered = null;
        // The callback given to UseOAuthServices receives the service, which must be the instance
        // the container resolves.
        new ApplicationBuilder(host.Host.Services).UseOAuthServices(service => registered = service);
        Assert.Same(Service, registered);

        Assert.True(Service.RegisterScope("module.scope"));
        var calls = 0;
        // The factory counts its calls: asking again for the same name returns the same ClientId
        // without running the factory, so calls stays 1.
        var app = Service.GetOrCreateApp("Module app", () => { calls++; return ["module.scope"]; });
        Assert.Equal(app.ClientId, Service.GetOrCreateApp("Module app", () => { calls++; return ["module.scope"]; }).ClientId);
        Assert.Equal(1, calls);
        Assert.NotNull(Service.CreateApp("Single scope app", "module.scope").ClientSecret);

        var token = CreateToken("module.scope", fkApp: app.Id);
        // Passes with a list that holds the scope in another casing and exactly as written, and
        // fails for a scope the token lacks.
        Assert.True(Service.ValidateAccessToken(token, ["Module.SCOPE", "module.scope"]));
        Assert.False(Service.ValidateAccessToken(token, "profile.read"));
        // Updating the token moves its validity to more than 29 days ahead.
        Assert.True(Service.UpdateAccessToken(token).DateValidTill > DateTime.Now.AddDays(29));
    }
}
