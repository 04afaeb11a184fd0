// Stands in for the host CMS's API: the request context that the CMS hands to every plug-in hook.
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.Flags;

namespace QuaraNo.Cms
{
    /// <summary>
    /// Makes the object kept for one type in a request context.
    /// </summary>
    public delegate T CreateStorageObjectByTypeDelegate<T>();

    /// <summary>
    /// One request of the CMS: its services, the visitor's session and the objects kept for it.
    /// </summary>
    public class CmsRequestContext
    {
        private readonly Dictionary<Type, object> _storage = new Dictionary<Type, object>();

        public CmsRequestContext(IServiceProvider services, ISession session)
        {
            Services = services;
            Session = session;
        }

        public IServiceProvider Services { get; }

        public ISession Session { get; }

        /// <summary>
        /// Returns the object kept for the type, made by the factory on first use.
        /// </summary>
        public T Storage<T>(CreateStorageObjectByTypeDelegate<T> create)
        {
            if (!_storage.TryGetValue(typeof(T), out var value))
            {
                value = create();
                _storage[typeof(T)] = value;
            }

            return (T)value;
        }

        /// <summary>
        /// The site owner of the request's site, as the host registers it.
        /// </summary>
        public SiteOwnerModel SiteOwner()
        {
            return Services.GetService<SiteOwnerModel>();
        }

        public CmsViewHelper ViewHelper()
        {
            return Storage(() => new CmsViewHelper());
        }
    }

    /// <summary>
    /// The context of a web request.
    /// </summary>
    public class CmsOnlineRequestContext : CmsRequestContext
    {
        public CmsOnlineRequestContext(HttpContext httpContext)
            : base(httpContext.RequestServices, httpContext.Session)
        {
            HttpContext = httpContext;
        }

        public HttpContext HttpContext { get; }

        public HttpRequest Request => HttpContext.Request;
    }
}

namespace QuaraNo.Cms.Flags
{
    /// <summary>
    /// The view flags of one request.
    /// </summary>
    public class CmsViewHelper
    {
        public bool DisableTracking { get; set; }
    }
}
