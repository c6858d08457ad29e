// Stand-in for the maker's framework: controller bases, pager and filter models, and a plain sign-in page.
using Microsoft.AspNetCore.Mvc;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms
{
    public class AutoloadModel : iPagerModel
    {
        public int? Page { get; set; }
        public int? PageSize { get; set; }
    }

    public class KeyValueModel<T>(T id, string label)
    {
        public T Id { get; } = id;
        public string Label { get; } = label;
    }
}

namespace QuaraNo.Cms.Controllers
{
    public abstract class CmsControllerBase(CmsRequestContext requestContext) : Controller
    {
        public CmsRequestContext RequestContext { get; set; } = requestContext;

        protected VerboseResponseResult CreateResponse() => new();

        protected VerboseResponseResult<T> CreateResponse<T>() => new();
    }
}

namespace QuaraNo.Cms.Portal.Controllers
{
    public abstract class PortalControllerBase(CmsRequestContext requestContext) : Cms.Controllers.CmsControllerBase(requestContext)
    {
        /// <summary>Answers a page of a list; More tells whether the pager may find another page.</summary>
        protected IActionResult Autoload<T>(List<T> items, iPagerModel pager = null) =>
            Json(new VerboseResponseResult<List<T>> { Succes = true, Data = items, More = pager is not null && items.Count >= (pager.PageSize ?? 25) });
    }

    /// <summary>The stand-in's sign-in page: any account of the domain signs in through the login service.</summary>
    public class PortalAccountController(CmsRequestContext requestContext) : Cms.Controllers.CmsControllerBase(requestContext)
    {
        [HttpGet]
        public IActionResult SignIn(string returnUrl) => View(SignInView, new SignInModel());

        [HttpPost]
        public IActionResult SignIn([FromForm] SignInModel model, string returnUrl)
        {
            using var entityHelper = EntityHelper.Create();
            var result = RequestContext.GetService<ICmsLoginService>().ValidateLogin(entityHelper, RequestContext, Url, model);
            if (result.Status != AccountStatus.Valid)
            {
                Response.StatusCode = 401;
                ViewBag.Error = model.Validation.Error ?? result.Status.ToString();
                return View(SignInView, model);
            }
            return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl : "/");
        }

        private const string SignInView = "/Views/Portal/SignIn.cshtml";
    }
}

namespace QuaraNo.Cms.Portal.Account
{
    public class SimpleAccountModel
    {
        [EntityProjector(true)]
        [AccountField(AccountFieldIndex.Id)]
        public uint? Id { get; set; }

        [AccountField(AccountFieldIndex.Name)]
        public string Name { get; set; }

        [AccountField(AccountFieldIndex.Email)]
        public string Email { get; set; }
    }

    public class AccountOverviewAutoloadModel : AutoloadModel
    {
        public AccountFilter Filter { get; set; }

        public class AccountFilter
        {
            public string Query { get; set; }
            public List<uint> FkDomain { get; set; }
            public bool? ShowInactive { get; set; }
        }
    }

    public class PasswordChangeModel
    {
    }
}
