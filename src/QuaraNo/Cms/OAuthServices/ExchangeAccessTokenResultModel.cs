/*
 * Holds the reply to a token exchange: the new access and refresh tokens and an optional expiry
 * time.
 */
using System;

namespace QuaraNo.Cms.OAuthServices
{
    public class ExchangeAccessTokenResultModel
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public
            DateTime? valid_till
        { get; set; }
    }
}
