/*
 * Runs the browser and command-line authorization-code flows of an OAuth provider, plus the token
 * endpoint that exchanges the codes it issues. A request-token activity is saved per attempt, tied
 * to the domain and session, and carried between requests as an encrypted id. Each action moves
 * that activity through the OAuthAuthorizeWorkflow steps: Authorize, then AuthorizeLogin, then
 * AuthorizeLoginAttempt, then AuthorizeRequest, then AuthorizeConfirm when needed. Each step only
 * accepts the activity in the state the previous step left it in. Completion issues a code that
 * Token later decrypts, and protected virtual URL builders let subclasses reroute any step.
 */
using QuaraNo.Cms.Requests;
using QuaraNo.Cms.Session;
using QuaraNo.Cms.Activities;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Controllers;
using QuaraNo.Cms.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Extensions.RequestContext;
using QuaraNo.Cms.OAuthService.Common.Entities;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Cms.OAuthServices.Common.Exceptions;
using QuaraNo.Common;
using QuaraNo.Orm.Entities;
using QuaraNo.Cms.Portal.Controllers;
using QuaraNo.Cms.Portal;

namespace QuaraNo.Cms.OAuthServices.Controllers
{
    /// <summary>
    /// Generic over the concrete OAuth service so that subclasses get a typed OAuthService. It also
    /// exposes the service through IOAuthController.
    /// </summary>
    public abstract class CmsApiControllerBase<T> : CmsControllerBase, IOAuthController where T:OauthServiceBase
    {
        public readonly ICmsActivitiesService CmsActivitiesService;
        public readonly T OAuthService; 
       
        /// <summary>
        /// Resolves T from the service provider instead of taking it as a constructor parameter. A
        /// missing registration fails when the controller is constructed, before any action runs.
        /// </summary>
        public CmsApiControllerBase(CmsRequestContext requestContext,IServiceProvider services, ICmsActivitiesService activitiesService) : base(requestContext)
        {
            CmsActivitiesService = activitiesService;
            T service = services.GetService<T>();
            if (service==null) throw new Exception("Can't resolve "+typeof(T).Name);
            OAuthService = service;

            // The layout is chosen per domain here, so every view rendered by these actions gets
            // the domain's layout.
            requestContext.SetViewHelperLayoutByDomain();
        }

