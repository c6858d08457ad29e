/*
 * Numbers the three fields of the token-scope link entity, tied to OauthTokenScopeFields by the
 * attribute.
 */
using QuaraNo.Orm.Entities;
using QuaraNo.Orm.Fields;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
	[EnumEntityFieldReferenceAttribute(typeof(OauthTokenScopeFields))]
	public enum OauthTokenScopeFieldIndex
	{
		Id = 1,
		/// <summary>OauthToken</summary>
		FkToken = 2,
		/// <summary>OauthScope</summary>
		FkScope = 3
	}
}
