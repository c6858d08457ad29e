/*
 * Plain string identity of an account: id, name and email.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OAuthAccountModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string Email { get; set; }
}
