/*
 * A parameterless exception type with no message or status code of its own.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OAuthInvalidScopeException : Exception
{
    public OAuthInvalidScopeException()
    {
    }
}
