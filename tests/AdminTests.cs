/*
 * Drives the administration endpoints for OAuth apps and tokens through HTTP and checks the JSON
 * answers and the database rows they leave behind. Each test signs in through the portal form on a
 * client of its own, so the session cookie stays with that client, then posts JSON to the admin
 * actions. Most checks pair an HTTP answer with a direct SQL count on the shared test database.
 * The app, scope and account rows that ProgramHost seeds are reused throughout.
 */
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuaraNo.Cms.OAuthServices.Tests;

/// <summary>The admin screens for apps and tokens, for an account with the roles Portal and OAuthAdmin.</summary>
[Collection("program")]
public class AdminTests(ProgramHost host)
{
    /// <summary>
    /// Posts the portal sign-in form and expects a redirect as the sign of success. The session
    /// cookie stays in the returned client's container, so later calls on it are authenticated as
    /// that account. The ajax flag defaults to true because the JSON admin actions ask for the ajax
    /// header.
    /// </summary>
    private async Task<HttpClient> SignedIn(string email = "admin@example.test", bool ajax = true)
    {
        var client = host.Client(ajax);
        var response = await client.PostAsync("/PortalAccount/SignIn", new FormUrlEncodedContent(new Dictionary<string, string> { ["Email"] = email, ["Password"] = ProgramHost.Password }));
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        return client;
    }

    /// <summary>
    /// Casts each item's Id to uint so the list can be compared with row ids such as host.AppId.
    /// </summary>
    private static uint[] Ids(JToken list) => list.Select(t => (uint)t["Id"]).ToArray();

    /// <summary>
    /// SQLite hands back integers as long, so the id is converted to the uint that the admin JSON
    /// uses.
    /// </summary>
    private uint ScopeId(string scope) => Convert.ToUInt32(host.Scalar("SELECT id FROM cms_oauth_scope WHERE scope = $a", scope));

    [Fact]
    public async Task RequestsWithoutTheAdminRolesAreRefused()
    {
        // Neither an anonymous page request nor a signed-in account without the admin roles gets
        // through; both are answered with 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await host.Client(ajax: false).GetAsync("/OAuthAdmin/Apps")).StatusCode);
        var user = await SignedIn("user@example.test");
        Assert.Equal(HttpStatusCode.Unauthorized, (await user.PostJson("/OAuthAdmin/AppOverview", new { })).Status);
    }

    [Fact]
    public async Task AppsPageRendersTheFormsAndListsApps()
    {
        var page = await (await SignedIn(ajax: false)).GetStringAsync("/OAuthAdmin/Apps");
        Assert.Contains("<script src=\"/cms/jquery.js\"></script>", page);
        Assert.Contains("id=\"tplAppTokenCreate\"", page);
        Assert.Contains("/OAuthAdmin/SearchAccounts", page);

        // The overview is paged from page 0, and the host's seeded app must appear on the first
        // page of 50.
        var (_, list) = await (await SignedIn()).PostJson("/OAuthAdmin/AppOverview", new { Page = 0, PageSize = 50 });
        Assert.Contains(host.AppId, Ids(list["Data"]!));
    }

