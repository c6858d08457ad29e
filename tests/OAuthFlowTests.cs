/*
 * Walks the browser authorization-code flow, the token exchange and refresh, and the command-line
 * grant against the running program. The helpers chain together: OpenLogin starts an authorize
 * request and reads the login model from the page, SignIn posts credentials to that model's
 * ConfirmUrl, Consent follows on to the consent page, and Exchange and Refresh post to the token
 * endpoint. Because clients never follow redirects, each step reads the Location header or the
 * Redirect field and passes it on. Each test's client keeps its own cookies, and the server ties
 * the login and consent steps to that session.
 */
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuaraNo.Cms.OAuthServices.Tests;

/// <summary>The authorization-code flow, token exchange and refresh, and the command-line grant.</summary>
[Collection("program")]
public class OAuthFlowTests(ProgramHost host)
{
    /// <summary>
    /// The callback is never contacted, since test clients stop at redirects; only the URL is
    /// compared.
    /// </summary>
    private const string RedirectUri = "http://127.0.0.1:9/callback";

    /// <summary>
    /// The scope is inserted unescaped as a comma-separated list, and the fixed state value is what
    /// the redirect assertions expect to see echoed back.
    /// </summary>
    private string AuthorizeUrl(string scope, string clientId = null) =>
        $"/OAuth/Authorize?client_id={clientId ?? host.ClientId}&redirect_uri={Uri.EscapeDataString(RedirectUri)}&scope={scope}&response_type=code&state=st4te";

    /// <summary>The authorization request up to the login page; answers the login model embedded in the page.</summary>
    private async Task<JObject> OpenLogin(HttpClient client, string scope = "profile.read,notes.write")
    {
        var authorize = await client.GetAsync(AuthorizeUrl(scope));
        Assert.Equal(HttpStatusCode.Redirect, authorize.StatusCode);
        var page = await client.GetStringAsync(authorize.Headers.Location);
        // The lazy match stops at the first "};" on one line, so it picks up the login model
        // object that the page assigns in its script.
        return JObject.Parse(Regex.Match(page, @"var login = (\{.*?\});").Groups[1].Value);
    }

    /// <summary>
    /// The Key from the login model links the credentials to the pending authorization request.
    /// </summary>
    private static async Task<(HttpStatusCode Status, JObject Json)> SignIn(HttpClient client, JObject login, string email, string password = ProgramHost.Password) =>
        await client.PostJson((string)login["ConfirmUrl"], new { Key = login["Key"], Email = email, Password = password });

    /// <summary>Runs the request, sign-in and consent for the account and answers the redirect to the client with its code.</summary>
    private async Task<Uri> Consent(HttpClient client, string email, string scope = "profile.read,notes.write", bool confirm = true)
    {
        var (_, signIn) = await SignIn(client, await OpenLogin(client, scope), email);
        var request = await client.GetAsync((string)signIn["Redirect"]);
        // If consent was already given for these scopes, the server redirects straight to the
        // client, and that Location is the answer.
        if (request.StatusCode == HttpStatusCode.Redirect) return request.Headers.Location;

        var page = await request.Content.ReadAsStringAsync();
        var data = ConsentData(page);
        var (_, answer) = await client.PostJson((string)data["ConfirmUrl"], new { Id = data["Id"], Confirm = confirm });
        // Confirming or refusing both answer with the client redirect URL in the JSON.
        return new Uri((string)answer["Redirect"]);
    }

    /// <summary>The consent form's data (Id, ConfirmUrl) from the consent page.</summary>
    private static JObject ConsentData(string page) => JObject.Parse(WebUtility.HtmlDecode(Regex.Match(page, "data-source=\"([^\"]*)\"").Groups[1].Value));

    /// <summary>
    /// Returns the code exactly as it stands in the query string, with no unescaping.
    /// </summary>
    private static string Code(Uri redirect) => Regex.Match(redirect.Query, "code=([^&]+)").Groups[1].Value;

    /// <summary>
    /// The secret defaults to the host app's secret, and redirect_uri must match the one used at
    /// authorize time.
    /// </summary>
    private Task<(HttpStatusCode Status, JObject Json)> Exchange(HttpClient client, string code, string secret = null) =>
        client.PostForm("/OAuth/Token", new() { ["grant_type"] = "authorization_code", ["code"] = code, ["client_id"] = host.ClientId, ["client_secret"] = secret ?? host.ClientSecret, ["redirect_uri"] = RedirectUri });

