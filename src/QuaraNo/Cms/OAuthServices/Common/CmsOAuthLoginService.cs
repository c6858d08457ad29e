/*
 * A login service that overrides ValidateAndCreateSession so that, in place of the base behaviour,
 * it only invokes OnCreate with the same request context, entity helper and account. When OnCreate
 * is unset, the call does nothing, so whoever uses this class decides what happens once an account
 * has been validated.
 */
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Login;
using QuaraNo.Orm.Entities;
using Microsoft.Extensions.Logging;

namespace QuaraNo.Cms.OAuthServices.Common;

public class CmsOAuthLoginService(ILogger<CmsLoginService> logger, CmsAccountHelper cmsAccountHelper, AccountPasswordHelper accountPasswordHelper, CmsSettingsHelper settingHelper) : CmsLoginService(logger, cmsAccountHelper, accountPasswordHelper, settingHelper)
{
    public Action<CmsRequestContext, EntityHelper, iAccountModel> OnCreate { get; set; }

    protected override void ValidateAndCreateSession(CmsRequestContext requestContext, EntityHelper entityHelper, iAccountModel account)
    {
        OnCreate?.Invoke(requestContext, entityHelper, account);
    }
}
