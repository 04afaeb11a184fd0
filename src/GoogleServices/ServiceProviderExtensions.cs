using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.GoogleServices.Analytics;
using QuaraNo.Cms.GoogleServices.TagManager;

namespace QuaraNo.Cms.GoogleServices
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Registers the script service, two of the consent choice providers and the tag manager
        /// service as single shared instances.
        /// </summary>
        public static IServiceCollection UseGoogleAnalytics(this IServiceCollection services)
        {
            services
                .AddSingleton<IGoogleAnalyticsScriptService, GoogleAnalyticsScriptService>()
                .AddSingleton<GoogleAnalyticsUserData>()
                .AddSingleton<GoogleAnalyticsPersonalization>()
                .AddSingleton<TagManagerService>()
                ;

            return services;
        }
    }
}
