/*
 * Records a token request as an activity labelled oauth_request_token. It holds the request model
 * and the optional ids of the session, account, authorization and domain involved.
 */
using QuaraNo.Cms.Activities;

namespace QuaraNo.Cms.OAuthServices
{
    [ActivityLabel("oauth_request_token")]
    public class OAuthRequestTokenActivity : ActivityBase<OAuthRequestTokenActivity>
    {
        public
            RequestTokenModel RequestToken
        { get; set; }

        public 
            uint? FkSession
        { get; set; }

        public 
            uint? FkAccount
        { get; set; }

        public
            uint? FkAuthorization
        { get; set; }

        public
            uint? FkDomain
        { get; set; }


    }
}
