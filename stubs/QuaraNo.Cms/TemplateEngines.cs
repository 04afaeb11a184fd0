// Stands in for the host CMS's API: renders a compiled Razor view with ASP.NET Core MVC.
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

namespace QuaraNo.Cms.TemplateEngines
{
    public interface IViewRenderService
    {
        string RenderToString(string viewPath, object model);
    }

    /// <summary>
    /// Renders views in the current request with MVC's view engine.
    /// </summary>
    public class ViewRenderService : IViewRenderService
    {
        private readonly HttpContext _httpContext;

        public ViewRenderService(HttpContext httpContext)
        {
            _httpContext = httpContext;
        }

        public string RenderToString(string viewPath, object model)
        {
            var services = _httpContext.RequestServices;
            var view = services.GetRequiredService<ICompositeViewEngine>().GetView(null, viewPath, false).EnsureSuccessful(null).View;
            var actionContext = new ActionContext(_httpContext, _httpContext.GetRouteData(), new ActionDescriptor());
            var viewData = new ViewDataDictionary(services.GetRequiredService<IModelMetadataProvider>(), new ModelStateDictionary()) { Model = model };
            var tempData = new TempDataDictionary(_httpContext, services.GetRequiredService<ITempDataProvider>());

            using (var writer = new StringWriter())
            {
                var viewContext = new ViewContext(actionContext, view, viewData, tempData, writer, new HtmlHelperOptions());
                view.RenderAsync(viewContext).GetAwaiter().GetResult();
                return writer.ToString();
            }
        }
    }
}
