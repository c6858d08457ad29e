/*
 * Gives OauthServiceBase a concrete subclass that adds no members of its own, so its behaviour
 * comes entirely from the base class.
 */
using Newtonsoft.Json;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Extensions;
using QuaraNo.Cms.IdentityEx.Entities;
using QuaraNo.Cms.OAuthServices;
using QuaraNo.Common.Convert;
using QuaraNo.Common.Encryption;
using QuaraNo.Common.Extensions;
using QuaraNo.Orm;

namespace QuaraNo.Cms.OAuthService.Common;

public class SimpleOauthService : OauthServiceBase
{
    /// <summary>
    /// The body is empty; the three helpers are passed to the base constructor in the order they
    /// are received.
    /// </summary>
    public SimpleOauthService(RandomHelper randomHelper, CmsAccountHelper cmsAccountHelper, EncrypedKeyhelper encryptionHelper) : base(randomHelper, cmsAccountHelper, encryptionHelper)
    {
    }
}
