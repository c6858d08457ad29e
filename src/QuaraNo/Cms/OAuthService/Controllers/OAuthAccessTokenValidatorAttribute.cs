/*
 * Action filter that lets an action run only when the request carries an access token valid for
 * Scope or, with AllowCookie set, when the request context already has an account. The token is
 * read from the access-token header, then from the query keys accesstoken, access-token and
 * access_token, and the first non-null value wins. Token checks go through the controller's OAuth
 * service, and a valid token replaces the controller's RequestContext. When both checks fail it
 * throws NotAuthorizedException, so the action never runs.
 */
using Microsoft.AspNetCore.Mvc.Filters;
using System.Net.Http.Headers;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.OAuthServices.Common;

namespace QuaraNo.Cms.OAuthService.Controllers
{
    public class OAuthAccessTokenValidatorAttribute : ActionFilterAttribute
    {
        public const string HeaderName = "access-token";
        public string Scope { get; set; }
        public bool AllowCookie { get; set; }
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var webRequest = context.HttpContext.Request;
            var requestContext = context.RequestContext();

            var accessToken =
                webRequest.Headers[HeaderName].AsString() ??
                webRequest.Query["accesstoken"].AsString() ??
                webRequest.Query[HeaderName].AsString() ??
                webRequest.Query["access_token"].AsString()
                ;

            if (AuthorizeAccessToken(requestContext, context, accessToken))
                return;

            if (AuthorizeByCookie(requestContext, context))
                return;

            throw new NotAuthorizedException();
        }

        protected virtual bool AuthorizeAccessToken(CmsRequestContext requestContext, ActionExecutingContext context, string accessToken)
        {
            // Blank or whitespace-only tokens skip the service call and fall through to the cookie
            // check.
            if (!string.IsNullOrEmpty(accessToken.Slim()))
            {
                // A controller that does not implement IOAuthController cannot accept tokens, so
                // only the cookie path remains.
                var controller = context.Controller as IOAuthController;
                if (controller == null) return false;

                var service = controller.GetOAuthService();
                // Scope is passed through as set on the attribute; a null result means the token
                // was rejected.
                var tokenContext = service.ValidateAccessTokenAndCreateContext(requestContext, accessToken, Scope);
                if (tokenContext != null)
                {
                    controller.RequestContext = tokenContext;
                    return true;
                }
            }

            return false;
        }

        protected virtual bool AuthorizeByCookie(CmsRequestContext requestContext, ActionExecutingContext context)
        {
            // Cookie access needs both the attribute opt-in and an account already on the request
            // context.
            return AllowCookie && requestContext.HasAccount();
        }
    }
}