        #region Authorization Client Controller
        public const string OAuthReferrer = "oauth_referrer";
         [HttpPost]
        public virtual JsonResult Token(
            [FromForm] string client_id, [FromForm] string redirect_uri,
            [FromForm] string client_secret,
            [FromForm] string code, 
            [FromForm] string grant_type, 
            [FromForm] string refresh_token)
        {
            // Token always answers with JSON. Validation failures are thrown rather than written
            // into the response.
            var response = CreateResponse<ExchangeAccessTokenResultModel>();
            // The grant_type string is converted to the OauthGrantType enum. Any value that does
            // not map to AuthorizationCode or RefreshToken falls through to the default branch and
            // ends as PageNotFoundException.
            var oauthGrantType =ConvertValue.To<OauthGrantType>(grant_type);
            switch (oauthGrantType)
            {
                case OauthGrantType.AuthorizationCode:
                    // The code is the encrypted id produced by CreateAuthorizationToken.
                    // Decrypting it yields the id of the OAuthAuthorizationActivity, and a code
                    // that does not decrypt to a value throws here.
                    uint fkActivity =RequestContext.EncryptedKey().Retrieve<uint?>(code)??throw new NullReferenceException();

                    OAuthAuthorizationActivity activity = CmsActivitiesService.FetchById<OAuthAuthorizationActivity>(fkActivity);
                    if (activity == null) throw new InvalidRequestException();

                    // Both client_id and redirect_uri must match exactly what was stored when the
                    // code was issued. The secret check itself is left to ExchangeAccessToken.
                    if (activity.request.client_id != client_id) throw new InvalidRequestException();
                    if (activity.request.redirect_uri != redirect_uri) throw new InvalidRequestException();

                    response.Data = OAuthService.ExchangeAccessToken(activity, client_secret);
                    // Succes only reflects whether the service returned token data. A null result
                    // gives a JSON response with Succes false, not an exception.
                    response.Succes = response.Data != null;
                    break;
                case OauthGrantType.RefreshToken:
                    // An empty or missing refresh_token is rejected before the service is called.
                    if(string.IsNullOrEmpty(refresh_token)) throw new Exception("Invalid refresh token");
                    response.Data = OAuthService.RefreshAccessToken(client_id,client_secret, refresh_token);
                    response.Succes = response.Data != null;
                    break;
                default:
                    throw new PageNotFoundException();
            }

            return Json(response);
        }
        [HttpPost]
        public virtual JsonResult AuthorizeCli([FromBody] AuthorizeModel authorizeModel)
        {
            // Declared outside the try so both catch blocks can mark an already saved activity as
            // failed.
            OAuthRequestTokenActivity activity = null;
            // AuthorizeCli covers the flow without a browser: the client posts the user's
            // credentials directly and gets the code back in the JSON body, without redirects or a
            // consent page.
            var response = CreateResponse<AuthorizeResponseModel>();
            try
            {
                RequestTokenModel request = new RequestTokenModel();
                request.client_id = authorizeModel.client_id;
                request.redirect_uri = authorizeModel.redirect_uri;
                request.response_type = authorizeModel.response_type;
                // Scopes come as one comma-separated string, so "read,write" becomes ["read",
                // "write"]. An empty string becomes null, which the IsEmpty check below rejects.
                request.scope = !string.IsNullOrEmpty(authorizeModel.scope) ? authorizeModel.scope.Split(',').ToList() : null;
                request.state = authorizeModel.state;

                // The app lookup runs before scope validation, so an unknown client_id reports
                // "Invalid application" even when the scope is also bad.
                OauthAppEntity app = OAuthService.GetAppByClientId(request);
                if (app == null) throw new Exception("Invalid application");

                if (request.scope.IsEmpty()) throw new Exception("Invalid scope");
                if (!OAuthService.ValidateScope(request.scope)) throw new Exception("Invalid scope");

                VerboseLoginResponseResult responseLogin = null;

                // The EntityHelper is only kept open for the credential check and is disposed
                // before any activity is saved.
                using (EntityHelper h  = EntityHelper.Create())
                {
                    ICmsLoginService service = RequestContext.GetService<ICmsLoginService>();
                    SignInModel model = new SignInModel();
                    model.Email = authorizeModel.username;
                    model.Password = authorizeModel.password;
                    responseLogin = service.ValidateLogin(h, RequestContext,Url,model);

                }

                // A null login result is treated like Inactive, so it ends as an authentication
                // failure. Only Valid goes on. The other listed statuses map to their own OAuth
                // exceptions, and any unlisted status becomes InvalidRequestException.
                switch (responseLogin?.Status??AccountStatus.Inactive)
                {
                    case AccountStatus.RequiresPasswordChange:
                        throw new OAuthAuthPasswordChangeRequiredException();
                    case AccountStatus.Locked:
                        throw new OAuthAccountLockedOutException();
                    case AccountStatus.Inactive:
                    case AccountStatus.Anonymous:
                    case AccountStatus.Registered:
                    case AccountStatus.New:
                    case AccountStatus.RequiresVerification:    
                        throw new OAuthAuthenticationFailedException();
                    default:
                        throw new InvalidRequestException();
                    case AccountStatus.Valid:
                        // The activity is saved and the code created inside a local request
                        // context for the signed-in account, so both are recorded under that
                        // account. The outer context is not used for this.
                        using (var local = RequestContext.Stack.CreateLocalRequestContext(RequestContext.Domain, RequestContext.DomainDns, responseLogin.Account))
                        {
                            activity = new OAuthRequestTokenActivity() { RequestToken = request, Progress = (int)OAuthAuthorizeWorkflow.Requested, Account = responseLogin.Account };
                            if (!activity.Save(local)) throw new Exception("Request failed");
                            // ConfirmAuthorize marks the activity Completed at once; this path
                            // never shows a consent step.
                            response.Data = ConfirmAuthorize(activity, local);
                            response.Succes = response.Data != null;
                            return Json(response);
                        }
                }

            }
            catch (CmsExceptionBase ex)
            {
                if (activity != null)
                {
                    activity.Progress = (int)OAuthAuthorizeWorkflow.Error;
                    activity.Error = ex.Message;
                    activity.Save(RequestContext);
                }
                // CMS exceptions carry their own HTTP status, and 500 is used when they do not set
                // one. Other exceptions, in the next handler, keep the default status and only set
                // the error in the body.
                Response.StatusCode = ex.StatusCode.GetValueOrDefault(500);
                response.SetError(ex);
                return Json(response);
            }
            catch (Exception ex)
            {

                if (activity != null)
                {
                    activity.Progress = (int)OAuthAuthorizeWorkflow.Error;
                    activity.Error = ex.Message;
                    activity.Save(RequestContext);
                }
                response.SetError(ex);
                return Json(response);
            }
        }
        /// <summary>
        /// Entry point of the browser flow. Validated requests are redirected to the login page,
        /// and errors go back to the client's redirect_uri once the client is known.
        /// </summary>
        [HttpGet]
        public virtual IActionResult Authorize(
            [FromQuery] string client_id, [FromQuery]string redirect_uri, [FromQuery] string scope,
            [FromQuery] string response_type, [FromQuery] string state)
        {
            // Without a redirect_uri there is nowhere to send errors, so the request fails
            // outright.
            if (string.IsNullOrEmpty(redirect_uri)) throw new InvalidRequestException();
            OauthAppEntity app = null;
            try
            {
                RequestTokenModel request = new RequestTokenModel();
                request.client_id = client_id;
                request.redirect_uri = redirect_uri;
                request.response_type = response_type;
                request.scope = !string.IsNullOrEmpty(scope) ? scope.Split(',').ToList() : null;
                request.state = state;

                
                app = OAuthService.GetAppByClientId(request);
                if (app == null) throw new Exception("Invalid application");

                if (request.scope.IsEmpty()) throw new Exception("Invalid scope");
                if (!OAuthService.ValidateScope(request.scope)) throw new Exception("Invalid scope");

                // A session is created if needed because GetActivity later requires that the
                // activity's FkSession matches the current session. The login, consent and cancel
                // steps must come from the same browser session.
                if (!RequestContext.HasSession())
                {
                    RequestContext.Session.SetSession();
                }

                // The activity starts with no account; FkAccount is filled in only after a
                // successful login attempt.
                OAuthRequestTokenActivity activity = new OAuthRequestTokenActivity()
                {
                    RequestToken = request,
                    FkAccount = null,
                    FkSession = RequestContext.Session.SessionId,
                    FkDomain = RequestContext.Domain.Id,
                    Progress = (int)OAuthAuthorizeWorkflow.Requested
                };
                if (!activity.Save(RequestContext)) throw new Exception("Request failed");

                var url = GetAuthorizeLoginUrl(activity);
                return Redirect(url);

            }
            catch (Exception ex)
            {
                // Errors are rethrown until the app has been resolved. After that, and only then,
                // are they reported by redirecting to the caller-supplied redirect_uri with an
                // error parameter added to its existing query.
                if (app == null) throw;
                Dictionary<string, string> query = new Dictionary<string, string>();
                query.Add("error", ex.Message);
                UriBuilder builder = new UriBuilder(redirect_uri);
                builder.Query = QueryHelpers.AddQueryString(builder.Query, query);
                return Redirect(builder.ToString());
            }
        }

