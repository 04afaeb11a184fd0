/*
 * Starts the example host with one of ExampleHost's setting sets, fetches its page and checks the
 * HTML the plug-in writes into it, mostly by exact substrings and regular expressions, so
 * whitespace and order in that output matter. Most tests use ExampleHost.Page, which starts a
 * fresh host for one page. Tests that need state across requests keep one host, so its cookie
 * container carries the session and the saved cookie choice from one Get to the next.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using QuaraNo.Cms.GoogleServices.Analytics;
using QuaraNo.Cms.GoogleServices.TagManager;
using Xunit;

namespace QuaraNo.Cms.GoogleServices.Tests
{
    /// <summary>
    /// Each feature of the plug-in, through the example host's page.
    /// </summary>
    public class PageTests
    {
        /// <summary>
        /// Matches the Tag Manager loader script whose last id is GTM-A. Without
        /// RegexOptions.Singleline each .* stops at a line break, so the whole script must sit on
        /// one line. Literal parentheses, dots and the question mark are escaped.
        /// </summary>
        private const string Loader = @"<script>\(function\(w,d,s,l,i\).*gtm\.js\?id=.*'dataLayer','GTM-A'\);</script>";

        /// <summary>
        /// Counts non-overlapping literal occurrences; escaping keeps the . and ? of text such as
        /// gtm.js?id= from acting as regex operators.
        /// </summary>
        private static int Count(string html, string text)
        {
            return Regex.Matches(html, Regex.Escape(text)).Count;
        }

        /// <summary>
        /// GetService gives null for a type that was never registered, so each assertion checks
        /// that the plug-in's ICmsConfigureServices hooks ran on the host's services; the closing
        /// tag shows the page rendered to its end.
        /// </summary>
        [Fact]
        public async Task Loading_RegistersTheServicesAndRendersThePage()
        {
            await using (var host = await ExampleHost.Start(ExampleHost.Full))
            {
                Assert.NotNull(host.App.Services.GetService<IGoogleAnalyticsScriptService>());
                Assert.NotNull(host.App.Services.GetService<TagManagerService>());
                Assert.NotNull(host.App.Services.GetService<GoogleAnalyticsUserData>());
                Assert.NotNull(host.App.Services.GetService<GoogleAnalyticsPersonalization>());
                Assert.NotNull(host.App.Services.GetService<GoogleAnalyticsStorage>());
                Assert.NotNull(host.App.Services.GetService<GoogleAnalyticsAdStorage>());
                Assert.Contains("</html>", await host.Get("/"));
            }
        }

        [Fact]
        public async Task SiteVerification_OneMetaTagPerCode()
        {
            var html = await ExampleHost.Page(ExampleHost.Full);
            Assert.Contains("<meta name=\"google-site-verification\" content=\"code-1\" />", html);
            Assert.Contains("<meta name=\"google-site-verification\" content=\"code-2\" />", html);

            // Without the verification list no meta tag is written at all, not even an empty one.
            Assert.DoesNotContain("google-site-verification", await ExampleHost.Page(ExampleHost.Without("GoogleSiteVerification")));
        }

        [Fact]
        public async Task AnalyticsScript_PageViewPerTagManagerIdInProduction()
        {
            var html = await ExampleHost.Page(ExampleHost.Full);
            // The tabs and newlines must match exactly: one page_view per tag manager id in list
            // order, with the script body ending inside an HTML comment closed just before
            // </script>.
            Assert.Contains("\tgtag('js', new Date());\n\tgtag('event', 'page_view', { 'send_to': 'GTM-A' });\n\tgtag('event', 'page_view', { 'send_to': 'GTM-B' });\n--></script>", html);
        }

        [Fact]
        public async Task AnalyticsScript_DisabledOrMissingOrOff()
        {
            var development = await ExampleHost.Page(ExampleHost.Development());
            Assert.Contains("// Google analytics loading has been disable.", development);
            Assert.DoesNotContain("page_view", development);

            // A missing analytics list and a missing tag manager list give the same placeholder,
            // written right before the Google tag comment.
            Assert.Contains("<!-- No analytics set --><!-- Google tag", await ExampleHost.Page(ExampleHost.Without("GoogleAnalyticsIDs")));
            Assert.Contains("<!-- No analytics set --><!-- Google tag", await ExampleHost.Page(ExampleHost.Without("GoogleTagManager")));

            // With tracking disabled by the query, neither the events nor the placeholder appear.
            var off = await ExampleHost.Page(ExampleHost.Full, "/?disabletracking=true");
            Assert.DoesNotContain("page_view", off);
            Assert.DoesNotContain("No analytics set", off);
        }

        [Fact]
        public async Task TagManagerLoader_FirstIdOnly()
        {
            var html = await ExampleHost.Page(ExampleHost.Full);
            Assert.Matches("<!-- Google Tag Manager -->\n" + Loader, html);
            // With two ids, gtm.js?id= occurs once, so GTM-B gets no loader of its own.
            Assert.Equal(1, Count(html, "gtm.js?id="));
            Assert.DoesNotContain("'GTM-B');</script>", html);
        }

        [Fact]
        public async Task TagManagerLoader_CommentedOutsideProductionAndAbsentWithoutIdsOrTracking()
        {
            // In Development the same one-line loader is still written, but wrapped in an HTML
            // comment, with optional whitespace before the closing -->.
            Assert.Matches("<!-- Google Tag Manager -->\n<!-- // disabled //" + Loader + @"\s*-->", await ExampleHost.Page(ExampleHost.Development()));
            Assert.DoesNotContain("gtm.js", await ExampleHost.Page(ExampleHost.Without("GoogleTagManager")));
            Assert.DoesNotContain("gtm.js", await ExampleHost.Page(ExampleHost.Full, "/?disabletracking=true"));
        }

        [Fact]
        public async Task ConsentTemplate_DeniedDefaultsConfigPerIdAndNoscript()
        {
            var html = await ExampleHost.Page(ExampleHost.Full);
            // With no saved choice, all four consent types start denied, in this order and as
            // compact JSON.
            Assert.Contains("let consent = {\"ad_user_data\":\"denied\",\"ad_personalization\":\"denied\",\"ad_storage\":\"denied\",\"analytics_storage\":\"denied\"};", html);
            Assert.Contains("gtag('config', 'GTM-A', { 'anonymize_ip': true });", html);
            Assert.Contains("gtag('config', 'GTM-B', { 'anonymize_ip': true });", html);
            Assert.Contains("<noscript><iframe src=\"https://www.googletagmanager.com/ns.html?id=GTM-A\"", html);
            // [^<]* keeps each step inside one script element, which fixes the order: consent
            // setup, gtag js, config for GTM-A then GTM-B, the appReady hook, and then the
            // noscript block right after it.
            Assert.Matches(@"<script>\s*let setGtagConsent[^<]*gtag\('js', new Date\(\)\);\s*gtag\('config', 'GTM-A'[^<]*'GTM-B'[^<]*window\.appReady[^<]*</script>\s*<!-- Google Tag Manager \(noscript\) -->", html);
        }

        [Fact]
        public async Task ConsentTemplate_AnonymizeIpFollowsTheSavedChoice()
        {
            await using (var host = await ExampleHost.Start(ExampleHost.Full))
            {
                // Both ids follow the choice: DisableAnalytics true gives two anonymize_ip true.
                host.AcceptCookie("{\"DisableAnalytics\":true}");
                Assert.Equal(2, Count(await host.Get("/"), "'anonymize_ip': true"));

                // This cookie has the same name and address as the first, so the container
                // replaces it instead of sending both.
                host.AcceptCookie("{\"DisableAnalytics\":false}");
                Assert.Equal(2, Count(await host.Get("/"), "'anonymize_ip': false"));
            }
        }

        [Fact]
        public async Task CookieChoices_FourWithTagManagerIdNoneWithout()
        {
            var html = await ExampleHost.Page(ExampleHost.Full);
            Assert.Contains("<li><b>ad_storage</b>: Geef toestemming dat gegevens mag opslaan ten behoeve van advertenties.</li>", html);
            Assert.Contains("<li><b>ad_personalization</b>: Geef toestemming zodat Google je gegevens mag gebruiken voor advertentiepersonalisatie.</li>", html);
            Assert.Contains("<li><b>analytics_storage</b>: Geef toestemming zodat Google je gegevens mag gebruiken voor analytics.</li>", html);
            Assert.Contains("<li><b>ad_user_data</b>: Geef toestemming zodat Google Analytics je gegevens mag gebruiken voor advertentiemeting.</li>", html);

            // Without tag manager ids the page has no list item at all, so no choice is offered.
            Assert.DoesNotContain("<li>", await ExampleHost.Page(ExampleHost.Without("GoogleTagManager")));
        }

        [Fact]
        public async Task AdClickId_KeptInTheSessionAcrossRequests()
        {
            await using (var host = await ExampleHost.Start(ExampleHost.Full))
            {
                // One host keeps the session. A later request without gclid, or with an empty one,
                // still shows abc. The upper-case GCLID key is also read and replaces the value
                // with def, which then persists.
                Assert.Contains("<span id=\"gclid\">abc</span>", await host.Get("/?gclid=abc"));
                Assert.Contains("<span id=\"gclid\">abc</span>", await host.Get("/"));
                Assert.Contains("<span id=\"gclid\">abc</span>", await host.Get("/?gclid="));
                Assert.Contains("<span id=\"gclid\">def</span>", await host.Get("/?GCLID=def"));
                Assert.Contains("<span id=\"gclid\">def</span>", await host.Get("/"));
            }
        }

        [Fact]
        public async Task EventCall_GuardedAndEscaped()
        {
            var html = await ExampleHost.Page(ExampleHost.Full);
            Assert.Contains("onclick=\"if (!!window.gtag) { gtag('event', 'example_button', 'click \\u0027Send\\u0027'); }\"", html);
        }
    }
}
