/*
 * Web startup that reuses the portal base configuration and adds the OAuth services with
 * SimpleOauthService as the implementation.
 */
using Microsoft.AspNetCore.Hosting;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using QuaraNo.Cms.OAuthService.Common;

namespace QuaraNo.Cms.OAuthServices
{
    public class Startup : Portal.PortalStartupBase
    {
        public Startup(IWebHostEnvironment env, IConfiguration configuration) : base(env, configuration)
        {


        }
        public override void ConfigureServices(IServiceCollection services)
        {
            base.ConfigureServices(services);

            // Runs after the base registrations, and the generic overload also registers
            // CmsOAuthLoginService, which the parameterless overload does not.
            services.AddOauthServices<SimpleOauthService>();
        }
    }
}
