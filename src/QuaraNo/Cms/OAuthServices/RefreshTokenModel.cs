/*
 * Refresh-token payload holding optional app, account and token keys under the one-letter JSON
 * names a, u and t.
 */
using Newtonsoft.Json;

namespace QuaraNo.Cms.OAuthServices
{
    public class RefreshTokenModel
    {
        [JsonProperty("a")]
        public uint? FkApp { get; set; }
        [JsonProperty("u")]
        public uint? FkAccount { get; set; }

        [JsonProperty("t")]
        public uint? FkToken { get; set; }

    }

}
