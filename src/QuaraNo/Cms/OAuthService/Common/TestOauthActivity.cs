/*
 * Activity registered under the label TestOauth, holding an optional app id plus a client id,
 * client secret and redirect URL as plain strings.
 */
using System.Net.Http.Headers;
using System.Web;
using QuaraNo.Cms.Activities;
using QuaraNo.Cms.OAuthServices.Common;

namespace QuaraNo.Cms.OAuthService.Common
{
    [ActivityLabel("TestOauth")]
    public class TestOauthActivity : ActivityBase<TestOauthActivity>
    {
		public uint? FkApp { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string RedirectUrl { get; set; }
    }
}
