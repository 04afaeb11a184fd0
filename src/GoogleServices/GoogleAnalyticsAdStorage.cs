/*
 * Offers the ad_storage consent choice, with its Dutch prompt about storing data for advertising.
 * It does so only when a site owner with Google Tag Manager ids exists; otherwise it returns null.
 */
using QuaraNo.Cms.Cookies;

namespace QuaraNo.Cms.GoogleServices
{
    public class GoogleAnalyticsAdStorage : ICmsConfigureAcceptCookieSettings
    {
        public CookieAcceptItem AcceptCookieSettings(CmsRequestContext requestContext)
        {
            var siteOwner = requestContext.SiteOwner();

            if (siteOwner == null || siteOwner.GoogleTagManager.IsEmpty())
                return null;

            return new CookieAcceptItem()
            {
                Info = "Geef toestemming dat gegevens mag opslaan ten behoeve van advertenties.",
                Settings = "ad_storage"
            };
        }
    }
}
