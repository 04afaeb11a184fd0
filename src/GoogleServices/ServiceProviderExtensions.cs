using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.GoogleServices.Analytics;
using QuaraNo.Cms.GoogleServices.TagManager;

namespace QuaraNo.Cms.GoogleServices
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Registers the script service, the four consent choice providers and the tag manager
        /// service as single shared instances.
        /// </summary>
        public static IServiceCollection UseGoogleAnalytics(this IServiceCollection services)
        {
            services
                .AddSingleton<IGoogleAnalyticsScriptService, GoogleAnalyticsScriptService>()
                .AddSingleton<GoogleAnalyticsUserData>()
                .AddSingleton<GoogleAnalyticsPersonalization>()
                .AddSingleton<GoogleAnalyticsStorage>()
                .AddSingleton<GoogleAnalyticsAdStorage>()
                .AddSingleton<TagManagerService>()
                ;

            return services;
        }
    }
}
