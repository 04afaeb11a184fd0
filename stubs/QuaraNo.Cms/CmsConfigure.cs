// Stands in for the host CMS's API: the hooks through which the CMS starts and renders a plug-in.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuaraNo.Cms.Nodes;

namespace QuaraNo.Cms
{
    public interface ICmsConfigureServices
    {
        void ConfigureServices(IServiceCollection services);
    }

    public interface ICmsConfigure
    {
        void Configure(IApplicationBuilder app, IWebHostEnvironment env, ILoggerFactory loggerFactory);
    }

    public interface ICmsConfigureViewHelperRenderEndOfHead
    {
        IHtmlContent RenderEndOfHead(IHtmlHelper htmlHelper, CmsRequestContext requestContext, ViewNodeModel model);
    }

    public interface ICmsConfigureViewHelperRenderEndOfView
    {
        IHtmlContent RenderEndOfView(IHtmlHelper htmlHelper, CmsRequestContext requestContext, ViewNodeModel model);
    }
}

namespace QuaraNo.Cms.Nodes
{
    /// <summary>
    /// The CMS node that a view renders.
    /// </summary>
    public class ViewNodeModel
    {
    }
}