        /// <summary>
        /// The URL builders below put the activity id into links only in encrypted form. Subclasses
        /// can override any of them to route the flow through other actions.
        /// </summary>
        protected virtual string GetAuthorizeLoginUrl(OAuthRequestTokenActivity activity)
        {
            return Url.Action(nameof(AuthorizeLogin),
                new { id = RequestContext.EncryptedKey().Get( activity.Id), redirect_uri = activity.RequestToken.redirect_uri });
        }
        /// <summary>
        /// Both the two-factor and the password-update links post to AuthorizeLoginAttempt without
        /// an id. That action reads the activity id from the posted login key instead.
        /// </summary>
        protected virtual string GetSignIn2FaUrl(OAuthRequestTokenActivity activity)
        {
            return Url.Action(nameof(AuthorizeLoginAttempt));
        }
        protected virtual string GetUpdatePWUrl(OAuthRequestTokenActivity activity)
        {
            return Url.Action(nameof(AuthorizeLoginAttempt));
        }
        protected virtual string GetAuthorizeCancelUrl(OAuthRequestTokenActivity activity)
        {
            return Url.Action(nameof(CancelAuthorize), new { key = RequestContext.EncryptedKey().Get(activity.Id) });
        }
        protected virtual string GetAuthorizeLoginConfirmUrl(OAuthRequestTokenActivity activity)
        {
            return Url.Action(nameof(AuthorizeLoginAttempt), new { id = RequestContext.EncryptedKey().Get(activity.Id) });
        }
        protected virtual string GetAuthorizeRedirectUrl(OAuthRequestTokenActivity activity)
        {
            return Url.Action(nameof(AuthorizeRequest), new { id = RequestContext.EncryptedKey().Get(activity.Id), redirect_uri = activity.RequestToken.redirect_uri });
        }
        protected virtual string GetAuthorizeConfirmUrl()
        {
            return Url.Action(nameof(AuthorizeConfirm));
        }

