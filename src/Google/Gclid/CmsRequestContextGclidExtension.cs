/*
 * Puts the gclid helpers on the request context. Gclid() asks the context's Storage for an
 * AdwordIdentifier, and its factory creates one and at once tries to copy a gclid query value into
 * the session. Both session readers call Gclid() before they read.
 */
using QuaraNo.Cms.GoogleServices.Gclid;

namespace QuaraNo.Cms.Google.Gclid
{
    public static class CmsRequestContextGclidExtension
    {
        public static AdwordIdentifier Gclid(this CmsRequestContext requestContext)
        {
            return requestContext.Storage<AdwordIdentifier>(() =>
            {
                var identifier = new AdwordIdentifier();
                identifier.ValidateAndSet(requestContext);
                return identifier;
            });
        }

        public static string GetGclidFromSession(this CmsRequestContext requestContext)
        {
            return requestContext.Gclid().GetGclidFromSession(requestContext);
        }

        public static string GetGclidFromSession(this CmsRequestContext requestContext, QuaraNo.Orm.Entities.EntityHelper entityHelper)
        {
            return requestContext.Gclid().GetGclidFromSession(requestContext, entityHelper);
        }
    }
}
