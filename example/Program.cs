// Plays the host CMS's part for the plug-in: the CMS itself cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuaraNo.Cms.Common;

namespace QuaraNo.Cms.Example
{
    /// <summary>
    /// Plays the host CMS's part: loads the plug-in's hook classes and serves one page through them.
    /// </summary>
    public class Program
    {
        public const string PluginAssemblyName = "QuaraNo.Cms.GoogleServices";

        public static void Main(string[] args)
        {
            BuildApp(args).Run();
        }

        /// <summary>
        /// Builds the host from appsettings.json and the command line; the page is found from any
        /// working directory.
        /// </summary>
        public static WebApplication BuildApp(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ApplicationName = typeof(Program).Assembly.GetName().Name });
            var plugin = Assembly.Load(PluginAssemblyName);
            var hooks = new PluginHooks(plugin);

            builder.Services.AddSingleton(new CmsApplicationInfo { ApplicationProfile = builder.Configuration.GetValue<CmsApplicationProfile>("ApplicationProfile") });
            builder.Services.AddSingleton(builder.Configuration.GetSection("SiteOwner").Get<SiteOwnerModel>() ?? new SiteOwnerModel());
            builder.Services.AddSingleton(hooks);
            builder.Services.AddDistributedMemoryCache().AddSession();
            builder.Services.AddRazorPages().AddApplicationPart(plugin);

            foreach (var startup in hooks.Create<ICmsConfigureServices>(null))
            {
                startup.ConfigureServices(builder.Services);
            }

            var app = builder.Build();
            app.UseSession();

            foreach (var configure in hooks.Create<ICmsConfigure>(app.Services))
            {
                configure.Configure(app, app.Environment, app.Services.GetRequiredService<ILoggerFactory>());
            }

            app.MapRazorPages();
            return app;
        }
    }

    /// <summary>
    /// The plug-in's hook classes, as the CMS finds them in its assembly.
    /// </summary>
    public class PluginHooks
    {
        private readonly Type[] _types;

        public PluginHooks(Assembly plugin)
        {
            _types = plugin.GetTypes().Where(t => t.IsClass && !t.IsAbstract).ToArray();
        }

        /// <summary>
        /// One instance of each class that implements T: from DI where it is registered, else new.
        /// </summary>
        public IEnumerable<T> Create<T>(IServiceProvider services)
        {
            return _types
                .Where(t => typeof(T).IsAssignableFrom(t))
                .Select(t => (T)(services == null ? Activator.CreateInstance(t) : ActivatorUtilities.GetServiceOrCreateInstance(services, t)))
                .ToList();
        }
    }
}
