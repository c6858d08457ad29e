/*
 * Carries a request to exchange a code for tokens, using snake_case names that match the standard
 * OAuth 2.0 token request parameters.
 */
namespace QuaraNo.Cms.OAuthServices
{
    public class ExchangeAccessTokenModel
    {
        public string client_id { get; set; }
        public string redirect_uri { get; set; }
        public string client_secret { get; set; }
        public string code { get; set; }
        public string grant_type { get; set; }
    }
}
