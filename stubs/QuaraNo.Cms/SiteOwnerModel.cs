// Stands in for the host CMS's API: the site owner's settings and the list helper the plug-in calls.
using System.Collections.Generic;

namespace QuaraNo.Cms
{
    public class SiteOwnerModel
    {
        public List<string> GoogleAnalyticsIDs { get; set; }
        public List<string> GoogleTagManager { get; set; }
        public List<string> GoogleSiteVerification { get; set; }
    }

    /// <summary>
    /// The field names of the site owner; the plug-in imports it but calls none of it.
    /// </summary>
    public static class SiteOwnerModelFields
    {
    }

    public static class ListExtensions
    {
        /// <summary>
        /// True for null or a list without items.
        /// </summary>
        public static bool IsEmpty<T>(this ICollection<T> list)
        {
            return list == null || list.Count == 0;
        }
    }
}
