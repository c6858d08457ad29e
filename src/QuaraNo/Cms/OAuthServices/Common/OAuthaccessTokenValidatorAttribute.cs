/*
 * Guards controller actions by requiring a valid access token before they run. The token comes
 * from the header or a query parameter and is checked by the controller's own OAuth service
 * against Scope. Any failure throws NotAuthorizedException.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using QuaraNo.Cms.Common;


namespace QuaraNo.Cms.OAuthServices.Common
{
    public class OAuthaccessTokenValidatorAttribute : ActionFilterAttribute
    {
        public const string HeaderName = "access-token";
        public string Scope { get; set; }
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var request = context.HttpContext.Request;
            
            var requestContext = context.RequestContext();

            // The header is tried first, then the accesstoken query parameter, then access_token.
            var accessToken = request.Headers[HeaderName].AsString() ?? request.Query["accesstoken"].AsString() ?? request.Query["access_token"].AsString();
            if(string.IsNullOrEmpty(accessToken))
            {
                throw new NotAuthorizedException();
            }

            // Only controllers implementing IOAuthController can supply the OAuth service.
            var controller = context.Controller as IOAuthController;
            if (controller == null)
            {
                throw new NotAuthorizedException();
            }

            var oauthService = controller.GetOAuthService();
            var tokenContext = oauthService.ValidateAccessTokenAndCreateContext(requestContext, accessToken, this.Scope);
            if (tokenContext == null)
            {
                throw new NotAuthorizedException();
            }

            // The action then sees the token's context in place of the plain request context.
            controller.RequestContext = tokenContext;
            

        }
    }
}
