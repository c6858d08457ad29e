/*
 * Reads and writes OAuth apps, the scopes each app may use and the tokens issued for it, all
 * through EntityHelper, with each public method opening its own helper in a using block. Read
 * methods build a Query over the app table, join related tables and let an EntityProjector both
 * pick the selected fields and merge joined rows into models. Write methods open a transaction,
 * change rows and commit. AppDetailsSave runs SyncScopeApp inside its transaction and then reloads
 * the app through AppDetails, which opens a second helper. The scope list is cached in
 * _cacheScopes with the scope table's DateModified field as its dependency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.OAuthService.Common;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Common.Encryption;
using QuaraNo.Orm.Entities;
using QuaraNo.Orm;

namespace QuaraNo.Cms.OAuthService.Common
{
    public class OAuthAppDatabaseContextService
    {
        /// <summary>
        /// Source of the random strings used for AppId, AppSecret and access tokens, each sized by
        /// the column's maximum length.
        /// </summary>
        public readonly RandomHelper Random;
        private CacheMethodOutput<List<OauthScopeModel>> _cacheScopes;

        public OAuthAppDatabaseContextService(RandomHelper randomHelper)
        {
            // The cache lists OauthScopeFields.DateModified as its dependency, tying the cached
            // scope list to that column of the scope table.
            _cacheScopes = new CacheMethodOutput<List<OauthScopeModel>>
            {
                Dependencies = new List<QuaraNo.Orm.Entities.iEntityField>
                {
                    OauthScopeFields.DateModified,
                }
            };

            this.Random = randomHelper;
        }

        public List<OauthAppModel> AppOverview(CmsRequestContext requestContext, iPagerModel pager)
        {
            using (var entityHelper = EntityHelper.Create())
            {
                // SetUnique on Id makes the projector produce one model per app id.
                var projection =
                    new EntityProjector<OauthAppModel>()
                    .SetUnique(m => m.Id, OauthAppFields.Id)
                    .Add(m => m.Description, OauthAppFields.Description)
                    .Add(m => m.AppId, OauthAppFields.AppId)
                    .Add(m => m.Active, OauthAppFields.Active)
                    ;

                // Rows are ordered by Id before the pager is applied, so pages stay stable between
                // calls.
                var q =
                   new Query()
                  .SetTable(OauthAppFields.Table)
                  .AddOrder(OauthAppFields.Id)
                  .AddGroupingAndFields(projection)
                  .UsePager(pager);

                return projection.Merge(entityHelper, q);
            }
        }

        /// <summary>
        /// Every join is a left join, so an app with no scopes or tokens still yields a model;
        /// FirstOrDefault gives null when no app has the id fkApp.
        /// </summary>
        public virtual OauthAppModel AppDetails(CmsRequestContext requestContext, uint fkApp)
        {
            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                var projection = EntityProjector<OauthAppModel>.CreateFromModel();

                var q =
                    new Query()
                    .SetTable(OauthAppFields.Table)
                    .AddJoin(OauthAppFields.Relations.Scope, JoinType.LeftJoin)
                    .AddJoin(OauthAppScopeFields.Relations.CmsOauthScope, JoinType.LeftJoin)
                    .AddJoin(OauthAppFields.Relations.Token, JoinType.LeftJoin)
                    .AddJoin(OauthTokenFields.Relations.Account, JoinType.LeftJoin)
                    .AddJoin(OauthTokenFields.Relations.OAuthTokenScope, JoinType.LeftJoin)
                    .AddCondition(OauthAppFields.Id == fkApp)
                    .AddOrder(OauthAppFields.Description)
                    .AddGroupingAndFields(projection);

                return projection.Merge(entityHelper, q).FirstOrDefault();
            }
        }

        /// <summary>
        /// Creates or updates the app named by model.Id, syncs its scope links in the same
        /// transaction and returns the reloaded details. When no row matches model.Id, a new entity
        /// is started and DateCreated is set.
        /// </summary>
        public virtual OauthAppModel AppDetailsSave(CmsRequestContext requestContext, OauthAppModel model)
        {
            using (var entityHelper = EntityHelper.Create())
            {
                entityHelper.Transaction();

                var entity = entityHelper.FetchEntity<OauthAppEntity>(OauthAppFields.Id == model.Id);
                if (entity == null)
                {
                    entity = new OauthAppEntity();
                    entity.DateCreated = DateTime.Now;
                }

                entity.Description = model.Description.NormalizeResponse(OauthAppFields.Description);
                entity.Limitation = OAuthAppLimition.Scope;
                // AppId and AppSecret are made once, for a new app; edits keep the pair clients hold.
                entity.AppId ??= Random.CreateSalt(OauthAppFields.Maxlength.AppId);
                entity.AppSecret ??= Random.CreateSalt(OauthAppFields.Maxlength.AppSecret);
                // Active and Limitation are forced on each save, whatever the model holds.
                entity.Active = true;

                // DateModified is set only after the dirty check, so an edit that changes nothing
                // neither writes the row nor moves the timestamp.
                if (entity.IsDirty)
                {
                    entity.DateModified = DateTime.Now;
                    entity.Save(entityHelper);
                }

                // Runs even when the app row was not saved, since scope links can change on their
                // own; it uses entity.Id, so the app must already have an id at this point.
                SyncScopeApp(entityHelper, entity, model.Scope);

                entityHelper.Commit();
                // Called after Commit; AppDetails opens its own helper and so reads the committed
                // rows.
                return AppDetails(requestContext, entity.Id);
            }
        }

        /// <summary>
        /// Makes the app's scope links match the given ids and reports whether anything was saved
        /// or deleted. Example: existing links {1, 2} and scope [2, 3, 3] give distinct ids {2, 3};
        /// 2 is reused unchanged, 3 is created and saved (count 1), and 1 is removed. Its link is
        /// deleted (count 2), and the token grants for scope 1 on this app's tokens are deleted
        /// (count 3). The method returns true.
        /// </summary>
        protected virtual bool SyncScopeApp(EntityHelper entityHelper, OauthAppEntity appEntity, List<uint> scope)
        {
            var changedCount = 0;

            var syncedScopes = new List<OauthAppScopeEntity>();
            var existing = entityHelper.FetchCollection<OauthAppScopeEntity>(OauthAppScopeFields.FkCmsOauthApp == appEntity.Id);


            // An empty scope list skips the loop, so every existing link ends up in the removed
            // set.
            if (!scope.IsEmpty())
                foreach (var fkScope in scope.Distinct())
                {
                    // Reusing an existing link keeps it out of the removed set below and avoids
                    // saving an unchanged row.
                    var entityAppScope = existing.FirstOrDefault(m => m.FkCmsOauthScope == fkScope);
                    if (entityAppScope == null)
                    {
                        entityAppScope = new OauthAppScopeEntity();
                        entityAppScope.FkCmsOauthApp = appEntity.Id;
                        entityAppScope.FkCmsOauthScope = fkScope;
                    }

                    if (entityAppScope.IsDirty)
                    {
                        entityAppScope.Save(entityHelper);
                        changedCount++;
                    }

                    syncedScopes.Add(entityAppScope);
                }


            // Reused links are the same instances as in existing, so Except leaves only links
            // whose scope id was not requested.
            var removedScopes = existing.Except(syncedScopes);
            foreach (var removed in removedScopes)
            {
                if (entityHelper.Delete(removed))
                    changedCount++;

                // Dropping a scope from the app also strips it from tokens already issued for that
                // app: this finds the token-scope ids for the app's tokens holding the removed
                // scope.
                var appTokenScopeIds =
                    entityHelper.FetchListSingleField<uint>
                    (
                        OauthTokenScopeFields.Id,
                        new Query()
                            .SetTable(OauthTokenFields.Table)
                            .AddJoin(OauthTokenFields.Relations.OAuthTokenScope)
                            .AddCondition(OauthTokenFields.FkApp == appEntity.Id & OauthTokenScopeFields.FkScope == removed.FkCmsOauthScope)
                    );

                // Skipped on an empty id list so no delete runs with an empty condition; it counts
                // as a change only when at least one row was deleted.
                if (!appTokenScopeIds.IsEmpty())
                    if (entityHelper.DeleteEntities<OauthTokenScopeEntity>(OauthTokenScopeFields.Id == appTokenScopeIds) > 0)
                        changedCount++;
            }

            return changedCount > 0;
        }

        public bool AppDelete(CmsRequestContext RequestContext, uint fkApp)
        {
            using (var entityHelper = EntityHelper.Create())
            {
                entityHelper.Transaction();

                // Token ids are gathered first because token scopes are found by token, not by
                // app.
                var appTokenIds = entityHelper.FetchListSingleField<uint>(OauthTokenFields.Id, OauthTokenFields.FkApp == fkApp);

                // Children are deleted before parents: token scopes, tokens, app scopes, then the
                // app.
                // Skipped on an empty id list so no delete runs with an empty condition.
                if (!appTokenIds.IsEmpty())
                {
                    entityHelper.DeleteEntities<OauthTokenScopeEntity>(OauthTokenScopeFields.FkToken == appTokenIds);
                    entityHelper.DeleteEntities<OauthTokenEntity>(OauthTokenFields.Id == appTokenIds);
                }
                entityHelper.DeleteEntities<OauthAppScopeEntity>(OauthAppScopeFields.FkCmsOauthApp == fkApp);
                entityHelper.DeleteEntities<OauthAppEntity>(OauthAppFields.Id == fkApp);

                entityHelper.Commit();
            }

            // Returns true whenever no exception escapes; deleting an app that does not exist
            // still returns true.
            return true;
        }

        /// <summary>
        /// Removes a token's scope grants before the token itself, in one transaction, and returns
        /// true whenever no exception escapes.
        /// </summary>
        public bool AppTokenDelete(CmsRequestContext RequestContext, uint fkAppToken)
        {
            using (var entityHelper = EntityHelper.Create())
            {
                entityHelper.Transaction();

                entityHelper.DeleteEntities<OauthTokenScopeEntity>(OauthTokenScopeFields.FkToken == fkAppToken);
                entityHelper.DeleteEntities<OauthTokenEntity>(OauthTokenFields.Id == fkAppToken);
                entityHelper.Commit();
            }

            return true;
        }

        /// <summary>
        /// GetObject runs the lambda to load the scopes, ordered by description, when the cache has
        /// no current list.
        /// </summary>
        public virtual List<OauthScopeModel> AvailableScopes()
        {
            return _cacheScopes.GetObject(() =>
             {
                 using (var entityHelper = EntityHelper.Create())
                 {
                     var projection = EntityProjector<OauthScopeModel>.CreateFromModel();
                     var q = new Query()
                        .SetTable(OauthScopeFields.Table)
                        .AddOrder(OauthScopeFields.Description);

                     return projection.Merge(entityHelper, q);
                 }
             });
        }

        /// <summary>
        /// Inner joins to token and account mean an app with no tokens gives an empty list and a
        /// token without a matching account row is left out; the left joins to scopes keep tokens
        /// that have no scopes.
        /// </summary>
        public virtual List<OauthTokenModel> AppTokenOverview(CmsRequestContext requestContext, uint fkApp)
        {
            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                var projection = EntityProjector<OauthTokenModel>.CreateFromModel();

                var q =
                    new Query()
                    .SetTable(OauthAppFields.Table)
                    .AddJoin(OauthAppFields.Relations.Token, JoinType.InnerJoin)
                    .AddJoin(OauthTokenFields.Relations.Account, JoinType.InnerJoin)
                    .AddJoin(OauthTokenFields.Relations.OAuthTokenScope, JoinType.LeftJoin)
                    .AddJoin(OauthTokenScopeFields.Relations.Scope, JoinType.LeftJoin)
                    .AddCondition(OauthAppFields.Id == fkApp)
                    .AddOrder(OauthTokenFields.Id)
                    .AddGroupingAndFields(projection);

                return projection.Merge(entityHelper, q);
            }
        }

        /// <summary>
        /// Both ids must match, so asking for a token of another app returns null.
        /// </summary>
        public virtual OauthTokenModel AppTokenOverview(CmsRequestContext requestContext, uint fkApp, uint fkToken)
        {
            using (EntityHelper entityHelper = EntityHelper.Create())
            {
                var projection = EntityProjector<OauthTokenModel>.CreateFromModel();

                var q =
                    new Query()
                    .SetTable(OauthAppFields.Table)
                    .AddJoin(OauthAppFields.Relations.Token, JoinType.InnerJoin)
                    .AddJoin(OauthTokenFields.Relations.Account, JoinType.InnerJoin)
                    .AddJoin(OauthTokenFields.Relations.OAuthTokenScope, JoinType.LeftJoin)
                    .AddJoin(OauthTokenScopeFields.Relations.Scope, JoinType.LeftJoin)
                    .AddCondition(OauthAppFields.Id == fkApp & OauthTokenFields.Id == fkToken)
                    .AddOrder(OauthTokenFields.Id)
                    .AddGroupingAndFields(projection);

                return projection.Merge(entityHelper, q).FirstOrDefault();
            }
        }

        /// <summary>
        /// Issues an offline access token for the model's account and app, valid for 30 days from
        /// now, with no refresh token or redirect URL, then grants each listed scope. Returns true
        /// whenever no exception escapes.
        /// </summary>
        public virtual bool AppTokenCreate(CmsRequestContext requestContext, OauthTokenModel model)
        {
            using (var entityHelper = EntityHelper.Create())
            {
                entityHelper.Transaction();

                var tokenEntity =
                    new OauthTokenEntity
                    {
                        AccessType = OauthTokenAccessType.offline,
                        DateCreated = DateTime.Now,
                        DateModified = DateTime.Now,
                        FkAccount = model.FkAccount,
                        FkApp = model.FkApp,
                        RedirectUrl = null,
                        RefreshToken = null,
                        DateValidTill = DateTime.Now.AddDays(30),
                        AccessToken = Random.CreateSalt(OauthTokenFields.Maxlength.AccessToken)
                    };
                tokenEntity.Save(entityHelper);

                // With no scopes the token is saved without any grant rows.
                if (!model.Scopes.IsEmpty())
                    foreach (var fkScope in model.Scopes)
                    {
                        // tokenEntity.Id is read after Save, which has to fill it for the grant
                        // rows to point at the new token.
                        new OauthTokenScopeEntity { FkScope = fkScope, FkToken = tokenEntity.Id }.Save(entityHelper);
                    }

                entityHelper.Commit();
            }

            return true;
        }
    }
}
