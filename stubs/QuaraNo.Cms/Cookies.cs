// Stands in for the host CMS's API: the cookie dialog's choices and the visitor's saved choice.
namespace QuaraNo.Cms.Cookies
{
    public interface ICmsConfigureAcceptCookieSettings
    {
        CookieAcceptItem AcceptCookieSettings(CmsRequestContext requestContext);
    }

    /// <summary>
    /// One choice in the cookie dialog: its text and its settings key.
    /// </summary>
    public class CookieAcceptItem
    {
        public string Info { get; set; }
        public string Settings { get; set; }
    }
}

namespace QuaraNo.Cms.Cookies.AcceptCookie
{
    /// <summary>
    /// The saved choice, kept as URL-encoded JSON in the request cookie AcceptCookie.
    /// </summary>
    public class CmsAcceptCookieModel
    {
        public bool DisableAnalytics { get; set; }
    }
}
