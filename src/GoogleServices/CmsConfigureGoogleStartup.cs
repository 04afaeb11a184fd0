/*
 * Startup hook for the Google services. ConfigureServices registers them through
 * UseGoogleAnalytics, and Configure adds no middleware. RenderEndOfHead writes site verification
 * meta tags into the head. RenderEndOfView appends the analytics script from the HTML helper
 * extensions, unless the view helper disables tracking.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Text;
using QuaraNo.Cms.GoogleServices.Analytics;
using QuaraNo.Cms.GoogleServices.TagManager;
using QuaraNo.Cms.Nodes;

namespace QuaraNo.Cms.GoogleServices
{
    public class CmsConfigureGoogleStartup : ICmsConfigureServices, ICmsConfigure, ICmsConfigureViewHelperRenderEndOfHead, ICmsConfigureViewHelperRenderEndOfView
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.UseGoogleAnalytics();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, ILoggerFactory loggerFactory)
        {
        }


        public IHtmlContent RenderEndOfHead(IHtmlHelper htmlHelper, CmsRequestContext requestContext, ViewNodeModel model)
        {
            var siteOwner = requestContext.SiteOwner();

            // Returning null writes nothing into the head when there is no site owner or no
            // verification code.
            if (siteOwner == null || siteOwner.GoogleSiteVerification.IsEmpty())
                return null;

            var htmlText = new StringBuilder();

            foreach (var item in siteOwner.GoogleSiteVerification)
            {
                // One meta tag per code, so two codes give two lines, each with its own content
                // value.
                htmlText.AppendLine($"\t<meta name=\"google-site-verification\" content=\"{item}\" />");
            }

            return new HtmlString(htmlText.ToString());
        }

        public IHtmlContent RenderEndOfView(IHtmlHelper htmlHelper, CmsRequestContext requestContext, ViewNodeModel model)
        {
            var viewHelper = requestContext.ViewHelper();

            // Turning tracking off skips only the script; the verification tags are not affected.
            if (viewHelper.DisableTracking)
                return null;

            var siteOwner = requestContext.SiteOwner();

            return htmlHelper.GoogleAnalyticsTrackingCode(requestContext, siteOwner);
        }
    }

}
