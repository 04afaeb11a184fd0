/*
 * Captures an ad click identifier from the query string and keeps it in the request session under
 * the key gclid. ValidateAndSet returns true only when a non-empty value was found and pushed. The
 * GetGclidFromSession overloads read the value back with the session's Pull; one of them goes
 * through an EntityHelper.
 */
using Microsoft.AspNetCore.Http;
using QuaraNo.Cms.Session;
using System.Linq;
using QuaraNo.Cms.Google.Gclid;

namespace QuaraNo.Cms.GoogleServices.Gclid
{
    public class AdwordIdentifier
    {
        public const string gclidKey = "gclid";

        public bool ValidateAndSet(CmsRequestContext requestContext)
        {
            // Only online request contexts carry an HttpRequest. Any other kind returns false and
            // stores nothing.
            var r = requestContext as CmsOnlineRequestContext;

            if (r == null)
                return false;

            return ValidateAndSet(requestContext, r.Request);
        }

        public bool ValidateAndSet(CmsRequestContext requestContext, HttpRequest request)
        {
            // The key is matched ignoring case, so GCLID or Gclid also counts as present.
            var key = request.Query.Keys.FirstOrDefault(k => string.Equals(k, gclidKey, System.StringComparison.OrdinalIgnoreCase));

            if (key == null)
                return false;

            var value = request.Query[gclidKey];

            // An empty value, as in ?gclid=, returns false and leaves the session untouched.
            if (string.IsNullOrEmpty(value))
                return false;

            StoreGclidInsession(requestContext, value);

            return true;
        }

        public void StoreGclidInsession(CmsRequestContext requestContext, string value)
        {
            requestContext.Session.Push(gclidKey, value);
        }

        public string GetGclidFromSession(CmsRequestContext requestContext)
        {
            return requestContext.Session.Pull(gclidKey);
        }

        public string GetGclidFromSession(CmsRequestContext requestContext, QuaraNo.Orm.Entities.EntityHelper entityHelper)
        {
            return requestContext.Session.Pull(entityHelper, gclidKey);
        }
    }
}
