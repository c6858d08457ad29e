using System;
using System.Collections.Generic;
using QuaraNo.Orm;
using QuaraNo.Orm.Configuration;
using System.Web;
using QuaraNo.Orm.Sql.Clauses;
using QuaraNo.Common.Encryption;
using QuaraNo.Orm.Fields;
using QuaraNo.Orm.Persistence.DataAccess;
using QuaraNo.Orm.Sql;
using QuaraNo.Orm.DynamicQuery;
using QuaraNo.Orm.Entity;
using QuaraNo.Cms.OAuthService.Common;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Common;
using QuaraNo.Orm.Entities;
namespace QuaraNo.Cms.OAuthServices
{
	/// <summary>
	/// Contract for registering client apps and scopes and for issuing, validating, refreshing and
	/// exchanging access tokens.
	/// </summary>
	public interface OauthService
	{
		OAuthClientAppModel CreateApp(string name, string scope);
		OAuthClientAppModel CreateApp(string name, List<string> scope);
		/// <summary>
		/// Looks up the app by name and calls onGetScope only when the app has to be created, so
		/// the scope list is built lazily.
		/// </summary>
		OAuthClientAppModel GetOrCreateApp(string name, Func<List<string>> onGetScope);
		/// <summary>
		/// Same as the overload above, but works through the given EntityHelper instead of a
		/// default one.
		/// </summary>
		OAuthClientAppModel GetOrCreateApp(EntityHelper entityHelper, string name, Func<List<string>> onGetScope);
		bool ValidateAccessToken(string accessToken, string scope);
		/// <summary>
		/// Checks the token against several scope names in one call.
		/// </summary>
		bool ValidateAccessToken(string accessToken, string[] scope);
		AppAccessTokenModel UpdateAccessToken(string accessToken);
		OauthAppEntity GetAppByClientId(RequestTokenModel requestToken);
		OAuthAuthorizationActivity CreateAuthorizationToken(RequestTokenModel model, CmsRequestContext requestContext);
		/// <summary>
		/// The client secret is passed separately so the stored authorization can be checked
		/// against the calling client.
		/// </summary>
		ExchangeAccessTokenResultModel ExchangeAccessToken(OAuthAuthorizationActivity model, string clientSecret);
		bool RegisterScope(string scopeName);
		bool RegisterScope(EntityHelper entityHelper, string scopeName);
		OauthTokenEntity CreateAccessToken(EntityHelper entityHelper, OauthAppEntity app, uint fkAccount, string redirect_uri, OauthTokenAccessType? accessType, List<string> scopeList);
		/// <summary>
		/// A null tokenTimeoutDays is accepted, so callers can leave the timeout unset.
		/// </summary>
		OauthTokenEntity CreateAccessToken(EntityHelper entityHelper, OauthAppEntity app, uint fkAccount, string redirect_uri, OauthTokenAccessType? accessType, List<string> scopeList, int? tokenTimeoutDays);
	}
}
