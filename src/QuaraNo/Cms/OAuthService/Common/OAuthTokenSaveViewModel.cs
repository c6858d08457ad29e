/*
 * Subclasses OauthTokenModel without adding members, so it carries the same fields.
 */
using QuaraNo.Cms.OAuthServices.Common;

namespace QuaraNo.Cms.OAuthService.Common
{
    public class OAuthTokenSaveViewModel : OauthTokenModel
    {
    }
}
