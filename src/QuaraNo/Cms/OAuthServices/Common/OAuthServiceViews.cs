/*
 * Holds Razor view paths as constants, so controllers refer to views by member name instead of
 * repeating path strings. The top-level constants cover the sign-in and authorize-request views,
 * their forms and the shared layout. OAuthView holds the admin apps page, and its nested Forms
 * class holds the partial forms for app details, filtering, tokens, token creation and account
 * search. The leading ~ makes each path relative to the application root.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

/// <summary>
/// Razor view paths.
/// </summary>
public class OAuthServiceViews
{
    public const string AuthorizeLogin = "~/OAuth/Views/Api/AuthorizeLogin.cshtml";
    public const string AuthorizeLoginForm = "~/OAuth/Views/Api/Forms/OauthLogin.cshtml";
    public const string AuthorizeRequest = "~/OAuth/Views/Api/AuthorizeRequest.cshtml";
    public const string AuthorizeRequestForm = "~/OAuth/Views/Api/Forms/AuthorizeForm.cshtml";
    public const string AuthorizeLayout = "~/OAuth/Views/Layout/AuthorizeLayout.cshtml";

    /// <summary>
    /// OAuthView.Apps is the view returned by OAuthAdminController.Apps.
    /// </summary>
    public class OAuthView
    {
        public const string Apps = "~/OAuth/Views/OAuthAdmin/Apps.cshtml";

        public class Forms
        {
            public const string AppTabs = "~/OAuth/Views/OAuthAdmin/Forms/AppTabs.cshtml";
            public const string AppFilter = "~/OAuth/Views/OAuthAdmin/Forms/AppFilter.cshtml";
            public const string AppDetails = "~/OAuth/Views/OAuthAdmin/Forms/AppDetails.cshtml";
            public const string AppTokens = "~/OAuth/Views/OAuthAdmin/Forms/AppTokens.cshtml";
            public const string AppTokensDetail = "~/OAuth/Views/OAuthAdmin/Forms/AppTokensDetail.cshtml";
            public const string AppTokenCreate = "~/OAuth/Views/OAuthAdmin/Forms/AppTokenCreate.cshtml";
            public const string SearchAccount = "~/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml";
        }
    }
}
