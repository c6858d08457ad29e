// Stand-in for the maker's framework (QuaraNo.Cms): the request context with the domain of the request
// host, the cookie session and its account, local contexts for another account, and the view helper.
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Authentication;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Common.Encryption;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms
{
    public class CmsRequestContext : IDisposable
    {
        private readonly IHttpContextAccessor _accessor;
        private readonly Dictionary<Type, object> _storage = [];
        private readonly CmsRequestContext _root;
        private DomainEntity _domain;
        private iAccountModel _account;
        private CmsViewHelper _viewHelper;
        private bool _domainLoaded;
        private bool _accountLoaded;

        public CmsRequestContext(IHttpContextAccessor accessor)
        {
            _accessor = accessor;
            _root = this;
            Session = new CmsSession(this);
            Stack = new CmsRequestContextStack(this);
        }

        internal CmsRequestContext(CmsRequestContext parent, DomainEntity domain, iAccountModel account)
        {
            _accessor = parent._accessor;
            _root = parent._root;
            Session = parent.Session;
            Stack = parent.Stack;
            _domain = domain;
            _account = account;
            _domainLoaded = _accountLoaded = true;
        }

        public HttpContext HttpContext => _accessor.HttpContext;

        public CmsSession Session { get; }

        public CmsRequestContextStack Stack { get; }

        /// <summary>The domain row whose dns is the host of the request; null when there is none.</summary>
        public DomainEntity Domain
        {
            get
            {
                if (!_domainLoaded)
                {
                    using var entityHelper = EntityHelper.Create();
                    _domain = entityHelper.FetchEntity<DomainEntity>(DomainFields.Dns == DomainDns);
                    _domainLoaded = true;
                }
                return _domain;
            }
        }

        public string DomainDns => HttpContext?.Request.Host.Host;

        /// <summary>The account the session is signed in to, when it belongs to this domain.</summary>
        public iAccountModel Account
        {
            get
            {
                if (!_accountLoaded)
                {
                    var fkAccount = Session.Entity?.GetValue<uint?>(SessionFields.FkAccount);
                    using var entityHelper = EntityHelper.Create();
                    _account = fkAccount is null ? null : GetService<CmsAccountHelper>().GetAccountById(entityHelper, Domain, fkAccount.Value);
                    _accountLoaded = true;
                }
                return _account;
            }
        }

        public T GetService<T>() => HttpContext.RequestServices.GetService<T>();

        public T Storage<T>(T model)
        {
            _storage[typeof(T)] = model;
            return model;
        }

        public T Storage<T>() => _storage.TryGetValue(typeof(T), out var model) ? (T)model : default;

        /// <summary>The stand-in has no message texts: a message is its key.</summary>
        public string CmsMessages(string key) => key;

        public CmsEncryptedKey EncryptedKey() => new(GetService<EncrypedKeyhelper>());

        public CmsSettings Settings() => GetService<CmsSettingsHelper>().Settings;

        public bool HasSession() => Session.HasSession();

        public bool HasAccount() => Account is not null;

        /// <summary>True when the account holds the role of that number.</summary>
        public bool IsAuthorized(uint fkAuthorization) => Account is AccountModel account && account.Roles.Contains(((CmsAuthorizationRoles)fkAuthorization).ToString());

        public List<DomainEntity> DomainCache()
        {
            using var entityHelper = EntityHelper.Create();
            return entityHelper.FetchCollection<DomainEntity>(DomainFields.Id != null);
        }

        public CmsViewHelper ViewHelper() => _root._viewHelper ??= new CmsViewHelper(this);

        public void SetViewHelperLayoutByDomain() => ViewHelper().Layout = CmsViewHelper.PortalLayout;

        public void Dispose()
        {
        }
    }

    public class CmsRequestContextStack(CmsRequestContext root)
    {
        public CmsRequestContext CreateLocalRequestContext(CmsRequestContext requestContext, iAccountModel account) => new(requestContext, requestContext.Domain, account);

        public CmsRequestContext CreateLocalRequestContext(DomainEntity domain, string domainDns, iAccountModel account) => new(root, domain, account);
    }

    /// <summary>The session row named by the session cookie.</summary>
    public class CmsSession(CmsRequestContext requestContext)
    {
        public const string CookieName = "cms_session";
        private SessionEntity _entity;
        private bool _loaded;

        public uint? SessionId => Entity?.Id;

        internal SessionEntity Entity
        {
            get
            {
                if (!_loaded)
                {
                    var key = requestContext.HttpContext?.Request.Cookies[CookieName];
                    using var entityHelper = EntityHelper.Create();
                    _entity = key is null ? null : entityHelper.FetchEntity<SessionEntity>(SessionFields.SessionKey == key);
                    _loaded = true;
                }
                return _entity;
            }
        }

        public bool HasSession() => Entity is not null;

        public void SetSession()
        {
            using var entityHelper = EntityHelper.Create();
            SetSession(entityHelper);
        }

        internal void SignIn(EntityHelper entityHelper, uint fkAccount)
        {
            if (!HasSession()) SetSession(entityHelper);
            _entity[SessionFields.FkAccount] = fkAccount;
            _entity.Save(entityHelper);
        }

        internal void Touch()
        {
            using var entityHelper = EntityHelper.Create();
            Entity[SessionFields.DateModified] = DateTime.Now;
            Entity.Save(entityHelper);
        }

        private void SetSession(EntityHelper entityHelper)
        {
            var key = new RandomHelper().CreateSalt(64);
            _entity = new SessionEntity();
            _entity[SessionFields.SessionKey] = key;
            _entity[SessionFields.DateCreated] = _entity[SessionFields.DateModified] = DateTime.Now;
            _entity.Save(entityHelper);
            _loaded = true;
            requestContext.HttpContext.Response.Cookies.Append(CookieName, key, new CookieOptions { HttpOnly = true, SameSite = SameSiteMode.Lax, Path = "/" });
        }
    }

    /// <summary>Picks the layout of a page: none for ajax requests, else the domain's or the portal's.</summary>
    public class CmsViewHelper(CmsRequestContext requestContext)
    {
        public const string PortalLayout = "/Views/Portal/Layout.cshtml";

        public string Layout { get; set; }

        public string DetectLayout() => requestContext.HttpContext.Request.Headers.XRequestedWith == "XMLHttpRequest" ? null : Layout ?? PortalLayout;
    }
}
