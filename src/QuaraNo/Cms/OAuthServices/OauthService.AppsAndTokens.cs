/*
 * Declares the app and access-token part of the OauthService contract: making or finding client
 * apps by name with scopes, finding an app from a token request, updating an access token, and
 * issuing tokens for an account with scopes and an optional lifetime.
 */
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
	public partial interface OauthService
	{
		/// <summary>
		/// Scope comes as one string here; the next overload takes a list.
		/// </summary>
		OAuthClientAppModel CreateApp(string name, string scope);
		OAuthClientAppModel CreateApp(string name, List<string> scope);
		/// <summary>
		/// onGetScope is a callback that supplies the scope list, not the list itself.
		/// </summary>
		OAuthClientAppModel GetOrCreateApp(string name, Func<List<string>> onGetScope);
		/// <summary>
		/// Like the overload above, but the caller passes in the EntityHelper.
		/// </summary>
		OAuthClientAppModel GetOrCreateApp(EntityHelper entityHelper, string name, Func<List<string>> onGetScope);
		AppAccessTokenModel UpdateAccessToken(string accessToken);
		OauthAppEntity GetAppByClientId(RequestTokenModel requestToken);
		OauthTokenEntity CreateAccessToken(EntityHelper entityHelper, OauthAppEntity app, uint fkAccount, string redirect_uri, OauthTokenAccessType? accessType, List<string> scopeList);
		/// <summary>
		/// Adds a nullable token lifetime in days to the overload above.
		/// </summary>
		OauthTokenEntity CreateAccessToken(EntityHelper entityHelper, OauthAppEntity app, uint fkAccount, string redirect_uri, OauthTokenAccessType? accessType, List<string> scopeList, int? tokenTimeoutDays);
	}
}
