/*
 * Stores and reads the current request's OAuth app in CmsRequestContext storage keyed by the
 * OauthAppModel type, so a later step in the same request can fetch what an earlier step set.
 */
using QuaraNo.Cms.OAuthServices.Common;

namespace QuaraNo.Cms.OAuthServices
{
    public static class OAuthRequestContextExtensions
    {
        /// <summary>
        /// The overload that takes a model hands it to Storage and returns whatever Storage
        /// returns.
        /// </summary>
        public static
            OauthAppModel OAuthApp(this CmsRequestContext requestContext, OauthAppModel model)
            => requestContext.Storage<OauthAppModel>(model);

        public static
            OauthAppModel OAuthApp(this CmsRequestContext requestContext)
            => requestContext.Storage<OauthAppModel>();


    }
}
