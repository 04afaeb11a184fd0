/*
 * Offers the ad_user_data consent choice, with its Dutch prompt about Google Analytics using data
 * for ad measurement. It does so only for a site owner with Google Tag Manager ids; otherwise it
 * returns null.
 */
using QuaraNo.Cms.Cookies;

namespace QuaraNo.Cms.GoogleServices
{
    public class GoogleAnalyticsUserData : ICmsConfigureAcceptCookieSettings
    {
        public CookieAcceptItem AcceptCookieSettings(CmsRequestContext requestContext)
        {
            var siteOwner = requestContext.SiteOwner();

            if (siteOwner == null || siteOwner.GoogleTagManager.IsEmpty())
                return null;

            return new CookieAcceptItem()
            {
                Info = "Geef toestemming zodat Google Analytics je gegevens mag gebruiken voor advertentiemeting.",
                Settings = "ad_user_data"
            };
        }
    }
}
