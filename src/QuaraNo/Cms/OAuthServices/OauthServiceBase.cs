/*
 * Manages OAuth client apps, their allowed scopes, and the access tokens issued to accounts, all
 * stored through EntityHelper queries. CreateAuthorizationToken records an authorization activity
 * for the signed-in account and an app. ExchangeAccessToken then turns that activity into a token
 * within TimeoutSecondsAuthorization seconds, and CreateAccessToken saves the token with a random
 * value and its scope links. RefreshAccessToken decrypts a refresh token and replaces the access
 * token value. Validation runs through GetOAuthApp, and ValidateAccessTokenAndCreateContext also
 * slides the token's expiry and builds a request context. Most operations have one overload that
 * opens its own EntityHelper and one that takes the caller's helper, so several steps can share a
 * connection or transaction.
 */
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Cms.Requests;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;
using QuaraNo.Common.Encryption;

namespace QuaraNo.Cms.OAuthServices
{
    public abstract class OauthServiceBase : OauthService
    {
        /// <summary>
        /// Generates the AppId and AppSecret values for new apps in CreateApp.
        /// </summary>
        public readonly RandomHelper RandomHelper;
        public readonly CmsAccountHelper CmsAccountHelper;
        /// <summary>
        /// Encrypts and decrypts the RefreshTokenModel that is handed out as refresh_token.
        /// </summary>
        public readonly QuaraNo.Cms.Common.EncrypedKeyhelper EncryptionHelper;
        /// <summary>
        /// The maximum age in seconds between an activity's AuthorizedOn and its exchange in
        /// ExchangeAccessToken.
        /// </summary>
        public const int TimeoutSecondsAuthorization = 300;
        /// <summary>
        /// The default token lifetime, used when no per-token timeout applies. With the default of
        /// 30, a token refreshed at day 0 is valid until day 30.
        /// </summary>
        public virtual int TokenTimeoutDays { get; } = 30;
        public virtual int AuthorizeTimeoutSeconds { get; } = TimeoutSecondsAuthorization;

        public OauthServiceBase(RandomHelper randomHelper, CmsAccountHelper cmsAccountHelper, QuaraNo.Cms.Common.EncrypedKeyhelper encryptionHelper)
        {
            RandomHelper = randomHelper;
            CmsAccountHelper = cmsAccountHelper;
            EncryptionHelper = encryptionHelper;
        }

        public virtual OAuthClientAppModel? GetOrCreateApp(string name, Func<List<string>> onGetScope)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return GetOrCreateApp(entityHelper, name, onGetScope);
        }

        /// <summary>
        /// Returns the first active app whose Description equals name. onGetScope is invoked only
        /// when no such app exists, so the scope list is built only when an app must be created.
        /// </summary>
        public virtual OAuthClientAppModel? GetOrCreateApp(EntityHelper entityHelper, string name, Func<List<string>> onGetScope)
        {
            var projection = EntityProjector<OAuthClientAppModel>.CreateFromModel();

            var query = new QuaraNo.Orm.Query(OauthAppFields.Table).AddCondition(OauthAppFields.Description == name & OauthAppFields.Active == true);

            var result = projection.Merge(entityHelper, query).FirstOrDefault();

            // Creating the app throws if any name returned by onGetScope is not a registered
            // scope.
            return result ?? CreateApp(entityHelper, name, onGetScope.Invoke());
        }

