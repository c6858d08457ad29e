/*
 * Binds the parameters of an authorize request, named after the OAuth 2.0 authorization request
 * parameters; scope, state and the sign-in credentials are optional.
 */
using QuaraNo.Cms.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class AuthorizeModel
{
    public string client_id { get; set; }

    public string redirect_uri { get; set; }

    public string? scope { get; set; }

    public string response_type { get; set; }

    public string? state { get; set; }

    public string? username { get; set; }

    public string? password { get; set; }
}
