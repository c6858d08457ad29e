/*
 * Lets callers reach a controller's request context and its OAuth service.
 */
using Microsoft.AspNetCore.Mvc;

namespace QuaraNo.Cms.OAuthServices.Common
{
	public interface IOAuthController
	{
		CmsRequestContext RequestContext { get; set; }
		OauthServiceBase GetOAuthService();
	}
}
