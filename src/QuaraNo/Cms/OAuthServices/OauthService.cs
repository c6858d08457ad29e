using QuaraNo.Cms.Common;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices
{
    /// <summary>
    /// Contract for registering scopes, turning a user's consent into an access token, and checking
    /// access tokens against scopes.
    /// </summary>
    public partial interface OauthService
    {
        /// <summary>
        /// Returns true only when an active app holds exactly one live token that matches the
        /// access token and carries the scope.
        /// </summary>
        bool ValidateAccessToken(string accessToken, string scope);
        bool ValidateAccessToken(string accessToken, string[] scope);

        /// <summary>
        /// This will create a authorization session where user must verify by login with account. When a user accept an app in portal the activation will be set at
        /// completed.
        /// </summary>
        /// <param name="request">The oauth request</param>
        /// <param name="requestContext"></param>
        /// <returns></returns>
        OAuthAuthorizationActivity CreateAuthorizationToken(RequestTokenModel request, CmsRequestContext requestContext);
        ExchangeAccessTokenResultModel ExchangeAccessToken(OAuthAuthorizationActivity activity, string clientSecret);

        /// <summary>
        /// Throws when the token does not cover the scope, and returns a context bound to the
        /// token's account.
        /// </summary>
        CmsRequestContext ValidateAccessTokenAndCreateContext(CmsRequestContext stack, string accessToken, string scope);
        bool RegisterScope(string scopeName);
        bool RegisterScope(EntityHelper entityHelper, string scopeName);
    }
}
