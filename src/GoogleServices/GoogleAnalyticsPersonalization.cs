/*
 * Offers the ad_personalization consent choice, with its Dutch prompt about Google using data to
 * personalise ads. It does so only for a site owner with Google Tag Manager ids; otherwise it
 * returns null.
 */
using QuaraNo.Cms.Cookies;

namespace QuaraNo.Cms.GoogleServices
{
    public class GoogleAnalyticsPersonalization : ICmsConfigureAcceptCookieSettings
    {
        public CookieAcceptItem AcceptCookieSettings(CmsRequestContext requestContext)
        {
            var siteOwner = requestContext.SiteOwner();

            if (siteOwner == null || siteOwner.GoogleTagManager.IsEmpty())
                return null;

            return new CookieAcceptItem()
            {
                Info = "Geef toestemming zodat Google je gegevens mag gebruiken voor advertentiepersonalisatie.",
                Settings = "ad_personalization"
            };
        }
    }
}
