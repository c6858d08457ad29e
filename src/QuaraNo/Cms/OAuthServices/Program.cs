/*
 * Entry point that builds and runs the web host through the builder inherited from CmsProgramBase,
 * set up with Startup.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace QuaraNo.Cms.OAuthServices
{
    public class Program : CmsProgramBase<Startup>
    {
        public static void Main(string[] args)
        {
            CreateWebHostBuilder(args).Build().Run();
        }
    }
}
