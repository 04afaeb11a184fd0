/*
 * Offers the analytics_storage consent choice, with its Dutch prompt about Google using data for
 * analytics. It does so only for a site owner with Google Tag Manager ids; otherwise it returns
 * null.
 */
using QuaraNo.Cms.Cookies;

namespace QuaraNo.Cms.GoogleServices
{
    public class GoogleAnalyticsStorage : ICmsConfigureAcceptCookieSettings
    {
        public CookieAcceptItem AcceptCookieSettings(CmsRequestContext requestContext)
        {
            var siteOwner = requestContext.SiteOwner();

            if (siteOwner == null || siteOwner.GoogleTagManager.IsEmpty())
                return null;

            return new CookieAcceptItem()
            {
                Info = "Geef toestemming zodat Google je gegevens mag gebruiken voor analytics.",
                Settings = "analytics_storage"
            };
        }
    }
}
