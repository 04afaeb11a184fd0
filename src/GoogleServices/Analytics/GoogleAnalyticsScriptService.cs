/*
 * Builds the gtag bootstrap script and event calls as raw strings. RenderLoadScript needs a site
 * owner whose GoogleAnalyticsIDs and GoogleTagManager are both non-empty; otherwise it returns a
 * plain HTML comment. In production it defines window.dataLayer and gtag, records the load time
 * and sends one page_view per id. Elsewhere it writes a script that holds only a comment.
 */
using QuaraNo.Cms.AssemblyManager.Controller;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Flags;
using static QuaraNo.Cms.SiteOwnerModelFields;

namespace QuaraNo.Cms.GoogleServices.Analytics
{
    public class GoogleAnalyticsScriptService : IGoogleAnalyticsScriptService
    {
        /// <summary>
        /// Set once in the constructor; its ApplicationProfile decides between the live script and
        /// the inert one.
        /// </summary>
        public readonly CmsApplicationInfo CmsApplicationInfo;
        /// <summary>
        /// These consent key names are the same strings the cookie accept providers use as
        /// Settings.
        /// </summary>
        public const string CookieSettingsGaAdPersonalization = "ad_personalization";
        public const string CookieSettingsGaAdUserData = "ad_user_data";
        public const string CookieSettingsGaAdStorage = "ad_storage";
        public const string CookieSettingsGaAnalyticsStorage = "analytics_storage";

        public GoogleAnalyticsScriptService(CmsApplicationInfo cmsApplicationInfo)
        {
            CmsApplicationInfo = cmsApplicationInfo;
        }

        public string RenderLoadScript(CmsRequestContext requestContext, SiteOwnerModel siteOwner)
        {
            if (siteOwner == null || siteOwner.GoogleAnalyticsIDs.IsEmpty() || siteOwner.GoogleTagManager.IsEmpty())
                return "<!-- No analytics set -->";

            // GoogleTagManager supplies the send_to ids whenever it is non-null;
            // GoogleAnalyticsIDs is only the fallback.
            var gtms = siteOwner?.GoogleTagManager ?? siteOwner?.GoogleAnalyticsIDs;

            var result = new System.Text.StringBuilder();

            // Google Tag Manager 
            // Uses the profile from construction, not the request. Non-production sites get a
            // comment script that sends nothing.
            if (CmsApplicationInfo.ApplicationProfile == CmsApplicationProfile.Production)
            {
                result.Append("<script type=\"text/javascript\"><!--\n");
                result.Append("\twindow.dataLayer = window.dataLayer || [];\n")
                      .Append("\tfunction gtag(){ window.dataLayer.push(arguments); }\n")
                      .Append("\tgtag('js', new Date());\n");
                if (gtms != null)
                {
                    foreach (var g in gtms)
                    {
                        // Doubled braces give literal braces. Ids A and B produce two page_view
                        // lines, each sending to one id.
                        result.Append($"\tgtag('event', 'page_view', {{ 'send_to': '{g}' }});\n");
                    }
                }
                result.Append("--></script>\n");
            }
            else
            {
                result.Append("<script type=\"text/javascript\"><!--\n");
                result.Append("// Google analytics loading has been disable. Enable allow anonymous if GA settings are set to anonymous and no sharing of user data");
                result.Append("--></script>\n");
            }

            return result.ToString();
        }

        public string JSSendEvent(string eventName, string eventAction)
        {
            // The window.gtag check stops the call from throwing on pages where gtag was never
            // defined, such as pages given the non-production script.
            return $"if (!!window.gtag) {{ gtag('event', '{eventName.Escape()}', '{eventAction.Escape()}'); }}";
        }

    }
}