        /// <summary>
        /// Decrypts the string id and delegates to the numeric overload. An empty id becomes
        /// PageNotFoundException.
        /// </summary>
        protected virtual OAuthRequestTokenActivity GetActivity(CmsRequestContext requestContext, string id)
        {
            if (string.IsNullOrEmpty(id)) throw new PageNotFoundException();
            return GetActivity(requestContext, RequestContext.EncryptedKey().Retrieve<uint>(id));
        }
        /// <summary>
        /// Reloads the activity and checks that it belongs to the current domain and session and
        /// has not timed out. When it references an authorization, the current user must also hold
        /// that authorization. Every step of the flow goes through here.
        /// </summary>
        protected virtual OAuthRequestTokenActivity GetActivity(CmsRequestContext requestContext, uint id)
        {
            OAuthRequestTokenActivity activity = null;
            if ((activity= CmsActivitiesService.FetchById<OAuthRequestTokenActivity>(id)) == null) throw new Exception("Can't restore activity");
            if (activity.FkDomain != RequestContext.Domain.Id) throw new Exception("Domain mismatch");
            if (activity.FkSession != RequestContext.Session.SessionId) throw new Exception("Session mismatch");
            // The age is measured from DateCreated, not from the last step. With
            // AuthorizeTimeoutSeconds at 600, an activity created 660 seconds ago fails even if
            // its last step was just completed.
            if ((DateTime.Now -activity.DateCreated.Value).TotalSeconds> OAuthService.AuthorizeTimeoutSeconds)
                throw new Exception("Timeout");
            if(activity.FkAuthorization!=null)
            {
                if (!RequestContext.IsAuthorized(activity.FkAuthorization.Value)) throw new Exception("You don't have the rights to create an oauth token");

            }
            return activity;
        }
        /// <summary>
        /// Progress values stored on the activity. Each action accepts one state and sets the next;
        /// Error (-1) and Completed (100) are final, since no action accepts them.
        /// RequiresPasswordChange is only accepted by CancelAuthorize.
        /// </summary>
        public enum OAuthAuthorizeWorkflow
        {
            Error=-1,
            Requested = 0,
            OnLogin = 1,
            RequiresPasswordChange = 2,
            AfterLogin = 3,
            OnConfirm = 4,
            Completed = 100
        }
        /// <summary>
        /// Shows the sign-in page for a freshly requested activity. Any failure sends the user back
        /// to the client with the error.
        /// </summary>
        public virtual IActionResult AuthorizeLogin(
             string id, string redirect_uri)
        {
            OAuthRequestTokenActivity activity = null;
            try
            {
                if ((activity= GetActivity(RequestContext, id)) == null) throw new InvalidRequestException();
                // Accepting only Requested makes this page single-use. Reloading it after the move
                // to OnLogin gives "Authorization expired".
                if (activity.Progress != (int)OAuthAuthorizeWorkflow.Requested) throw new Exception("Authorization expired");
                RequestTokenModel request;
                OauthAppEntity app;
                if ((request = activity.RequestToken) == null) throw new PageNotFoundException();
                if ((app = OAuthService.GetAppByClientId(request)) == null) throw new InvalidRequestException();
                // OnLogin is saved before the view renders; AuthorizeLoginAttempt and
                // CancelAuthorize both require it.
                activity.Progress = (int)OAuthAuthorizeWorkflow.OnLogin;
                activity.Save(RequestContext);
                if (!RequestContext.Session.HasSession())
                {
                    RequestContext.Session.SetSession();
                }

                // The login key carries the activity and session ids to the view. The view posts
                // them back so that AuthorizeLoginAttempt can find the activity.
                ViewBag.OAuthLogin = new OAuthSignInModel
                {
                    Key=new SignInModel.LoginKey()
                    {
                        FkActivity=activity.Id,
                        FkSession=RequestContext.Session.SessionId
                    },
                    ConfirmUrl=GetAuthorizeLoginConfirmUrl(activity),
                    CancelUrl = GetAuthorizeCancelUrl(activity),
                    SignIn2FaUrl = GetSignIn2FaUrl(activity),
                    UpdatePWUrl = GetUpdatePWUrl(activity)

                };

                return View(OAuthServiceViews.AuthorizeLogin);
            }
            catch (Exception ex)
            {
                // GetErrorRedirect takes the target from the stored activity. If GetActivity
                // failed and activity is still null, it throws PageNotFoundException instead of
                // redirecting.
                return Redirect(GetErrorRedirect(ex,activity, redirect_uri));
            }

        }

