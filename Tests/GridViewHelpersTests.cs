/*
 * Tests the grid helpers without a server. PageLinks is called with a URL builder. SortableColumn
 * gets an HtmlHelper built on real routes and a view context that holds the current sort and page.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using WebUI;
using WebUI.HtmlHelpers;
using Xunit;

namespace Tests
{
    public class GridViewHelpersTests
    {
        [Fact]
        public void PageLinksShowAWindowWithEllipsesAndMarkTheCurrentPage()
        {
            // Current page 10 of 20 with a window of 5. The window covers pages 8 to 12, with
            // ellipsis links to 7 and 13 just outside it. Page 14 is not linked, and the back link
            // points to 9.
            string links = GridViewHelpers.PageLinks(null, 10, 20, 5, p => "/p" + p);
            Assert.Contains("<a href=\"/p7\">...</a>", links);
            Assert.Contains("<a href=\"/p8\">8</a>", links);
            Assert.Contains("<a class=\"selected\">10</a>", links);
            Assert.Contains("<a href=\"/p12\">12</a>", links);
            Assert.Contains("<a href=\"/p13\">...</a>", links);
            Assert.DoesNotContain("/p14\">14", links);
            Assert.Contains("<a href=\"/p9\"><<</a>", links);
        }

        [Fact]
        public void PageLinksLeaveOutEllipsesNextToTheEndsAndAreEmptyForOnePage()
        {
            // All four pages fit in the window, so there are no ellipses. A single page renders no
            // links at all.
            string links = GridViewHelpers.PageLinks(null, 1, 4, 5, p => "/p" + p);
            Assert.DoesNotContain("...", links);
            Assert.Contains("<a class=\"selected\">1</a>", links);
            Assert.Contains("<a href=\"/p4\">4</a>", links);
            Assert.Equal(string.Empty, GridViewHelpers.PageLinks(null, 1, 1, 5, p => "/p" + p));
        }

        [Fact]
        public void SortableColumnFlipsOnlyTheActiveColumn()
        {
            var routes = new RouteCollection();
            // Registers the site's routes, so generated URLs take the /Page2/Title-Ascending form.
            MvcApplication.RegisterRoutes(routes);
            var routeData = new RouteData();
            routeData.Values["controller"] = "Articles";
            routeData.Values["action"] = "List";
            var context = new ViewContext
            {
                HttpContext = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/Articles/List", ""), new HttpResponse(new StringWriter()))),
                RouteData = routeData,
                ViewData = new ViewDataDictionary { { "SortColumn", "Title" }, { "SortDirection", "Descending" }, { "CurrentPage", 2 } }
            };
            var html = new HtmlHelper(context, new ViewPage { ViewData = context.ViewData }, routes);
            // Title is the active descending column. Its link flips to Ascending and keeps page 2,
            // and its text carries the down marker.
            Assert.Equal("<a href=\"/Articles/List/Page2/Title-Ascending\">标题 ▼</a>", html.SortableColumn("标题", "Title"));
            // An inactive column links to Descending with no marker.
            Assert.Equal("<a href=\"/Articles/List/Page2/Clicks-Descending\">点击</a>", html.SortableColumn("点击", "Clicks"));
        }
    }
}
