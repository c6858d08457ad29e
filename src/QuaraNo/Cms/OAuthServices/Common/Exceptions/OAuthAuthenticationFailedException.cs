/*
 * An exception type that maps through CmsExceptionBase to HTTP 401 Unauthorized with the fixed
 * AuthenticationFailed message.
 */
using QuaraNo.Cms.Common;
using QuaraNo.Common;

namespace QuaraNo.Cms.OAuthServices.Common.Exceptions;

public class OAuthAuthenticationFailedException : CmsExceptionBase
{
    public const string AuthenticationFailed = "Authentication failed";

    public OAuthAuthenticationFailedException() : base(HttpStatusCodes.Unauthorized, AuthenticationFailed)
    {
    }
}
