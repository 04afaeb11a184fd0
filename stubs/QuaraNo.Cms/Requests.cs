// Stands in for the host CMS's API: what a request context tells of the application and the visitor.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Cookies.AcceptCookie;
using QuaraNo.Cms.TemplateEngines;

namespace QuaraNo.Cms.Requests
{
    public static class CmsRequestContextExtensions
    {
        /// <summary>
        /// The request cookie that holds the visitor's saved cookie choice.
        /// </summary>
        public const string AcceptCookieName = "AcceptCookie";

        public static CmsApplicationInfo ApplicationInfo(this CmsRequestContext requestContext)
        {
            return requestContext.Services.GetRequiredService<CmsApplicationInfo>();
        }

        public static bool HasAcceptCookie(this CmsRequestContext requestContext)
        {
            return AcceptCookie(requestContext) != null;
        }

        /// <summary>
        /// The saved choice, or null when the visitor has none.
        /// </summary>
        public static CmsAcceptCookieModel CookieSettings(this CmsRequestContext requestContext)
        {
            var value = AcceptCookie(requestContext);

            return value == null ? null : JsonSerializer.Deserialize<CmsAcceptCookieModel>(value);
        }

        public static IViewRenderService GetRenderService(this CmsRequestContext requestContext)
        {
            return new ViewRenderService(((CmsOnlineRequestContext)requestContext).HttpContext);
        }

        private static string AcceptCookie(CmsRequestContext requestContext)
        {
            // Only a web request has cookies; ASP.NET Core URL-decodes the value.
            return (requestContext as CmsOnlineRequestContext)?.Request.Cookies[AcceptCookieName];
        }
    }
}
