/*
 * Extension method that runs the sign-in checks of CmsLoginService in a fixed order: referer when
 * enabled in settings, then credentials, two-factor requirement and password-change requirement.
 * It stops at the first check that returns false, and throws when the service isn't a
 * CmsLoginService.
 */
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.OAuthServices.Common;

namespace QuaraNo.Cms.OAuthServices.Controllers;

public static class OauthCmsLoginService
{
    public static bool OauthValidateSignIn(this ICmsLoginService loginService, CmsRequestContext requestContext, SignInModel model)
    {
        var credentialsService = loginService as Login.CmsLoginService 
                                 ?? throw new Exception("Cant get CmsLoginService");

        // A fresh ValidationState is assigned to the model before any check runs, and it is
        // disposed when the method returns.
        using var validation = model.Validation = new SignInModel.ValidationState();

        if (requestContext.Settings().RefererValidation && !credentialsService.ValidateReferer(requestContext, model))
        {
            return false;
        }

        if (!credentialsService.ValidateCredentials(requestContext, model)) return false;

        if (!credentialsService.Validate2FaRequired(requestContext, model)) return false;

        if (!credentialsService.ValidateRequiresPasswordChange(requestContext, model)) return false;

        return true;
    }
}
