using QuaraNo.Cms.Common;
using QuaraNo.Common;

namespace QuaraNo.Cms.OAuthServices.Common.Exceptions;

public class OAuthAuthPasswordChangeRequiredException : CmsExceptionBase
{
    /// <summary>
    /// The constant is named AuthenticationFailed but holds the password-change message. It is also
    /// sent with 401.
    /// </summary>
    public const string AuthenticationFailed = "Password is required to be changed";

    public OAuthAuthPasswordChangeRequiredException() : base(HttpStatusCodes.Unauthorized, AuthenticationFailed)
    {
    }
}
