/*
 * Ajax endpoints behind the OAuth apps admin portal page, guarded by AuthorizationRequired with
 * the Portal and OAuthAdmin roles. Apps returns the page view, and SearchAccounts builds its own
 * account query. Every other action checks the request body, hands the work to
 * OAuthAppDatabaseContextService and wraps the outcome in a JSON response or an Autoload result.
 * Actions that need an id throw InvalidRequestException when the body or id is missing, and the
 * save and token-create actions return the ModelState errors instead of calling the service when
 * validation fails.
 */
using Microsoft.AspNetCore.Mvc;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Authentication;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Controllers;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.OAuthService.Common;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Cms.Portal;
using QuaraNo.Cms.Portal.Account;
using QuaraNo.Cms.Portal.Controllers;
using QuaraNo.Cms.Session;
using QuaraNo.Common.Extensions;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;
using System.Linq;

namespace QuaraNo.Cms.OAuthServices.Controllers;

[AuthorizationRequired(Roles = [CmsAuthorizationRoles.Portal, CmsAuthorizationRoles.OAuthAdmin])]
public class OAuthAdminController(CmsRequestContext requestContext, OAuthAppDatabaseContextService oAuthAppContextService) : PortalControllerBase(requestContext)
{
    public readonly OAuthAppDatabaseContextService OAuthAppService = oAuthAppContextService;

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult SearchAccounts([FromBody] AccountOverviewAutoloadModel pager)
    {
        using var entityHelper = EntityHelper.Create();

        // The projector built from SimpleAccountModel supplies the selected fields and grouping,
        // and later merges the query rows into models.
        var projector = EntityProjector.CreateFromModel<SimpleAccountModel>();
        // Base query: ordered by name and paged by the client's pager; active accounts only unless
        // the filter asks for inactive ones too.
        var query = new Query()
            .SetTable(AccountFields.Table)
            .AddGroupingAndFields(projector)
            .AddOrder(AccountFields.Name)
            .UsePager(pager);
        if (pager?.Filter?.ShowInactive != true) query.AddCondition(AccountFields.IsActive == true);

        // With a filter present, a second query that selects matching account ids is joined in, so
        // the outer query keeps only those accounts.
        if (pager?.Filter is not null)
        {
            // The subquery left-joins accounts to their domains, excludes accounts whose origin is
            // OAuth, and groups by Id so that an account linked to several domains yields one id.
            var accountDomainQuery = new Query()
                .SetTable(AccountFields.Table)
                .AddJoin(AccountFields.Relation.AccountDomain, JoinType.LeftJoin)
                .AddJoin(AccountDomainFields.Relations.Domain, JoinType.LeftJoin)
                .AddCondition(AccountFields.Origin != eAccountOrigin.OAuth)
                .AddField(AccountFields.Id)
                .AddGroup(AccountFields.Id);

            // A non-empty FkDomain narrows the subquery to accounts linked to that domain; when
            // IsEmpty is true, no domain condition is added.
            if (pager?.Filter?.FkDomain.IsEmpty() == false)
            {
                accountDomainQuery.AddCondition(DomainFields.Id == pager.Filter.FkDomain);
            }

            // A null filter flag is treated like false, so inactive accounts show up only when the
            // flag is explicitly true.
            if (pager?.Filter?.ShowInactive != true)
            {
                accountDomainQuery.AddCondition(AccountFields.IsActive == true);
            }

            if (!string.IsNullOrEmpty(pager?.Filter?.Query))
            {
                var searchQuery = new ConditionCollection();
                // Each word becomes a pattern match on the name with wildcards on both sides,
                // joined with OR, so one matching word is enough; for example, "jan smit" matches
                // names containing "jan" or "smit".
                foreach (var word in pager.Filter.Query.SplitInWords())
                {
                    searchQuery.AddWithOr(AccountFields.Name % $"%{word}%");
                }

                // The whole query text, passed through Slim, is also compared with the email for
                // equality, so an exact address finds the account even when no name word matches.
                accountDomainQuery.AddCondition(searchQuery | (AccountFields.Email == pager.Filter.Query.Slim()));
            }

            // Joining on Id acts as the filter: accounts the subquery doesn't return drop out of
            // the outer query.
            query.AddJoin(accountDomainQuery, AccountFields.Id, AccountFields.Id);
        }

        // The using declaration keeps entityHelper open until Autoload has received the merged
        // result.
        return Autoload(projector.Merge(entityHelper, query), pager);
    }

