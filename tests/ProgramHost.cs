/*
 * Starts the real program on a free loopback port against a fresh temporary SQLite file and seeds
 * it with a domain, accounts in several states, three scopes and an app, so HTTP tests can run end
 * to end. xUnit creates one instance for the "program" collection and shares it among all test
 * classes in that collection. Seeding and test-side SQL each open a new connection and bind
 * positional parameters named $a, $b and so on. Disposal stops the host and removes the database
 * files.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuaraNo.Cms.OAuthServices;
using Xunit;

namespace QuaraNo.Cms.OAuthServices.Tests;

/// <summary>
/// The program host as Program builds it, on a temporary SQLite file, with one domain (127.0.0.1),
/// accounts, scopes and an app limited to two scopes.
/// </summary>
public sealed class ProgramHost : IDisposable
{
    /// <summary>
    /// Every seeded account uses this password, so tests can sign in as any of them.
    /// </summary>
    public const string Password = "secret-pw";
    /// <summary>
    /// A new file name for each fixture keeps runs from sharing data.
    /// </summary>
    public readonly string Database = Path.Combine(Path.GetTempPath(), $"oauth-tests-{Guid.NewGuid():N}.db");
    public readonly IHost Host;
    public readonly Uri BaseAddress;
    /// <summary>
    /// The client id is "client-" followed by 20 hex digits from a new GUID, and the secret is a
    /// full GUID, so each fixture's app has its own credentials.
    /// </summary>
    public readonly string ClientId = "client-" + Guid.NewGuid().ToString("N")[..20];
    public readonly string ClientSecret = "secret-" + Guid.NewGuid().ToString("N");
    public readonly uint AppId;

    public ProgramHost()
    {
        // Port 0 lets the operating system choose a free port, and the connection string argument
        // points the program at the temporary file. The test assembly is added as an application
        // part so its controllers are registered too.
        Host = Program.CreateWebHostBuilder(["--urls", "http://127.0.0.1:0", "--ConnectionStrings:Cms", $"Data Source={Database}"])
            .ConfigureServices(services => services.AddControllers().AddApplicationPart(typeof(ProgramHost).Assembly))
            .Build();
        Host.Start();
        // Since the port is chosen at start, the real address is read from the server's address
        // feature after Start.
        BaseAddress = new Uri(Host.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First());

        // The domain must exist before any account is added, because AddAccount links accounts to
        // the domain with this dns value.
        Sql("INSERT INTO cms_domain (name, dns) VALUES ('Local', '127.0.0.1')");
        AddAccount("admin@example.test", "Ada Admin", "Valid", "Portal,OAuthAdmin");
        AddAccount("user@example.test", "Uma User", "Valid", null);
        AddAccount("locked@example.test", "Lars Locked", "Locked", null);
        AddAccount("change@example.test", "Carla Change", "RequiresPasswordChange", null);
        AddScope("profile.read");
        AddScope("notes.write");
        AddScope("other.scope");
        // The app is limited to two of the three scopes; other.scope is left out so tests can
        // request a scope the app may not have.
        AppId = AddApp("Test client", ClientId, ClientSecret, "profile.read", "notes.write");
    }

    /// <summary>
    /// Stores a hash made in the form the program checks: lowercase hex SHA-256 of salt followed by
    /// password. The first name is the first word of the name. Roles are a comma-separated list, or
    /// null for none, which becomes a database NULL.
    /// </summary>
    public uint AddAccount(string email, string name, string status, string roles, string origin = "Cms")
    {
        const string salt = "salt1234";
        var hash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(salt + Password)));
        var id = Insert("INSERT INTO cms_account (name, first_name, email, password_hash, password_salt, is_active, status, origin, roles) VALUES ($a, $b, $c, $d, $e, 1, $f, $g, $h)",
            name, name.Split(' ')[0], email, hash, salt, status, origin, roles);
        Sql("INSERT INTO cms_account_domain (fk_account, fk_domain) SELECT $a, id FROM cms_domain WHERE dns = '127.0.0.1'", id);
        return id;
    }

    /// <summary>
    /// The scope text also serves as its description, since $a is bound once and used twice.
    /// </summary>
    public uint AddScope(string scope) => Insert("INSERT INTO cms_oauth_scope (description, scope, date_modified) VALUES ($a, $a, datetime('now', 'localtime'))", scope);

    public uint AddApp(string name, string clientId, string secret, params string[] scopes)
    {
        var id = Insert("INSERT INTO cms_oauth_app (description, app_id, app_secret, active, limitation) VALUES ($a, $b, $c, 1, 1)", name, clientId, secret);
        // Scopes are linked by name through INSERT ... SELECT, so a name with no scope row links
        // nothing and raises no error.
        foreach (var scope in scopes) Sql("INSERT INTO cms_oauth_app_scope (fk_cms_oauth_app, fk_cms_oauth_scope) SELECT $a, id FROM cms_oauth_scope WHERE scope = $b", id, scope);
        return id;
    }

    public int Sql(string sql, params object[] values)
    {
        using var connection = Open();
        return Command(connection, sql, values).ExecuteNonQuery();
    }

    /// <summary>
    /// Returns the raw value; SQLite integers come back as long, which is why callers compare with
    /// 0L or convert.
    /// </summary>
    public object Scalar(string sql, params object[] values)
    {
        using var connection = Open();
        return Command(connection, sql, values).ExecuteScalar();
    }

    private uint Insert(string sql, params object[] values)
    {
        using var connection = Open();
        Command(connection, sql, values).ExecuteNonQuery();
        // last_insert_rowid belongs to a connection, so it has to be read on the same connection
        // as the insert.
        return Convert.ToUInt32(Command(connection, "SELECT last_insert_rowid()", []).ExecuteScalar());
    }

    private SqliteConnection Open()
    {
        var connection = new SqliteConnection($"Data Source={Database}");
        connection.Open();
        return connection;
    }

    private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
    {
        var command = connection.CreateCommand();
        command.CommandText = sql;
        // Values bind by position to $a, $b, $c and so on, and null becomes DBNull so that SQL
        // NULL is stored.
        for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("$" + (char)('a' + i), values[i] ?? DBNull.Value);
        return command;
    }

    /// <summary>A client with its own cookies that does not follow redirects; ajax adds the header the ajax actions ask for.</summary>
    public HttpClient Client(bool ajax = true)
    {
        // Separate cookies make each client its own browser session, and with redirects left
        // unfollowed, tests read each Location themselves.
        var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = BaseAddress };
        if (ajax) client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
        return client;
    }

    public void Dispose()
    {
        Host.StopAsync().Wait();
        Host.Dispose();
        // Pooled connections keep the file open, so the pools are cleared before the database and
        // the side files that start with its name are deleted.
        SqliteConnection.ClearAllPools();
        foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(Database) + "*")) File.Delete(file);
    }
}

/// <summary>
/// Binds the collection name to one shared ProgramHost; xUnit runs the tests of a collection one
/// after another.
/// </summary>
[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramHost>
{
}

public static class HttpExtensions
{
    public static async Task<(HttpStatusCode Status, JObject Json)> PostJson(this HttpClient client, string url, object body) =>
        await Read(await client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")));

    public static async Task<(HttpStatusCode Status, JObject Json)> PostForm(this HttpClient client, string url, Dictionary<string, string> form) =>
        await Read(await client.PostAsync(url, new FormUrlEncodedContent(form)));

    public static async Task<(HttpStatusCode Status, JObject Json)> GetJson(this HttpClient client, string url) => await Read(await client.GetAsync(url));

    /// <summary>
    /// Every answer is parsed as a JSON object whatever its status, so error responses must also
    /// carry JSON.
    /// </summary>
    private static async Task<(HttpStatusCode Status, JObject Json)> Read(HttpResponseMessage response) =>
        (response.StatusCode, JObject.Parse(await response.Content.ReadAsStringAsync()));
}
