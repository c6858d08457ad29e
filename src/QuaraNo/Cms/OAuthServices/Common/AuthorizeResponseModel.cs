/*
 * Carries the state and code values of an authorize response.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class AuthorizeResponseModel
{
    public string? state { get; set; }

    public string? code { get; set; }
}
