namespace QuaraNo.Cms.OAuthServices
{
    /// <summary>
    /// The authorization request as the client sent it; snake_case names match the OAuth request
    /// parameters.
    /// </summary>
    public class RequestTokenModel
    {
        public string client_id { get; set; }
        public string redirect_uri { get; set; }
        public string response_type { get; set; }
        public List<string> scope { get; set; }
        public string state { get; set; }
        public string access_type { get; set; }
    }
}
