/*
 * Records one OAuth authorization as an activity logged under the label oauth_authorization. It
 * holds the app, account and token ids, the time of authorization and the token request model, all
 * optional.
 */
using System;

using QuaraNo.Cms.Activities;

namespace QuaraNo.Cms.OAuthServices
{
    [ActivityLabel("oauth_authorization")]
    public class OAuthAuthorizationActivity : ActivityBase<OAuthAuthorizationActivity>
    {
        public 
            uint? FkApp
        { get; set; }

        public 
            uint? FkAccount
        { get; set; }

        public
            uint? FkOauthToken
        { get; set; }

        public
            DateTime? AuthorizedOn
        { get; set; }

        public
            RequestTokenModel request
        { get; set; }

    }
}
