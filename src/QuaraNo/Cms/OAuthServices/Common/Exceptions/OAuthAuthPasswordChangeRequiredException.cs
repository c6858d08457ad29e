using QuaraNo.Cms.Common;
using QuaraNo.Common;

namespace QuaraNo.Cms.OAuthServices.Common.Exceptions;

public class OAuthAuthPasswordChangeRequiredException : CmsExceptionBase
{
    /// <summary>
    /// Sent with 401, like the other sign-in failures.
    /// </summary>
    public const string PasswordChangeRequired = "Password is required to be changed";

    public OAuthAuthPasswordChangeRequiredException() : base(HttpStatusCodes.Unauthorized, PasswordChangeRequired)
    {
    }
}
