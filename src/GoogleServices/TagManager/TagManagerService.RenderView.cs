/*
 * Renders the tag manager Razor template to a string. The one-argument RenderView gathers the site
 * owner, accept-cookie state, cookie settings and a production flag from the request context into
 * a TagManagerViewRenderModel. The other overload renders a given model with a given renderer, so
 * a caller can supply both.
 */
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Requests;
using QuaraNo.Cms.TemplateEngines;

namespace QuaraNo.Cms.GoogleServices.TagManager
{
    /// <summary>
    /// This is the service for google tag manager
    /// </summary>
    public partial class TagManagerService
    {
        /// <summary>
        /// The view for the Google Tag template.
        /// </summary>
        public const string TagManagerTemplateViewPath = "~/Views/Google/TagManager/TagManagerTemplate.cshtml";

        public static string RenderView(CmsRequestContext requestContext)
        {
            var viewRenderer = requestContext.GetRenderService();
            // Production is read here from the request's application info, unlike the script
            // service, which uses the profile given at its construction.
            return RenderView(viewRenderer, new TagManagerViewRenderModel
            {
                RequestContext = requestContext,
                SiteOwner = requestContext.SiteOwner(),
                HasAcceptCookie = requestContext.HasAcceptCookie(),
                CookieSettings = requestContext.CookieSettings(),
                IsProduction = requestContext.ApplicationInfo().ApplicationProfile == CmsApplicationProfile.Production
            });
        }

        public static string RenderView(IViewRenderService viewRenderer, TagManagerViewRenderModel context)
        {
            return viewRenderer.RenderToString(TagManagerTemplateViewPath, context);
        }
    }
}