    /// <summary>
    /// Client credentials are parameters so that a test can present another app's pair with this
    /// token.
    /// </summary>
    private static Task<(HttpStatusCode Status, JObject Json)> Refresh(HttpClient client, JToken token, string clientId, string secret) =>
        client.PostForm("/OAuth/Token", new() { ["grant_type"] = "refresh_token", ["refresh_token"] = (string)token["Data"]!["refresh_token"], ["client_id"] = clientId, ["client_secret"] = secret });

    [Fact]
    public async Task AuthorizationCodeFlowSignsInAsksConsentAndRedirectsWithCode()
    {
        var client = host.Client();
        var email = "flow@example.test";
        host.AddAccount(email, "Flo Flow", "Valid", null);

        var (status, signIn) = await SignIn(client, await OpenLogin(client), email);
        Assert.Equal(HttpStatusCode.OK, status);
        var consent = await client.GetStringAsync((string)signIn["Redirect"]);
        // The consent page lists the requested scopes in the order they were requested.
        Assert.Contains("<li>profile.read</li><li>notes.write</li>", consent);

        var data = ConsentData(consent);
        // A second client starts its own authorize session and then posts the first client's
        // consent id; the server refuses because the consent belongs to another session, and gives
        // no redirect.
        var stranger = host.Client();
        await stranger.GetAsync(AuthorizeUrl("profile.read"));
        var (_, taken) = await stranger.PostJson((string)data["ConfirmUrl"], new { Id = data["Id"], Confirm = true });
        Assert.Equal("Session mismatch", (string)taken["Error"]);
        Assert.Null((string)taken["Redirect"]);

        // The first client's consent was never confirmed, so the full flow runs again and ends at
        // the callback with state and code.
        var redirect = await Consent(client, email);
        Assert.StartsWith(RedirectUri + "?state=st4te&code=", redirect.ToString());
    }

    [Fact]
    public async Task SecondAuthorizationOfTheSameScopesSkipsConsent()
    {
        var client = host.Client();
        var email = "again@example.test";
        host.AddAccount(email, "Al Again", "Valid", null);
        // One full flow, consent and exchange come first, so the second authorization below finds
        // consent for these scopes already given.
        Assert.Equal(HttpStatusCode.OK, (await Exchange(client, Code(await Consent(client, email)))).Status);

        var (_, signIn) = await SignIn(client, await OpenLogin(client), email);
        var request = await client.GetAsync((string)signIn["Redirect"]);

        Assert.Equal(HttpStatusCode.Redirect, request.StatusCode);
        Assert.StartsWith(RedirectUri + "?state=st4te&code=", request.Headers.Location!.ToString());
    }

    [Fact]
    public async Task WrongPasswordIsRefusedWithMessage()
    {
        var client = host.Client();
        var (status, json) = await SignIn(client, await OpenLogin(client), "user@example.test", "wrong");

        Assert.Equal(HttpStatusCode.Unauthorized, status);
        Assert.False((bool)json["Succes"]);
        Assert.Equal("ErrorNotAuthorizedException", (string)json["Error"]);
    }

    [Fact]
    public async Task CancelRedirectsToClientWithCancelled()
    {
        var client = host.Client();
        var login = await OpenLogin(client);

        var (_, json) = await client.PostJson((string)login["CancelUrl"], new { });

        Assert.Equal(RedirectUri + "?error=Cancelled&state=st4te", (string)json["Redirect"]);
    }

    [Fact]
    public async Task ConsentRefusedRedirectsWithCancelled()
    {
        var email = "refuse@example.test";
        host.AddAccount(email, "Ray Refuse", "Valid", null);

        var redirect = await Consent(host.Client(), email, confirm: false);

        Assert.Equal(RedirectUri + "?error=Cancelled&state=st4te", redirect.AbsoluteUri);
    }

