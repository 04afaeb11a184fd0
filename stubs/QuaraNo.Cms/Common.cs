// Stands in for the host CMS's API: application info, the method cache and the string helper.
using System.Collections.Generic;
using System.Web;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Common
{
    public enum CmsApplicationProfile
    {
        Development,
        Production
    }

    public class CmsApplicationInfo
    {
        public CmsApplicationProfile ApplicationProfile { get; set; }
    }

    /// <summary>
    /// A cache of method output, dropped when one of its dependency fields changes.
    /// </summary>
    public class CacheMethodOutput<T>
    {
        public List<iEntityField> Dependencies { get; set; }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Makes the value safe inside a quoted JavaScript string.
        /// </summary>
        public static string Escape(this string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }
    }
}
