// Stands in for the host CMS's API: session values, kept in the ASP.NET Core session.
using Microsoft.AspNetCore.Http;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Session
{
    public static class CmsSessionExtensions
    {
        public static void Push(this ISession session, string key, string value)
        {
            session.SetString(key, value);
        }

        public static string Pull(this ISession session, string key)
        {
            return session.GetString(key);
        }

        /// <summary>
        /// The host may read the value through its entities; here the session holds it.
        /// </summary>
        public static string Pull(this ISession session, EntityHelper entityHelper, string key)
        {
            return session.Pull(key);
        }
    }
}
