// Stand-in for the maker's framework: the action filters of sessions, ajax requests and roles, and the
// portal's navigation attribute.
using Microsoft.AspNetCore.Mvc.Filters;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;

namespace QuaraNo.Cms.Session
{
    /// <summary>Only requests made by script (X-Requested-With: XMLHttpRequest) reach the action.</summary>
    public class AjaxRequestAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            if (context.HttpContext.Request.Headers.XRequestedWith != "XMLHttpRequest") throw new InvalidRequestException();
        }
    }

    /// <summary>The request must carry the cookie of an existing session.</summary>
    public class SessionRequestValidatorAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            if (!context.RequestContext().HasSession()) throw new NotAuthorizedException();
        }
    }

    /// <summary>Marks the session as used now.</summary>
    public class SessionUpdateAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var requestContext = context.RequestContext();
            if (requestContext.HasSession()) requestContext.Session.Touch();
        }
    }

    public class SessionRequestModel
    {
    }
}

namespace QuaraNo.Cms.Authentication
{
    public enum CmsAuthorizationRoles : uint
    {
        Portal = 1,
        OAuthAdmin = 2
    }

    /// <summary>The signed-in account must hold every one of the roles.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuthorizationRequiredAttribute : ActionFilterAttribute
    {
        public CmsAuthorizationRoles[] Roles { get; set; } = [];

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var requestContext = context.RequestContext();
            if (requestContext.Account?.IsActive != true || !Roles.All(r => requestContext.IsAuthorized((uint)r))) throw new NotAuthorizedException();
        }
    }
}

namespace QuaraNo.Cms.Portal
{
    public enum CmsPageGroup
    {
        Accounts
    }

    /// <summary>Places an action in the portal's navigation; the stand-in has no navigation.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PortalNodeAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Hide { get; set; }
        public CmsPageGroup Group { get; set; }
        public int Order { get; set; }
        public string Tabgroup { get; set; }
    }
}