    [Fact]
    public async Task CodeIsExchangedOnceAndRefreshReplacesTheAccessToken()
    {
        var client = host.Client();
        var code = Code(await Consent(client, "user@example.test"));
        // The token endpoint takes only POST; the same parameters in a GET query are answered with
        // 405.
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync($"/OAuth/Token?grant_type=authorization_code&code={code}&client_id={host.ClientId}&client_secret={host.ClientSecret}&redirect_uri={Uri.EscapeDataString(RedirectUri)}")).StatusCode);

        var (status, token) = await Exchange(client, code);
        Assert.Equal(HttpStatusCode.OK, status);
        var access = (string)token["Data"]!["access_token"];
        Assert.Equal(64, access.Length);
        // A code works once; a second exchange of it fails.
        Assert.Equal(HttpStatusCode.InternalServerError, (await Exchange(client, code)).Status);

        var (_, refreshed) = await Refresh(client, token, host.ClientId, host.ClientSecret);
        var renewed = (string)refreshed["Data"]!["access_token"];
        Assert.NotEqual(access, renewed);
        // The service is resolved from the running host to check tokens directly: after the
        // refresh the old access token no longer validates and the new one does.
        var service = (OauthService)host.Host.Services.GetService(typeof(OauthService));
        Assert.False(service.ValidateAccessToken(access, "profile.read"));
        Assert.True(service.ValidateAccessToken(renewed, "profile.read"));
    }

    [Fact]
    public async Task ExchangeRefusesWrongSecretOldCodeAndOtherActivities()
    {
        var client = host.Client();
        var code = Code(await Consent(client, "user@example.test"));
        // A wrong client secret is rejected before a token is issued.
        Assert.Equal("Invalid app", (string)(await Exchange(client, code, "wrong-secret")).Json["Error"]);

        // Moves the recorded authorization time of the newest authorization activity 301 seconds
        // into the past, written in round-trip format, after which the exchange reports the
        // authorization as expired.
        host.Sql("UPDATE cms_activity SET data = json_set(data, '$.AuthorizedOn', $a) WHERE id = (SELECT MAX(id) FROM cms_activity WHERE label = 'oauth_authorization')", DateTime.Now.AddSeconds(-301).ToString("o"));
        Assert.Equal("Authorization expired", (string)(await Exchange(client, code)).Json["Error"]);

        var login = await OpenLogin(client);
        // The login request's key is the last path segment of the cancel URL; presenting it as a
        // code is answered with 400 because it is not an authorization.
        var requestKey = Regex.Match((string)login["CancelUrl"], "CancelAuthorize/(.+)$").Groups[1].Value;
        Assert.Equal(HttpStatusCode.BadRequest, (await Exchange(client, requestKey)).Status);
    }

    [Fact]
    public async Task RefreshWithAnotherAppsCredentialsIsRefused()
    {
        var client = host.Client();
        var (_, token) = await Exchange(client, Code(await Consent(client, "user@example.test")));
        // A second app with its own credentials; its pair cannot refresh a token issued to the
        // host app.
        host.AddApp("Other app", "other-client", "other-secret", "profile.read");

        var (_, refreshed) = await Refresh(client, token, "other-client", "other-secret");

        Assert.False((bool)refreshed["Succes"]);
        Assert.Null((string)refreshed["Data"]);
    }

    [Fact]
    public async Task UnknownScopeRedirectsWithErrorAndAppScopeLimitHolds()
    {
        var client = host.Client();
        var unknown = await client.GetAsync(AuthorizeUrl("no.such.scope"));
        // A scope that does not exist is sent back to the client as an error redirect, with the
        // space escaped as %20.
        Assert.Equal(RedirectUri + "?error=Invalid%20scope", unknown.Headers.Location!.AbsoluteUri);

        // other.scope exists but is not among the app's scopes, and the limit only shows at
        // exchange time, where no token is issued.
        var redirect = await Consent(client, "user@example.test", "other.scope");
        var (_, json) = await Exchange(client, Code(redirect));
        Assert.Null((string)json["Data"]);
        Assert.Equal("Exception of type 'QuaraNo.Cms.OAuthServices.Common.OAuthInvalidScopeException' was thrown.", (string)json["Error"]);
    }

    [Fact]
    public async Task CommandLineGrantAnswersCodeAndMapsAccountStatus()
    {
        var client = host.Client(ajax: false);
        // The command-line grant takes the user's credentials in the same JSON body as the
        // authorize parameters and answers with JSON, with no pages or redirects.
        object Body(string user, string password = ProgramHost.Password) => new { client_id = host.ClientId, redirect_uri = RedirectUri, scope = "profile.read", response_type = "code", state = "cli", username = user, password };

        var (status, json) = await client.PostJson("/OAuth/AuthorizeCli", Body("user@example.test"));
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("cli", (string)json["Data"]!["state"]);
        Assert.Equal(HttpStatusCode.OK, (await Exchange(client, (string)json["Data"]!["code"])).Status);

        // Account states map to distinct 401 messages: a locked account, one that must change its
        // password, and a wrong password.
        Assert.Equal((HttpStatusCode.Unauthorized, "Account locked out"), await Error("locked@example.test"));
        Assert.Equal((HttpStatusCode.Unauthorized, "Password is required to be changed"), await Error("change@example.test"));
        Assert.Equal((HttpStatusCode.Unauthorized, "Authentication failed"), await Error("user@example.test", "wrong"));

        async Task<(HttpStatusCode, string)> Error(string user, string password = ProgramHost.Password)
        {
            var (code, answer) = await client.PostJson("/OAuth/AuthorizeCli", Body(user, password));
            return (code, (string)answer["Error"]);
        }
    }
}
