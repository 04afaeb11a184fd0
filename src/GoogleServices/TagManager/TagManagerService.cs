/*
 * Google Tag Manager output for the head and for the end of each view. RenderEndOfHead writes the
 * container loader for the site owner's first tag manager id, commented out outside production.
 * RenderEndOfView renders the consent template through the RenderView partial. Both return null
 * when the view helper disables tracking. ConsentModel carries the four gtag consent states, each
 * starting as denied.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Concurrent;
using System.Linq;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Cms.Nodes;
using QuaraNo.Orm.Entities;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Session;
using System.Text;
using QuaraNo.Cms.Requests;
using System.Collections.Generic;
using QuaraNo.Cms.Cookies;
using QuaraNo.Cms.Cookies.AcceptCookie;

namespace QuaraNo.Cms.GoogleServices.TagManager
{
    public partial class TagManagerService : ICmsConfigureViewHelperRenderEndOfHead, ICmsConfigureViewHelperRenderEndOfView
    {
        #region local variables        
        protected CacheMethodOutput<ConcurrentDictionary<uint, string>> _cacheDomainTagScript;

        #endregion

        public TagManagerService()
        {
            // The cache lists the domain and domain DNS modification dates as its dependencies.
            _cacheDomainTagScript = new CacheMethodOutput<ConcurrentDictionary<uint, string>>() { Dependencies = new List<iEntityField>() { DomainFields.DateModified, DomainDnsFields.DateModified } };
        }

        public IHtmlContent RenderEndOfHead(IHtmlHelper htmlHelper, CmsRequestContext requestContext, ViewNodeModel model)
        {
            var viewHelper = requestContext.ViewHelper();

            if (viewHelper.DisableTracking)
                return null;

            var siteOwner = requestContext.SiteOwner();
            var appInfo = requestContext.ApplicationInfo();
            var gtms = siteOwner?.GoogleTagManager;

            if (gtms.IsEmpty())
                return null;

            var isProduction = appInfo.ApplicationProfile == CmsApplicationProfile.Production;

            // Only the first id is used; any further ids play no part in this loader.
            var tagManagerId = gtms.First();

            if (tagManagerId != null)
            {

                // Outside production the script sits between an opening <!-- // disabled // and a
                // closing -->, so the browser never runs it. In production both parts are empty
                // strings.
                var html =
                    new StringBuilder()
                        .AppendLine("<!-- Google Tag Manager -->")
                            .Append(isProduction ? "" : "<!-- // disabled //")
                        .AppendLine($"<script>(function(w,d,s,l,i){{w[l]=w[l]||[];w[l].push({{'gtm.start':new Date().getTime(),event:'gtm.js'}});var f=d.getElementsByTagName(s)[0],j=d.createElement(s),dl=l!='dataLayer'?'&l='+l:'';j.async=true;j.src='https://www.googletagmanager.com/gtm.js?id='+i+dl;f.parentNode.insertBefore(j,f);}})(window,document,'script','dataLayer','{tagManagerId}');</script>\n")
                            .Append(isProduction ? "" : "-->")
                        .AppendLine("<!-- End Google Tag Manager -->")
                ;
                return new HtmlString(html.ToString());
            }

            // Reached when the first id is null; this comment marks the missing tag in the page
            // source.
            return new HtmlString("<!-- Tag is missing for Tag Manager script -->");
        }

        /// <summary>
        /// Renders the Google Tag Manager consent template, usually at the end of the view.
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="requestContext"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public IHtmlContent RenderEndOfView(IHtmlHelper htmlHelper, CmsRequestContext requestContext, ViewNodeModel model)
        {
            var viewHelper = requestContext.ViewHelper();

            if (viewHelper.DisableTracking)
                return null;

            // RenderView fills the template model from this request, and the returned string is
            // wrapped without encoding.
            var html = RenderView(requestContext);

            return new HtmlString(html);
        }

        /// <summary>
        /// The lower-case enum names match gtag's granted and denied consent values.
        /// </summary>
        public class ConsentModel {
            public enum ConsentState
            {
                denied,
                granted
            }
            /// <summary>
            /// Non-nullable with no initializer, so it starts as denied, the enum's zero value, and
            /// can never be null.
            /// </summary>
            public ConsentState ad_user_data { get; set; }
            /// <summary>
            /// The other three are nullable but start as denied; only an explicit null leaves them
            /// unset.
            /// </summary>
            public ConsentState? ad_personalization { get; set; } = ConsentState.denied;
            public ConsentState? ad_storage { get; set; } = ConsentState.denied;
            public ConsentState? analytics_storage { get; set; } = ConsentState.denied;
        }
    }
}