        /// <summary>
        /// Maps a sign-in validation state to a localized CMS message. It returns null when there
        /// is no validation, when the state is Valid, when the email is missing, or when the state
        /// is not listed; the caller then falls back to the validation's own error.
        /// </summary>
        protected virtual string GetErrorMessage(SignInModel model)
        {
            if (model.Validation == null) return null;

            switch (model.Validation.State)
            {
                case SignInState.Valid:
                    return null;
                case SignInState.Valid2:
                    return RequestContext.CmsMessages("message_already_signed_in");
                case SignInState.ErrorPasswordValidationRequirementsNotMet:
                    return RequestContext.CmsMessages("ErrorPasswordValidationRequirementsNotMet");
                case SignInState.ErrorPasswordValidationDontMatch:
                    return RequestContext.CmsMessages("ErrorPasswordValidationDontMatch");
                case SignInState.ErrorWrongOTP:
                    return RequestContext.CmsMessages("signin-topt-invalid");
                case SignInState.ErrorMissingOTP:
                    return RequestContext.CmsMessages("signin-requires-totp");
                case SignInState.ErrorIncorrectLoginPassword:
                    return RequestContext.CmsMessages("ErrorNotAuthorizedException");
                case SignInState.ErrorAccountLockedOut:
                    return RequestContext.CmsMessages("Error_account_lockout_period");
                case SignInState.ErrorMissingLoginPassword:
                    return RequestContext.CmsMessages("ErrorLoginPasswordInvalid");
                case SignInState.ErrorMissingEmail:
                default:
                    return null;
            }
        }

        [AjaxRequest]
        [SessionUpdate]
        [SessionRequestValidator]
        public virtual IActionResult AuthorizeLoginAttempt(
            [FromBody] OAuthSignInModel model)
        {
            // Returns JSON in every case. Errors are reported with SetError inside the body rather
            // than by throwing.
            var response = CreateResponse();
            OAuthRequestTokenActivity activity = null;
            try
            {
                if (model == null) throw new InvalidRequestException();
                // The activity id comes from the posted key, not from the route, so a body without
                // FkActivity is rejected.
                uint activityId =  model.Key.FkActivity?? throw new InvalidRequestException();
                if ((activity=GetActivity(RequestContext,activityId)) == null) throw new InvalidRequestException();
                if (activity.Progress != (int)OAuthAuthorizeWorkflow.OnLogin) throw new Exception("Authorization expired");
                RequestTokenModel request;
                OauthAppEntity app;
                if ((request = activity.RequestToken) == null) throw new PageNotFoundException();
                if ((app = OAuthService.GetAppByClientId(request)) == null) throw new InvalidRequestException();

                var helper = RequestContext.GetService<ICmsLoginService>();

                // Credential, two-factor and password checks all happen inside
                // OauthValidateSignIn, which records the result on model.Validation.
                if (!OauthCmsLoginService.OauthValidateSignIn(helper, RequestContext, model))
                {
                    string errorMessage = GetErrorMessage(model);
                    // An exception from validation is rethrown only when no known state explains
                    // the failure. The catch below turns it into an error response.
                    if (errorMessage == null && model.Validation.Ex != null) throw model.Validation.Ex;
                    // Known sign-in failures return 401 together with the model, so the page can
                    // show the message and the form it belongs to.
                    Response.StatusCode = HttpStatusCodes.Unauthorized;
                    
                    response.Data = model;
                    response.Succes = false;
                    response.Error = errorMessage ?? model.Validation.Error;
                    response.FormID = model.Validation.FormId;
                }
                else
                {
                    // The account is taken from the key filled in by the sign-in check. Moving to
                    // AfterLogin lets AuthorizeRequest run next.
                    activity.FkAccount = model.Key.FkAccount;
                    activity.Progress = (int)OAuthAuthorizeWorkflow.AfterLogin;
                    activity.Save(RequestContext);
                    response.Succes = true;
                    response.Redirect = GetAuthorizeRedirectUrl(activity);
                }

            }
            catch (Exception ex)
            {
                response.SetError(ex);
            }
            return Json(response);
        }

