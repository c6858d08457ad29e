using QuaraNo.Cms.Activities;
using QuaraNo.Cms.OAuthService.Common;

namespace QuaraNo.Cms.OAuthServices.Controllers
{
    /// <summary>
    /// Serves the OAuth routes under /OAuth with the default service.
    /// </summary>
    public class OAuthController : CmsApiControllerBase<SimpleOauthService>
    {
        public OAuthController(CmsRequestContext requestContext, IServiceProvider services, ICmsActivitiesService activitiesService) : base(requestContext, services, activitiesService)
        {
        }
    }
}