        public virtual OAuthClientAppModel? CreateApp(string name, string scope)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return CreateApp(entityHelper, name, new() { scope });
        }
        public virtual OAuthClientAppModel? CreateApp(string name, List<string> scope)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return CreateApp(entityHelper, name, scope);
        }

        public virtual OAuthClientAppModel? CreateApp(EntityHelper entityHelper, string name, List<string> scope)
        {
            // A transaction is opened only when the helper is not already in one, so a caller's
            // transaction stays in charge and this method commits only a transaction it opened
            // itself.
            EntityHelper.EntityHelperTransAction? transaction = entityHelper.InTransaction ? null : entityHelper.Transaction();

            // Both credentials are random values sized to their column maximum lengths. Limitation
            // Scope makes CreateAccessToken accept only scopes linked to this app.
            var app = new OauthAppEntity()
            {
                Description = name,
                AppId = RandomHelper.CreateSalt(OauthAppFields.Maxlength.AppId),
                AppSecret = RandomHelper.CreateSalt(OauthAppFields.Maxlength.AppSecret),
                Active = true,
                Limitation = OAuthAppLimition.Scope,
                DateCreated = DateTime.Now,
                DateModified = DateTime.Now,
            };

            // The app is saved before the links because each link row needs app.Id.
            app.Save(entityHelper);

            // Names are normalized with Slim before Distinct, so two spellings that normalize to
            // the same name produce one link.
            foreach (var s in scope.Select(s => s.Slim()).Distinct())
            {
                OauthScopeEntity? scopeEntity = GetScope(entityHelper, s);

                // Scopes must be registered beforehand. An unknown name throws, and the commit
                // below is skipped.
                if (!scopeEntity.Exists())
                {
                    throw new Exception($"Invalid scope {s}");
                }

                var appScope = new OauthAppScopeEntity()
                {
                    FkCmsOauthApp = app.Id,
                    FkCmsOauthScope = scopeEntity.Id
                };

                appScope.Save(entityHelper);
            }

            if (transaction is not null)
            {
                transaction.Commit();
            }

            // Returns the generated credentials, which are the values the client later sends as
            // client_id and client_secret.
            return new() { Id = app.Id, ClientId = app.AppId, ClientSecret = app.AppSecret };
        }

        public virtual bool RegisterScope(string scopeName)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            // True only when the scope is present in the store after GetOrCreateScope, either
            // because it was found or because it was saved.
            OauthScopeEntity? scope = GetOrCreateScope(entityHelper, scopeName);

            return scope?.Exists() == true;
        }

        /// <summary>
        /// Register a new scope.
        /// </summary>
        /// <param name="entityHelper"></param>
        /// <param name="scopeName"></param>
        /// <returns></returns>
        public virtual bool RegisterScope(EntityHelper entityHelper, string scopeName)
        {
            // GetOrCreateScope yields null when the entity still does not exist after saving, and
            // that case is reported as false.
            OauthScopeEntity? scope = GetOrCreateScope(entityHelper, scopeName);

            if (scope is null)
            {
                return false;
            }

            return scope.Exists();
        }

        protected virtual OauthScopeEntity? GetOrCreateScope(EntityHelper entityHelper, string scope)
        {
            // The name is normalized with Slim before it is used. An empty result throws
            // ArgumentException, whose message is the parameter name.
            if (string.IsNullOrEmpty(scope = scope.Slim()))
            {
                throw new ArgumentException(nameof(scope));
            }

            OauthScopeEntity? scopeEntity = entityHelper.FetchEntity<OauthScopeEntity>(OauthScopeFields.Scope == scope);

            // An unknown name gets a new entity, which is then saved below because setting its
            // fields makes it dirty.
            scopeEntity ??= new() { Scope = scope };

            // Description is always set to the scope name. An existing scope whose description
            // already matches stays clean, so registering it again writes nothing and leaves
            // DateModified unchanged.
            scopeEntity.SetValue(OauthScopeFields.Description, scope);

            if (scopeEntity.IsDirty)
            {
                scopeEntity.DateModified = DateTime.Now;
                scopeEntity.Save(entityHelper);
            }

            // Returning null here lets callers treat a failed save the same as a missing scope.
            return scopeEntity.Exists() ? scopeEntity : null;
        }

        /// <summary>
        /// Looks up a registered scope by its normalized name, regardless of app. An empty name
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        protected virtual OauthScopeEntity? GetScope(EntityHelper helper, string scope)
        {
            if (string.IsNullOrEmpty(scope = scope.Slim()))
            {
                throw new ArgumentOutOfRangeException();
            }

            return helper.FetchEntity<OauthScopeEntity>(OauthScopeFields.Scope == scope);
        }

        /// <summary>
        /// Returns the scope only when it is linked to the given app through the app-scope table.
        /// The group on the scope id collapses duplicate rows from the joins into one entity.
        /// </summary>
        protected virtual OauthScopeEntity? GetScope(EntityHelper helper, OauthAppEntity app, string scope)
        {
            if (string.IsNullOrEmpty(scope = scope.Slim()))
            {
                throw new ArgumentOutOfRangeException();
            }

            var query = new QuaraNo.Orm.Query()
            .SetTable(OauthAppFields.Table)
            .AddJoin(OauthAppFields.Relations.Scope)
            .AddJoin(OauthAppScopeFields.Relations.CmsOauthScope)
            .AddCondition(OauthScopeFields.Scope == scope & OauthAppFields.Id == app.Id)
            .AddGroup(OauthScopeFields.Id)
            .AddOrder(OauthScopeFields.Id);

            return helper.FetchEntity<OauthScopeEntity>(query);
        }

        /// <summary>
        /// Stops at the first name that is not registered. An empty list returns true, and an empty
        /// or blank name throws from GetScope.
        /// </summary>
        public virtual bool ValidateScope(List<string> scope)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            foreach (var s in scope.Select(s => s.Slim()))
            {
                if (!GetScope(entityHelper, s).Exists())
                {
                    return false;
                }
            }

            return true;
        }

        public virtual iAccountModel?AccessTokenAccount(string accessToken)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return AccessTokenAccount(entityHelper, accessToken);
        }

        /// <summary>
        /// Resolves the owner of an access token. The token must match exactly and not be expired,
        /// and both its app and its account must be active. Grouping by the account table collapses
        /// the rows produced by joining several token scopes.
        /// </summary>
        public virtual iAccountModel? AccessTokenAccount(EntityHelper entityHelper, string accessToken)
        {
            var query = new QuaraNo.Orm.Query()
            .SetTable(OauthTokenFields.Table)
            .AddJoin(OauthTokenFields.Relations.Account)
            .AddJoin(OauthTokenFields.Relations.OAuthApp)
            .AddJoin(OauthTokenFields.Relations.OAuthTokenScope)
            .AddJoin(OauthTokenScopeFields.Relations.Scope)
            .AddCondition(OauthAppFields.Active == true)
            .AddCondition(OauthTokenFields.AccessToken != null & OauthTokenFields.AccessToken == accessToken)
                .AddCondition(OauthTokenFields.DateValidTill > DateTime.Now)
                .AddCondition(AccountFields.IsActive == true)
                .AddOrder(AccountFields.Id)
                .AddGroup(AccountFields.Table);

            AccountEntity? account = entityHelper.FetchEntity<AccountEntity>(query);

            return CmsAccountHelper.GetAccount(entityHelper, account);
        }

        public virtual bool ValidateAccessToken(string accessToken, string scope)
        {
            // The single scope is wrapped in an array so both overloads share one query path.
            return ValidateAccessToken(accessToken, [scope]);
        }

        public virtual bool ValidateAccessToken(string accessToken, string[] scope)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return ValidateAccessToken(entityHelper, accessToken, scope);
        }

        public virtual bool ValidateAccessToken(EntityHelper entityHelper, string accessToken, string[] scope)
        {
            // A token passes only if GetOAuthApp finds its active app with exactly one matching
            // token. No matching row gives null, which yields false.
            OauthAppModel? resultApp = GetOAuthApp(entityHelper, accessToken, scope);

            return resultApp?.Active == true && resultApp.Tokens.Count == 1;
        }

        /// <summary>
        /// Queries from the token table out to its app and scopes. A token scope row counts when
        /// the app has no limitation, or when the app is scope-limited and that scope is also
        /// linked to the app. For example, an app linked only to read, holding a token with read
        /// and write, fails the join condition on the write row, so a request for write returns
        /// null.
        /// </summary>
        protected virtual OauthAppModel? GetOAuthApp(EntityHelper entityHelper, string accessToken, string[] scope)
        {
            var projection = EntityProjector<OauthAppModel>.CreateFromModel();
            // Requested names are deduplicated case-insensitively. OauthScopeFields.Scope == list
            // then matches any name in the list.
            var list = scope.Distinct(StringComparer.OrdinalIgnoreCase).ToList();

            var query = new QuaraNo.Orm.Query()
            .SetTable(OauthTokenFields.Table)
            .AddJoin(OauthTokenFields.Relations.Account)
            .AddJoin(OauthTokenFields.Relations.OAuthApp).AddJoin(OauthAppFields.Relations.Scope, JoinType.LeftJoin)
            .AddJoin(OauthTokenFields.Relations.OAuthTokenScope, JoinType.None).AddJoin(OauthTokenScopeFields.Relations.Scope, JoinType.None,
            OauthAppFields.Limitation == null
            | OauthAppFields.Limitation == OAuthAppLimition.None
            | (OauthAppFields.Limitation == OAuthAppLimition.Scope & OauthAppScopeFields.Id != null & OauthAppScopeFields.FkCmsOauthScope == OauthTokenScopeFields.FkScope))
                .AddCondition(OauthAppFields.Active == true)
                .AddCondition(OauthTokenFields.AccessToken != null & OauthTokenFields.AccessToken == accessToken)
                .AddCondition(OauthTokenFields.DateValidTill > DateTime.Now)
                .AddCondition(OauthScopeFields.Scope == list & OauthScopeFields.Scope != null)
                .AddGroupingAndFields(projection);

            var result = projection.Merge(entityHelper, query);

            // More than one merged app means the token value is ambiguous, so an exception is
            // thrown instead of picking one.
            if (result.Count > 1)
            {
                throw new Exception("Multiple apps found");
            }

            return result.FirstOrDefault();
        }

        /// <summary>
        /// Runs the same app and token checks as ValidateAccessToken, but throws
        /// NotAuthorizedException instead of returning false.
        /// </summary>
        public virtual CmsRequestContext ValidateAccessTokenAndCreateContext(CmsRequestContext requestContext, string accessToken, string scope)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            OauthAppModel? app = GetOAuthApp(entityHelper, accessToken, [scope]);

            if (app is null || app.Active != true || app.Tokens.Count != 1)
            {
                throw new NotAuthorizedException();
            }

            // Get account.
            var account = AccessTokenAccount(entityHelper, accessToken);


            // The account lookup also requires an active account, so a disabled account is
            // rejected even when the token and app are valid.
            if (account is null)
            {
                throw new NotAuthorizedException();
            }

            // The expiry is extended only after both checks pass, so rejected requests never
            // prolong a token. This call can still throw InvalidAccessTokenException if the token
            // expired in the meantime.
            UpdateAccessToken(entityHelper, accessToken);

            // The new context carries the token's account, and the validated app is attached to
            // it.
            var context = requestContext.Stack.CreateLocalRequestContext(requestContext, account);
            context.OAuthApp(app);

            return context;
        }

        public virtual AppAccessTokenModel? UpdateAccessToken(string accessToken)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return UpdateAccessToken(entityHelper, accessToken);
        }

        /// <summary>
        /// Implements sliding expiry: each successful use resets DateValidTill to now plus the
        /// token's own TokenTimeout, or TokenTimeoutDays when that is null. With the default of 30,
        /// a token used on day 10 becomes valid until day 40.
        /// </summary>
        public virtual AppAccessTokenModel? UpdateAccessToken(EntityHelper entityHelper, string accessToken)
        {
            // The same now is used both to filter out expired tokens and to compute the new
            // expiry.
            DateTime now = DateTime.Now;
            var query = new QuaraNo.Orm.Query()
                .SetTable(OauthTokenFields.Table)
                .AddJoin(OauthTokenFields.Relations.OAuthApp)
                .AddCondition(OauthAppFields.Active == true & OauthTokenFields.DateValidTill > now & OauthTokenFields.AccessToken != null & OauthTokenFields.AccessToken == accessToken)
                .AddGroup(OauthTokenFields.Table);

            var token = entityHelper.FetchEntity<OauthTokenEntity>(query);

            if (!token.Exists())
            {
                throw new InvalidAccessTokenException();
            }

            token.DateValidTill = now.AddDays(token.TokenTimeout ?? TokenTimeoutDays);
            token.DateModified = now;

            token.Save(entityHelper);

            return new()
            {
                FkOauthToken = token.Id,
                DateValidTill = token.DateValidTill
            };
        }

        public virtual OauthAppEntity? GetAppByClientId(RequestTokenModel model)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            // Matches the active app whose AppId equals the client_id from the request.
            return entityHelper.FetchEntity<OauthAppEntity>(OauthAppFields.Active == true & OauthAppFields.AppId == model.client_id);
        }

        public virtual OauthAppEntity? GetAppById(uint fkApp)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            return GetAppById(entityHelper, fkApp);
        }

        public virtual OauthAppEntity? GetAppById(EntityHelper entityHelper, uint fkApp)
        {
            return entityHelper.FetchEntity<OauthAppEntity>(OauthAppFields.Active == true & OauthAppFields.Id == fkApp);
        }

        /// <summary>
        /// Checks whether the account already holds a token for this app that covers every
        /// requested scope. An empty list is never considered covered.
        /// </summary>
        public virtual bool ValidateAppScopeAccount(uint fkApp, List<string> scope, uint fkAccount)
        {
            if (scope.IsEmpty())
            {
                return false;
            }

            using EntityHelper entityHelper = EntityHelper.Create();

            // For each token, the projection counts how many of its scopes are among the requested
            // names.
            var model = new EntityProjectorMapping<AppScopeCountModel>()
                .Add(p => p.FkApp, OauthAppFields.Id)
                .Add(p => p.FkToken, OauthTokenFields.Id)
                .Add(p => p.ScopeCount, OauthScopeFields.Id.Aggregation(FieldAggregation.Count));

            var query = new QuaraNo.Orm.Query()
                .SetTable(OauthAppFields.Table)
                .AddJoin(OauthAppFields.Relations.Token)
                .AddJoin(OauthTokenFields.Relations.OAuthTokenScope)
                .AddJoin(OauthTokenScopeFields.Relations.Scope)
                .AddCondition(OauthAppFields.Id == fkApp & OauthTokenFields.FkAccount == fkAccount & OauthScopeFields.Scope == scope)
                .AddGroup(OauthTokenFields.Id).AddGroup(OauthAppFields.Id)
                .AddField(model.Fields());

            var apps = entityHelper.FetchProjection(model, query);

            // A token qualifies when its count reaches the number requested. For a request of read
            // and write, a token with both counts 2 and passes, while a token with only read
            // counts 1 and fails.
            var matchedScope = apps.FirstOrDefault(p => p.ScopeCount >= scope.Count);

            return matchedScope is not null;
        }

        public virtual OAuthAuthorizationActivity CreateAuthorizationToken(RequestTokenModel request, CmsRequestContext requestContext)
        {
            using EntityHelper entityHelper = EntityHelper.Create();
            // The lookup and the activity save run in one transaction, committed only after the
            // save succeeds.
            entityHelper.Transaction();

            OauthAppEntity? app = entityHelper.FetchEntity<OauthAppEntity>(OauthAppFields.Active == true & OauthAppFields.AppId == request.client_id);

            // An unknown or inactive client_id throws InvalidApplicationIdException.
            if (!app.Exists())
            {
                throw new InvalidApplicationIdException();
            }

            // Stores the signed-in account, the full request and the approval time.
            // ExchangeAccessToken later reads all three.
            var activity = new OAuthAuthorizationActivity()
            {
                FkApp = app.Id,
                FkAccount = requestContext.Account.Id,
                request = request,
                AuthorizedOn = DateTime.Now,
            };

            if (!activity.Save(entityHelper, requestContext))
            {
                throw new Exception("Failed to create activity");
            }
            entityHelper.Commit();

            return activity;
        }

        public virtual ExchangeAccessTokenResultModel? RefreshAccessToken(string client_id, string client_secret, string refresh_token)
        {
            // The refresh token is an encrypted RefreshTokenModel. A value that decrypts to null
            // is rejected.
            RefreshTokenModel? refreshTokenModel = EncryptionHelper.DecryptObject<RefreshTokenModel>(refresh_token);

            if (refreshTokenModel == null)
            {
                throw new Exception("Invalid refresh token");
            }

            using EntityHelper entityHelper = EntityHelper.Create();
            entityHelper.Transaction();

            // The client id and secret must match an active app, and the token id and account from
            // the decrypted model must belong to that app's token. The account must also be
            // active.
            var query = new QuaraNo.Orm.Query()
            .SetTable(OauthAppFields.Table).AddJoin(OauthAppFields.Relations.Token).AddJoin(OauthTokenFields.Relations.Account)
            .AddCondition(OauthAppFields.AppId == client_id & OauthAppFields.AppSecret == client_secret & OauthAppFields.Active == true
            & OauthTokenFields.FkAccount == refreshTokenModel.FkAccount & OauthTokenFields.Id == refreshTokenModel.FkToken
            & QuaraNo.Cms.Entities.AccountFields.IsActive == true);

            OauthTokenEntity? token = entityHelper.FetchEntity<OauthTokenEntity>(query);

            // Any mismatch returns null rather than throwing.
            if (!token.Exists())
            {
                return null;
            }

            // UpdateToken replaces the access token value, so the old value stops matching, and
            // resets the expiry to TokenTimeoutDays from now.
            UpdateToken(token, null).Save(entityHelper);
            entityHelper.Commit();

            // A new refresh token is built from the token's account, app and id.
            return new ExchangeAccessTokenResultModel()
            {
                access_token = token.AccessToken,
                refresh_token = EncryptionHelper.EncryptObject(new RefreshTokenModel()
                {
                    FkAccount = token.FkAccount,
                    FkApp = token.FkApp,
                    FkToken = token.Id
                })!,
                valid_till = token.DateValidTill
            };
        }

        public virtual ExchangeAccessTokenResultModel? ExchangeAccessToken(OAuthAuthorizationActivity activity, string clientSecret)
        {
            // Only activities with Progress 0 can be exchanged.
            if (activity.Progress != 0)
            {
                throw new Exception("Invalid authorization activity");
            }

            // For example, an activity authorized at 12:00:00 can be exchanged until 12:05:00. At
            // 12:05:01 the 301 seconds exceed the limit and the exchange throws.
            if (!activity.AuthorizedOn.HasValue || (DateTime.Now - activity.AuthorizedOn.ToLocalTime().Value).TotalSeconds > TimeoutSecondsAuthorization)
            {
                throw new Exception("Authorization expired");
            }

            using EntityHelper entityHelper = EntityHelper.Create();
            entityHelper.Transaction();

            OauthAppEntity? app = GetAppById(entityHelper, activity.FkApp!.Value);

            // A missing or inactive app and a wrong client secret both raise the same exception.
            if (app is null || app.AppSecret != clientSecret)
            {
                throw new Exception("Invalid app");
            }

            // An activity that already references a token is refused, so each activity yields at
            // most one token.
            if (activity.FkOauthToken.HasValue)
            {
                throw new NotSupportedException("Updating an existing access token is not supported.");
            }

            // The redirect_uri, access_type and scope come from the request stored with the
            // activity. access_type is converted to a nullable OauthTokenAccessType.
            OauthTokenEntity token = CreateAccessToken(entityHelper, app, activity.FkAccount!.Value, activity.request.redirect_uri, QuaraNo.Common.ConvertValue.To<OauthTokenAccessType?>(activity.request.access_type), activity.request.scope);
            // The token id is stored on the activity in the same transaction, which is what makes
            // the check above reject a second exchange.
            activity.FkOauthToken = token.Id;
            activity.Save(entityHelper, null);

            entityHelper.Commit();

            return new ExchangeAccessTokenResultModel()
            {
                access_token = token.AccessToken,
                refresh_token = EncryptionHelper.EncryptObject(new RefreshTokenModel()
                {
                    FkAccount = token.FkAccount,
                    FkApp = app.Id,
                    FkToken = token.Id
                })!,
                valid_till = token.DateValidTill
            };
        }

        /// <summary>
        /// Passes no per-token timeout, so the token's lifetime falls back to TokenTimeoutDays.
        /// </summary>
        public virtual OauthTokenEntity CreateAccessToken(EntityHelper entityHelper, OauthAppEntity app, uint fkAccount, string redirect_uri, OauthTokenAccessType? accessType, List<string> scopeList)
        {
            return CreateAccessToken(entityHelper, app, fkAccount, redirect_uri, accessType, scopeList, null);
        }

        /// <summary>
        /// Only mutates the entity. Callers must save it, as both RefreshAccessToken and
        /// CreateAccessToken do.
        /// </summary>
        protected virtual OauthTokenEntity UpdateToken(OauthTokenEntity token, int? tokenTimeoutDays)
        {
            // The access token value is random and sized to the column's maximum length.
            token.AccessToken = new QuaraNo.Common.Encryption.RandomHelper().CreateSalt(OauthTokenFields.Maxlength.AccessToken);
            token.DateValidTill = DateTime.Now.AddDays(tokenTimeoutDays ?? TokenTimeoutDays);
            token.DateModified = DateTime.Now;

            return token;
        }

        public virtual OauthTokenEntity CreateAccessToken(EntityHelper entityHelper, OauthAppEntity app, uint fkAccount, string redirect_uri, OauthTokenAccessType? accessType, List<string> scopeList, int? tokenTimeoutDays)
        {
            // TokenTimeout keeps the caller's value, possibly null, so UpdateAccessToken later
            // applies the same lifetime or the default.
            var token = new OauthTokenEntity()
            {
                FkApp = app.Id,
                FkAccount = fkAccount,
                RedirectUrl = redirect_uri,
                AccessType = accessType,
                TokenTimeout = tokenTimeoutDays,
                DateCreated = DateTime.Now
            };
            // The token is saved before the scope links because each link needs token.Id.
            UpdateToken(token, tokenTimeoutDays ?? TokenTimeoutDays).Save(entityHelper);

            foreach (string s in scopeList)
            {
                // Scope-limited apps accept only scopes linked to the app, while other apps accept
                // any registered scope. A name that fails the lookup throws
                // OAuthInvalidScopeException.
                OauthScopeEntity? scopeEntity = app.Limitation == OAuthAppLimition.Scope ? GetScope(entityHelper, app, s) : GetScope(entityHelper, s);

                if (!scopeEntity.Exists())
                {
                    throw new QuaraNo.Cms.OAuthServices.Common.OAuthInvalidScopeException();
                }

                // An empty scope list leaves the token with no scope rows, and GetOAuthApp, which
                // needs a matching scope name, will then not find it.
                var tokenScope = new OauthTokenScopeEntity()
                {
                    FkToken = token.Id,
                    FkScope = scopeEntity!.Id
                };

                tokenScope.Save(entityHelper);
            }

            return token;
        }
    }
}
