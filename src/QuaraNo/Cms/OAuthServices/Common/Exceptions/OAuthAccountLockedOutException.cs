/*
 * An exception type that maps to HTTP 401 Unauthorized with the fixed AccountLockedOut message.
 */
using QuaraNo.Cms.Common;
using QuaraNo.Common;

namespace QuaraNo.Cms.OAuthServices.Common.Exceptions;

public class OAuthAccountLockedOutException : CmsExceptionBase
{
    public const string AccountLockedOut = "Account locked out";

    public OAuthAccountLockedOutException() : base(HttpStatusCodes.Unauthorized, AccountLockedOut)
    {
    }
}
