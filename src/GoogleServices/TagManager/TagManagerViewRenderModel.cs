/*
 * Carries the request, site owner, consent cookie state and production flag into the tag manager
 * Razor template.
 */
using QuaraNo.Cms.Cookies.AcceptCookie;

namespace QuaraNo.Cms.GoogleServices.TagManager
{
    public class TagManagerViewRenderModel
    {
        public CmsRequestContext RequestContext { get; set; }
        public SiteOwnerModel SiteOwner { get; set; }
        public bool HasAcceptCookie { get; set; }
        public CmsAcceptCookieModel CookieSettings { get; set; }
        public bool IsProduction { get; set; }
    }
}