        /// <summary>
        /// After login, either completes the flow at once when the account already holds the
        /// requested scopes for this app, or shows the consent page.
        /// </summary>
        public virtual IActionResult AuthorizeRequest(
            string id, string redirect_uri
            )
        {
            OAuthRequestTokenActivity activity = null;
            try
            {
                if ((activity = GetActivity(RequestContext, id)) == null) throw new InvalidRequestException();
                if (activity.Progress != (int)OAuthAuthorizeWorkflow.AfterLogin) throw new Exception("Authorization expired");
                RequestTokenModel request;
                OauthAppEntity app;
                if ((request = activity.RequestToken) == null) throw new PageNotFoundException();
                if ((app = OAuthService.GetAppByClientId(request)) == null) throw new InvalidRequestException();
                using (EntityHelper h = EntityHelper.Create())
                {
                    var helper = RequestContext.GetService<CmsAccountHelper>();
                    // FkAccount is read with .Value and no null check. AfterLogin is only set
                    // after FkAccount has been filled in by AuthorizeLoginAttempt.
                    var account = helper.GetAccountById(h, RequestContext.Domain, activity.FkAccount.Value);

                    // A missing account and an inactive account both fail here, since the
                    // comparison with true is false for null.
                    if (account?.IsActive!=true) throw new Exception("Invalid account");

                    using (var local = RequestContext.Stack.CreateLocalRequestContext(RequestContext.Domain, RequestContext.DomainDns, account))
                    {
                        // When the scopes were granted before, the consent page is skipped: the
                        // activity is completed and the browser goes straight to redirect_uri with
                        // a code.
                        if (OAuthService.ValidateAppScopeAccount(app.Id, activity.RequestToken.scope, account.Id.Value))
                        {
                            activity.Progress = (int)OAuthAuthorizeWorkflow.Completed;
                            activity.Save(local);
                            return new RedirectResult(CreateAuthorizationTokenUrl(local, app, activity));
                        }
                        else
                        {
                            // The view model carries the plain activity id. AuthorizeConfirm gets
                            // it back and checks it through GetActivity's domain, session and
                            // state checks.
                            ViewData.Add("authorize", new OauthAuthorizationViewModel()
                            {
                                Id = activity.Id,
                                Description = app.Description,
                                Scope = activity.RequestToken.scope,
                                Account = account.Name,
                                Avatar = null,
                                ConfirmUrl = GetAuthorizeConfirmUrl()
                            });
                            // OnConfirm is what AuthorizeConfirm requires. Until then, reaching
                            // this page again fails as expired.
                            activity.Progress = (int)OAuthAuthorizeWorkflow.OnConfirm;
                            activity.Save(local);
                            if (!RequestContext.Session.HasSession())
                            {
                                RequestContext.Session.SetSession();
                            }

                            return View(OAuthServiceViews.AuthorizeRequest);
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                return Redirect(GetErrorRedirect(ex, activity, redirect_uri));
            }
        }

        /// <summary>
        /// The encrypted key comes from the route path, as built by GetAuthorizeCancelUrl.
        /// </summary>
        [Route("[controller]/[action]/{key}")]
        [AjaxRequest]
        [SessionUpdate]
        [SessionRequestValidator]
        public virtual IActionResult CancelAuthorize(string key,
            [FromBody] SessionRequestModel model)
        {
            
            var response = CreateResponse();
            OAuthRequestTokenActivity activity = null;
            try
            {
                uint activityId = RequestContext.EncryptedKey().Retrieve<uint?>(key) ?? throw new Exception("Invalid key");
                if ((activity = GetActivity(RequestContext, activityId)) == null) throw new InvalidRequestException();
                // A stored Progress that does not convert to the enum counts as Error, so it is
                // refused as expired.
                OAuthAuthorizeWorkflow workflow = ConvertValue.To<OAuthAuthorizeWorkflow?>(activity.Progress) ?? OAuthAuthorizeWorkflow.Error;
                switch (workflow)
                {
                    // Cancel is allowed only while the user is between the login page and consent.
                    // Requested, OnConfirm and final states are refused; cancelling at consent
                    // goes through AuthorizeConfirm with Confirm false.
                    case OAuthAuthorizeWorkflow.OnLogin:
                    case OAuthAuthorizeWorkflow.RequiresPasswordChange:
                    case OAuthAuthorizeWorkflow.AfterLogin:
                        break;

                    default: throw new Exception("Authorization expired");
                }
                using (EntityHelper h = EntityHelper.Create())
                {
              
                    activity.Progress = (int)OAuthAuthorizeWorkflow.Error;
                    activity.Error = "Cancelled by user";
                    activity.Save(RequestContext);
                    // The redirect sends error=Cancelled, plus the original state, to the client's
                    // redirect_uri. Succes is true because the cancel itself worked.
                    response.Redirect = GetErrorRedirect("Cancelled", activity,null);
                    response.Succes = true;
             
                }

            }
            catch (Exception ex)
            {
                response.SetError(ex);
                // Once the activity is known, failures also come back with a redirect to the
                // client, so the browser can leave the flow.
                if (activity != null) response.Redirect = GetErrorRedirect(ex, activity, null);
            }

            return Json(response);

        }
        /// <summary>
        /// Receives the user's decision from the consent page posted by AuthorizeRequest.
        /// </summary>
        [AjaxRequest]
        [SessionUpdate]
        [SessionRequestValidator]
        public virtual IActionResult AuthorizeConfirm(
            [FromBody] OauthAuthorizationViewModel auth)
        {       
            var response = CreateResponse();
            OAuthRequestTokenActivity activity = null;
            try
            {
                // Model binding errors are rejected before the activity is looked up. The
                // GetActivity call still reads auth.Id.Value directly.
                if (!ModelState.IsValid) throw new InvalidRequestException();
                if ((activity = GetActivity(RequestContext, auth.Id.Value)) == null) throw new InvalidRequestException();
                if (activity.Progress != (int)OAuthAuthorizeWorkflow.OnConfirm) throw new Exception("Authorization expired");
             
                using (EntityHelper h = EntityHelper.Create())
                {
                    var helper = RequestContext.GetService<CmsAccountHelper>();
                    // A missing FkAccount is reported as "Invalid account" instead of a null
                    // dereference.
                    var account = helper.GetAccountById(h, RequestContext.Domain, activity.FkAccount??throw new Exception("Invalid account"));
                    if (account?.IsActive != true) throw new Exception("Invalid account");
                    using (var local = RequestContext.Stack.CreateLocalRequestContext(RequestContext.Domain, RequestContext.DomainDns, account))
                    {
                        // Only an explicit true grants access. False or null is treated as a
                        // refusal and ends the activity with error Cancelled.
                        if (auth.Confirm == true)
                        {
                            activity.Progress = (int)OAuthAuthorizeWorkflow.Completed;
                            activity.Save(local);
                            response = ConfirmAuthorizeRedirect(activity, response, local);
                        }
                        else
                        {
                            activity.Progress = (int)OAuthAuthorizeWorkflow.Error;
                            activity.Error = "Cancelled";
                            activity.Save(RequestContext);
                            response.Redirect = GetErrorRedirect("Cancelled", activity, null);
                            response.Succes = true;
                        }


                    }

                }

            }
            catch (Exception ex)
            {
                response.SetError(ex);
                if (activity != null) response.Redirect = GetErrorRedirect(ex, activity, null);
            }

            return Json(response);
        }

        /// <summary>
        /// Uses the exception's message as the error text sent back to the client.
        /// </summary>
        protected virtual string GetErrorRedirect(Exception ex, OAuthRequestTokenActivity activity, string redirect_uri)
        {
            return GetErrorRedirect(ex.Message, activity, redirect_uri);
        }
        /// <summary>
        /// The redirect target is always the redirect_uri stored in the activity; the redirect_uri
        /// argument is not read. With no activity or no stored URI there is nowhere to go, so it
        /// throws PageNotFoundException.
        /// </summary>
        protected virtual string GetErrorRedirect(string error, OAuthRequestTokenActivity activity,string redirect_uri)
        {
            string url = activity?.RequestToken?.redirect_uri;
            if(string.IsNullOrEmpty(url)) throw new PageNotFoundException();
           
            Dictionary<string, string> query = new Dictionary<string, string>();
            query.Add("error", error);
            string state =activity?.RequestToken?.state;
            if(state!=null) query.Add("state", state);
            UriBuilder builder = new UriBuilder(url);
            // Existing query parameters are kept. A stored URI with query x=1, error "Timeout" and
            // state "abc" gives the query x=1&error=Timeout&state=abc.
            builder.Query = QueryHelpers.AddQueryString(builder.Query, query);
            return builder.ToString();

        }

        /// <summary>
        /// Creates the authorization record and returns the client's redirect_uri with state and
        /// code appended. Calling it twice issues two codes.
        /// </summary>
        protected virtual string CreateAuthorizationTokenUrl(CmsRequestContext requestContext, OauthAppEntity app, OAuthRequestTokenActivity activity)
        {
            string url = activity.RequestToken.redirect_uri;
            if (string.IsNullOrEmpty(url)) throw new PageNotFoundException();
            AuthorizeResponseModel response = CreateAuthorizationToken(app, activity,requestContext);
            Dictionary<string, string> query = new Dictionary<string, string>();

            UriBuilder builder = new UriBuilder(url);
            query.Add("state", response.state);
            query.Add("code",response.code);
            
            builder.Query= QueryHelpers.AddQueryString(builder.Query, query);
            return builder.ToString();

        }

        protected virtual AuthorizeResponseModel CreateAuthorizationToken(OauthAppEntity app, OAuthRequestTokenActivity activity, CmsRequestContext requestContext)
        {
            RequestTokenModel request = activity.RequestToken;
            // The service creates the authorization record under the given context, so the local
            // account context passed in by callers decides its owner.
            var auth = OAuthService.CreateAuthorizationToken(request,requestContext);

            return new AuthorizeResponseModel()
            {
                state = request.state,
                code = requestContext.EncryptedKey().Get(auth.Id)
            };
        }

        /// <summary>
        /// Browser variant of finishing the flow: it fills the redirect on the given response,
        /// leaving the browser to navigate. The caller must already have marked the activity
        /// Completed.
        /// </summary>
        protected virtual VerboseResponseResult ConfirmAuthorizeRedirect(OAuthRequestTokenActivity activity, VerboseResponseResult result, CmsRequestContext requestContext)
        {
            RequestTokenModel request = activity.RequestToken;
            OauthAppEntity app;
            if ((app = OAuthService.GetAppByClientId(request)) == null) throw new InvalidRequestException();
            result.Redirect = CreateAuthorizationTokenUrl(requestContext, app, activity);
            result.Succes = true;
          
            return result;
        }
        /// <summary>
        /// CLI variant: it marks the activity Completed itself and returns the code and state
        /// directly instead of a redirect URL.
        /// </summary>
        protected virtual AuthorizeResponseModel ConfirmAuthorize(OAuthRequestTokenActivity activity, CmsRequestContext requestContext)
        {
           
            activity.Progress = (int)OAuthAuthorizeWorkflow.Completed;
            activity.Save(requestContext);
            RequestTokenModel request = activity.RequestToken;
            OauthAppEntity app;
            if ((app = OAuthService.GetAppByClientId(request)) == null) throw new InvalidRequestException();
            return CreateAuthorizationToken(app, activity,requestContext);
        }
        #endregion

        #region OAuthController
       /// <summary>
       /// NonAction keeps MVC from exposing this public method as an endpoint; it exists for the
       /// IOAuthController interface.
       /// </summary>
       [NonAction]
       public OauthServiceBase GetOAuthService()
        {
            return OAuthService;
        }
        #endregion
    }

    
}