    [PortalNode(Name = "OAuth apps", Hide = true, Group = CmsPageGroup.Accounts, Order = 4, Tabgroup = "accounts")]
    public IActionResult Apps()
    {
        return View(OAuthServiceViews.OAuthView.Apps);
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppOverview([FromBody]AutoloadModel pager)
    {
        // The pager goes to the service here, whereas AppsTokensOverview passes only the app id.
        return Autoload(OAuthAppService.AppOverview(RequestContext, pager));
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppsDetails([FromBody]OauthAppViewModel model)
    {
        // A missing body or id is treated as a malformed request and throws, rather than being
        // reported as a failed lookup.
        if (model?.Id is null) throw new InvalidRequestException();

        var result = CreateResponse<OauthAppModel>();
        result.Data = OAuthAppService.AppDetails(RequestContext, model.Id.Value);
        // Succes only mirrors whether the service returned data.
        result.Succes = (result.Data != null);

        return Json(result);
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppDetailsSave([FromBody]OauthAppViewModel model)
    {
        var result = CreateResponse();

        // On validation failure the service is never called, and the ModelState errors go back in
        // the response.
        if (!ModelState.IsValid)
        {
            result.SetError(ModelState);
        }
        else
        {
            result.Data = OAuthAppService.AppDetailsSave(RequestContext, model);
            result.Succes = (result.Data != null);
        }

        return Json(result);
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppDelete([FromBody]OauthAppViewModel model)
    {
        if (model?.Id is null) throw new InvalidRequestException();

        var result = CreateResponse();
        // The service's boolean result becomes Succes directly.
        result.Succes = OAuthAppService.AppDelete(RequestContext, model.Id.Value);

        return Json(result);
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppsTokensOverview([FromBody]OauthAppTokensAutoloadModel pager)
    {
        // Only FkApp is read from the pager; the service call receives no paging information.
        if (pager?.FkApp is null) throw new InvalidRequestException();

        return Autoload(OAuthAppService.AppTokenOverview(RequestContext, pager.FkApp.Value));
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppsTokensDetails([FromBody]OauthTokenViewModel model)
    {
        if (model?.Id is null) throw new InvalidRequestException();

        var result = CreateResponse<OauthTokenModel>();
        // The same service method as the overview, called with a token id as well, returns a
        // single token model.
        result.Data = OAuthAppService.AppTokenOverview(RequestContext, model.FkApp.Value, model.Id.Value);
        result.Succes = (result.Data != null);

        if (result.Succes)
        {
            // FormData holds the full scope records from AvailableScopes whose ids appear in the
            // token's Scopes, so the client gets scope details and not bare ids; a token with null
            // Scopes yields an empty list.
            result.FormData = new { 
                Scope = OAuthAppService.AvailableScopes()
                .Where(s => s.Id is not null && result.Data.Scopes is not null && result.Data.Scopes.Contains(s.Id.Value)).ToList()
            };
        }
        return Json(result);
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppTokenDelete([FromBody]OauthTokenViewModel model)
    {
        if (model?.Id is null) throw new InvalidRequestException();

        var result = CreateResponse();
        result.Succes = OAuthAppService.AppTokenDelete(RequestContext, model.Id.Value);

        return Json(result);
    }

    [AjaxRequest]
    [SessionRequestValidator]
    [SessionUpdate]
    public IActionResult AppTokenCreate([FromBody]OAuthTokenSaveViewModel model)
    {
        // FkApp is checked before validation, so a body without it throws instead of returning
        // ModelState errors.
        if (model?.FkApp is null) throw new InvalidRequestException();

        var result = CreateResponse();
        if (!ModelState.IsValid)
        {
            result.SetError(ModelState);
        }
        else
        {
            // Only the service's boolean is returned; no token data goes back to the client.
            result.Succes = OAuthAppService.AppTokenCreate(RequestContext,  model);
        }

        return Json(result);
    }
}