    [Fact]
    public async Task AppLifecycleWithTokens()
    {
        var client = await SignedIn();
        uint read = ScopeId("profile.read"), write = ScopeId("notes.write");
        var account = Convert.ToUInt32(host.Scalar("SELECT id FROM cms_account WHERE email = 'user@example.test'"));

        var (_, created) = await client.PostJson("/OAuthAdmin/AppDetailsSave", new { Description = "Admin made", Scope = new[] { read, write } });
        var app = created["Data"]!;
        // Sorting by "equals read", descending, puts read first whatever order the server returns,
        // e.g. [write, read] becomes [read, write], so only the set of scopes is compared.
        Assert.Equal(new[] { read, write }, app["Scope"]!.Select(s => (uint)s).OrderByDescending(s => s == read));
        Assert.Equal(32, ((string)app["AppId"]).Length);

        Assert.True((bool)(await client.PostJson("/OAuthAdmin/AppTokenCreate", new { FkApp = app["Id"], FkAccount = account, Scopes = new[] { read, write } })).Json["Succes"]);
        var (_, tokens) = await client.PostJson("/OAuthAdmin/AppsTokensOverview", new { FkApp = app["Id"] });
        var token = tokens["Data"]!.Single();
        // The token lists the account's first name, which is the first word of the name AddAccount
        // stored.
        Assert.Equal("Uma", (string)token["Name"]);

        var (_, details) = await client.PostJson("/OAuthAdmin/AppsTokensDetails", new { Id = token["Id"], FkApp = app["Id"] });
        Assert.Equal((string)token["AccessToken"], (string)details["Data"]!["AccessToken"]);
        Assert.Equal(new[] { "notes.write", "profile.read" }, details["FormData"]!["Scope"]!.Select(s => (string)s["Scope"]).Order());
        // The same token id asked for under another app is refused, so the details lookup is bound
        // to the app as well as the id.
        Assert.False((bool)(await client.PostJson("/OAuthAdmin/AppsTokensDetails", new { Id = token["Id"], FkApp = host.AppId })).Json["Succes"]);

        // Saving with an Id edits the app: its generated id and secret stay the same, and
        // narrowing the app to one scope also narrows the scopes of the token it already has.
        var (_, edited) = await client.PostJson("/OAuthAdmin/AppDetailsSave", new { Id = app["Id"], Description = "Admin made", Scope = new[] { read } });
        Assert.Equal((string)app["AppId"], (string)edited["Data"]!["AppId"]);
        Assert.Equal((string)app["AppSecret"], (string)edited["Data"]!["AppSecret"]);
        Assert.Equal(new[] { read }, edited["Data"]!["Scope"]!.Select(s => (uint)s));
        Assert.Equal(new[] { read }, edited["Data"]!["Tokens"]!.Single()["Scopes"]!.Select(s => (uint)s));

        var (_, opened) = await client.PostJson("/OAuthAdmin/AppsDetails", new { Id = app["Id"] });
        Assert.Equal("Admin made", (string)opened["Data"]!["Description"]);

        // Deleting the app removes its tokens and their scope links, and afterwards the app can no
        // longer be opened.
        Assert.True((bool)(await client.PostJson("/OAuthAdmin/AppDelete", new { Id = app["Id"] })).Json["Succes"]);
        Assert.Equal(0L, host.Scalar("SELECT COUNT(*) FROM cms_oauth_token WHERE fk_app = $a", (uint)app["Id"]));
        Assert.Equal(0L, host.Scalar("SELECT COUNT(*) FROM cms_oauth_token_scope WHERE fk_token = $a", (uint)token["Id"]));
        Assert.False((bool)(await client.PostJson("/OAuthAdmin/AppsDetails", new { Id = app["Id"] })).Json["Succes"]);
    }

    [Fact]
    public async Task TokenDeleteRemovesTheTokenAndItsScopes()
    {
        var client = await SignedIn();
        var account = Convert.ToUInt32(host.Scalar("SELECT id FROM cms_account WHERE email = 'admin@example.test'"));
        await client.PostJson("/OAuthAdmin/AppTokenCreate", new { FkApp = host.AppId, FkAccount = account, Scopes = new[] { ScopeId("profile.read") } });
        // The newest row is taken to be the one just made; this works because tests in this
        // collection do not run at the same time.
        var token = Convert.ToUInt32(host.Scalar("SELECT MAX(id) FROM cms_oauth_token"));

        Assert.True((bool)(await client.PostJson("/OAuthAdmin/AppTokenDelete", new { Id = token })).Json["Succes"]);

        Assert.Equal(0L, host.Scalar("SELECT COUNT(*) FROM cms_oauth_token_scope WHERE fk_token = $a", token));
        Assert.Equal(0L, host.Scalar("SELECT COUNT(*) FROM cms_oauth_token WHERE id = $a", token));
    }

    [Fact]
    public async Task SearchAccountsFiltersByWordsEmailDomainAndOrigin()
    {
        var client = await SignedIn();
        host.AddAccount("ann.smith@example.test", "Ann Smith", "Valid", null);
        host.AddAccount("bob.jones@example.test", "Bob Jones", "Valid", null);
        host.AddAccount("app.account@example.test", "Ann Oauth", "Valid", null, origin: "OAuth");
        // The result is a domain id beyond the number of domains; with one domain it is 101, so no
        // account is linked to it.
        var other = Convert.ToUInt32(host.Scalar("SELECT COUNT(*) FROM cms_domain")) + 100;

        async Task<string[]> Search(string query, params uint[] domains)
        {
            var (_, json) = await client.PostJson("/OAuthAdmin/SearchAccounts", new { Filter = new { Query = query, FkDomain = domains } });
            return json["Data"]!.Select(a => (string)a["Email"]).ToArray();
        }

        // Each word of the query matches any account whose name contains it, so "smith jones"
        // finds both accounts.
        Assert.Equal(new[] { "ann.smith@example.test", "bob.jones@example.test" }, await Search("smith jones"));
        // A whole email matches after surrounding spaces are trimmed and case is ignored, whereas
        // a bare fragment of an email matches nothing.
        Assert.Equal(new[] { "bob.jones@example.test" }, await Search(" BOB.JONES@example.test "));
        Assert.Empty(await Search("bob.jones"));
        // The account with origin OAuth is left out even though its name contains "ann", and
        // filtering by domain 1 keeps the Cms account.
        Assert.Equal(new[] { "ann.smith@example.test" }, await Search("ann", 1));
        Assert.Empty(await Search("ann", other));
    }
}
