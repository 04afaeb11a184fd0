using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;

namespace QuaraNo.Cms.GoogleServices.Tests
{
    /// <summary>
    /// The example host started in-process on a free loopback port, with a client that keeps
    /// cookies.
    /// </summary>
    public sealed class ExampleHost : IAsyncDisposable
    {
        /// <summary>
        /// Production with one analytics id, two tag manager ids and two verification codes.
        /// </summary>
        public static readonly string[] Full =
        {
            "--ApplicationProfile=Production",
            "--SiteOwner:GoogleAnalyticsIDs:0=G-ONE",
            "--SiteOwner:GoogleTagManager:0=GTM-A",
            "--SiteOwner:GoogleTagManager:1=GTM-B",
            "--SiteOwner:GoogleSiteVerification:0=code-1",
            "--SiteOwner:GoogleSiteVerification:1=code-2",
        };

        private readonly CookieContainer _cookies = new CookieContainer();
        private readonly HttpClient _client;

        private ExampleHost(WebApplication app)
        {
            App = app;
            _client = new HttpClient(new HttpClientHandler { CookieContainer = _cookies }) { BaseAddress = new Uri(app.Urls.First()) };
        }

        public WebApplication App { get; }

        /// <summary>
        /// Full less the site owner's list named by key.
        /// </summary>
        public static string[] Without(string key)
        {
            return Full.Where(a => !a.StartsWith("--SiteOwner:" + key + ":")).ToArray();
        }

        public static string[] Development()
        {
            return Full.Skip(1).Append("--ApplicationProfile=Development").ToArray();
        }

        public static async Task<ExampleHost> Start(string[] settings)
        {
            var app = QuaraNo.Cms.Example.Program.BuildApp(settings.Append("--urls=http://127.0.0.1:0").Append("--Logging:LogLevel:Default=Warning").ToArray());
            await app.StartAsync();
            return new ExampleHost(app);
        }

        public static async Task<string> Page(string[] settings, string url = "/")
        {
            await using (var host = await Start(settings))
            {
                return await host.Get(url);
            }
        }

        /// <summary>
        /// Saves a cookie choice as the CMS does: URL-encoded JSON in the AcceptCookie cookie.
        /// </summary>
        public void AcceptCookie(string json)
        {
            _cookies.Add(_client.BaseAddress, new Cookie("AcceptCookie", Uri.EscapeDataString(json)));
        }

        public Task<string> Get(string url)
        {
            return _client.GetStringAsync(url);
        }

        public async ValueTask DisposeAsync()
        {
            _client.Dispose();
            await App.DisposeAsync();
        }
    }
}
