/*
 * Extends the sign-in model with the URLs for confirm, cancel, two-factor sign-in and UpdatePWUrl.
 */
using QuaraNo.Cms.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OAuthSignInModel : SignInModel
{
    public string ConfirmUrl { get; set; }

    public string CancelUrl { get; set; }

    public string SignIn2FaUrl { get; set; }

    public string UpdatePWUrl { get; set; }
}
