/*
 * Holds the OAuth grant types, whose attributes give their protocol names, and the OAuth result
 * codes.
 */
namespace QuaraNo.Cms.OAuthServices.Common
{
	public enum OauthGrantType
	{
		/// <summary>
		/// None is marked as the default.
		/// </summary>
		[QuaraNo.Common.EnumDefaultValueAttribute]
		None,
		[QuaraNo.Common.EnumAlternativeNamesAttribute("authorization_code")]
		AuthorizationCode,
		[QuaraNo.Common.EnumAlternativeNamesAttribute("refresh_token")]
		RefreshToken
	}
	public enum OAuthResult
	{
		OK,
		InvalidIP,
		UnableToWhitelistIP,
		AccessTokenWithScopeFailed
	}
}
