// Stands in for the host CMS's API: the view helpers that the plug-in and its view call.
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace QuaraNo.Cms.Html
{
    public static class CmsHtmlHelperExtensions
    {
        private static readonly JsonSerializerOptions SerializeOptions = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

        /// <summary>
        /// Writes the value as raw JSON: property names as declared, enums by name.
        /// </summary>
        public static IHtmlContent Serialize(this IHtmlHelper htmlHelper, object value)
        {
            return new HtmlString(JsonSerializer.Serialize(value, SerializeOptions));
        }

        /// <summary>
        /// The request context of the helper's request, made once per request.
        /// </summary>
        public static CmsRequestContext RequestContext(this IHtmlHelper htmlHelper)
        {
            var httpContext = htmlHelper.ViewContext.HttpContext;

            if (!(httpContext.Items[typeof(CmsRequestContext)] is CmsRequestContext requestContext))
            {
                requestContext = new CmsOnlineRequestContext(httpContext);
                httpContext.Items[typeof(CmsRequestContext)] = requestContext;
            }

            return requestContext;
        }
    }
}

namespace QuaraNo.Cms.AssemblyManager.Controller
{
    public static class ServiceHtmlHelperExtensions
    {
        /// <summary>
        /// A service from the request's services.
        /// </summary>
        public static T GetService<T>(this IHtmlHelper htmlHelper)
        {
            return htmlHelper.ViewContext.HttpContext.RequestServices.GetRequiredService<T>();
        }
    }
}
