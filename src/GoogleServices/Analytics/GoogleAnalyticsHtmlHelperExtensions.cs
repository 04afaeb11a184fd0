/*
 * Razor helpers that write Google Analytics output into views. Each method gets
 * IGoogleAnalyticsScriptService from the helper and wraps its text in an HtmlString, so Razor
 * writes it without HTML-encoding. The three GoogleAnalyticsTrackingCode overloads differ only in
 * what the caller already holds. Any missing request context or site owner is taken from the
 * helper and the request, and all three reach the same RenderLoadScript call.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using QuaraNo.Cms.AssemblyManager.Controller;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Flags;
using QuaraNo.Cms.Html;
using static QuaraNo.Cms.SiteOwnerModelFields;

namespace QuaraNo.Cms.GoogleServices.Analytics
{
    public static class GoogleAnalyticsHtmlHelperExtensions
    {
        /// <summary>
        /// Returns a bare script fragment with no script tag, so it belongs inside an existing
        /// script block or an event attribute.
        /// </summary>
        public static HtmlString GASendEventCall(this IHtmlHelper htmlHelper, string eventName, string eventAction)
        {
            var service = htmlHelper.GetService<IGoogleAnalyticsScriptService>();

            return new HtmlString(service.JSSendEvent(eventName, eventAction));
        }

        public static HtmlString GoogleAnalyticsTrackingCode(this IHtmlHelper htmlHelper)
        {
            var requestContext = htmlHelper.RequestContext();
            var siteOwner = requestContext.SiteOwner();

            var service = htmlHelper.GetService<IGoogleAnalyticsScriptService>();

            return new HtmlString(service.RenderLoadScript(requestContext, siteOwner));
        }

        public static HtmlString GoogleAnalyticsTrackingCode(this IHtmlHelper htmlHelper, SiteOwnerModel siteOwner)
        {
            var requestContext = htmlHelper.RequestContext();

            var service = htmlHelper.GetService<IGoogleAnalyticsScriptService>();

            return new HtmlString(service.RenderLoadScript(requestContext, siteOwner));
        }

        public static HtmlString GoogleAnalyticsTrackingCode(this IHtmlHelper htmlHelper, CmsRequestContext requestContext, SiteOwnerModel siteOwner)
        {
            var service = htmlHelper.GetService<IGoogleAnalyticsScriptService>();

            return new HtmlString(service.RenderLoadScript(requestContext, siteOwner));
        }
    }
}
