// Stand-in for the maker's framework (QuaraNo.Cms, QuaraNo.Cms.Portal): the program host, the portal's
// services and request pipeline, and the mapping of exceptions to status codes.
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Activities;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Login;
using QuaraNo.Common.Encryption;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms
{
    public abstract class CmsProgramBase<TStartup> where TStartup : class
    {
        public static IHostBuilder CreateWebHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args).ConfigureWebHostDefaults(web => web.UseStartup<TStartup>());
    }
}

namespace QuaraNo.Cms.Portal
{
    public abstract class PortalStartupBase(IWebHostEnvironment env, IConfiguration configuration)
    {
        public IConfiguration Configuration { get; } = configuration;

        public virtual void ConfigureServices(IServiceCollection services)
        {
            EntityHelper.ConnectionString = Configuration.GetConnectionString("Cms");

            services.AddHttpContextAccessor();
            services.AddDataProtection();
            services.AddScoped<CmsRequestContext>();
            services.AddSingleton<RandomHelper>();
            services.AddSingleton<CmsAccountHelper>();
            services.AddSingleton<AccountPasswordHelper>();
            services.AddSingleton<CmsSettingsHelper>();
            services.AddSingleton<EncrypedKeyhelper>();
            services.AddSingleton<ICmsActivitiesService, CmsActivitiesService>();
            services.AddSingleton<ICmsLoginService, CmsLoginService>();
            services.AddControllersWithViews(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
                .AddNewtonsoftJson(options => options.SerializerSettings.ContractResolver = new DefaultContractResolver());
        }

        public virtual void Configure(IApplicationBuilder app)
        {
            EntitySchema.CreateTables();
            EncrypedKeyhelper.Default = app.ApplicationServices.GetRequiredService<EncrypedKeyhelper>();

            app.Use(HandleExceptions);
            app.UseRouting();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapGet("/cms/{name:regex(^(jquery|app)$)}.js", (string name) =>
                    Results.Stream(typeof(PortalStartupBase).Assembly.GetManifestResourceStream(name + ".js")!, "text/javascript"));
                endpoints.MapControllerRoute("default", "{controller}/{action}/{id?}");
            });
        }

        /// <summary>
        /// Answers an exception with its status code (500 for others): JSON with its message, or for a
        /// page that needs a signed-in account, a link to the sign-in page.
        /// </summary>
        private static async Task HandleExceptions(HttpContext context, Func<Task> next)
        {
            try
            {
                await next();
            }
            catch (Exception ex) when (!context.Response.HasStarted)
            {
                var status = (ex as CmsExceptionBase)?.StatusCode ?? 500;
                if (status == 500) context.RequestServices.GetRequiredService<ILogger<PortalStartupBase>>().LogError(ex, "Request failed");
                context.Response.Clear();
                context.Response.StatusCode = status;
                if (status == 401 && context.Request.Headers.XRequestedWith != "XMLHttpRequest")
                {
                    var signIn = "/PortalAccount/SignIn?returnUrl=" + WebUtility.UrlEncode(context.Request.Path + context.Request.QueryString);
                    context.Response.ContentType = "text/html";
                    await context.Response.WriteAsync($"<p>{WebUtility.HtmlEncode(ex.Message)}. <a href=\"{signIn}\">Sign in</a></p>");
                    return;
                }
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync(JsonConvert.SerializeObject(new VerboseResponseResult { Error = ex.Message }));
            }
        }
    }
}
