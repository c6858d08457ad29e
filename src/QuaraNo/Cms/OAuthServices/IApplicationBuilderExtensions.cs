/*
 * Registers the OAuth services in the dependency-injection container, and after the app is built
 * hands the resolved OauthService to a callback that registers handlers. The Add methods must run
 * during service setup, before UseOAuthServices resolves OauthService from ApplicationServices.
 */
using Microsoft.AspNetCore.Builder;

using Microsoft.Extensions.DependencyInjection;

using QuaraNo.Cms.OAuthService.Common;
using QuaraNo.Cms.OAuthServices.Common;

namespace QuaraNo.Cms.OAuthServices
{
    public static class IApplicationBuilderExtensions
    {

        public static void AddOauthServices(this IServiceCollection services)
        {
            services.AddSingleton<OauthService, SimpleOauthService>();
            services.AddSingleton<OAuthAppDatabaseContextService>();
        }
        public static void AddOauthServices<T>(this IServiceCollection services) where T : OauthServiceBase
        {
            services.AddSingleton<T>();
            // T is registered both as itself and as OauthService, which are two separate singleton
            // registrations, so resolving T and resolving OauthService can yield distinct
            // instances.
            services.AddSingleton<OauthService, T>();

            services.AddSingleton<OAuthAppDatabaseContextService>();
            services.AddSingleton<CmsOAuthLoginService>();
        }

        public delegate void OAuthRegisterHandlerDelegate(OauthService service);



        public static IApplicationBuilder UseOAuthServices(this IApplicationBuilder builder, OAuthRegisterHandlerDelegate register)
        {
            var services = builder.ApplicationServices;

            var oAuthService = services.GetService<OauthService>();
            // A null callback only skips registration, and the builder is still returned for
            // chaining.
            if (register is not null) {

                register(oAuthService);
            }

            return builder;
        }

    }
}
