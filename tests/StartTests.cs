/*
 * Checks that the started program answers an authorize request for an unknown client with a JSON
 * error and status 500, and that its database holds five tables prefixed cms_oauth_.
 */
using System.Net;
using Xunit;

namespace QuaraNo.Cms.OAuthServices.Tests;

[Collection("program")]
public class StartTests(ProgramHost host)
{
    [Fact]
    public async Task StartedProgramAnswersAuthorizeFromTheOAuthController()
    {
        var (status, json) = await host.Client().GetJson("/OAuth/Authorize?client_id=nope&redirect_uri=http://127.0.0.1:9/cb&scope=a&response_type=code&state=s");

        Assert.Equal(HttpStatusCode.InternalServerError, status);
        Assert.Equal("Invalid application", (string)json["Error"]);
        Assert.Equal(5L, host.Scalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name LIKE 'cms_oauth_%'"));
    }
}
