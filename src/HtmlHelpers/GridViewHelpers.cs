/*
 * Builds HTML strings for grid views: sortable column header links and a numbered pager.
 * SortableColumn reads the current sort column and direction from ViewData and puts the next sort
 * state into the link's route values. The short overload fills in the current action, the
 * controller and the ViewData page. PageLinks writes the pager from page numbers alone and leaves
 * URL building to the caller's delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebUI.HtmlHelpers
{
    public static class GridViewHelpers
    {
        public static string SortableColumn(this HtmlHelper html, string linkText, string actionName, string controllerName, RouteValueDictionary routeValues, IDictionary<string, object> htmlAttributes, string sortColumn)
        {
            // routeValues is changed in place, and adding fails if the caller already put
            // sortColumn or sortDirection in it.
            routeValues.Add("sortColumn", sortColumn);
            // Clicking the current sort column flips its direction, and its text gets an arrow
            // showing the present direction. Other columns keep the present direction. For
            // example, with SortColumn Name and SortDirection Descending, the Name link asks for
            // Ascending and reads "Name ▼". ViewData["SortDirection"] must be set, or ToString
            // throws.
            if (sortColumn == (string)html.ViewData["SortColumn"])
            {
                routeValues.Add("sortDirection", html.ViewData["SortDirection"].ToString() == "Descending" ? "Ascending" : "Descending");
                linkText += html.ViewData["SortDirection"].ToString() == "Descending" ? " ▼" : " ▲";
            }
            else
                routeValues.Add("sortDirection", html.ViewData["SortDirection"].ToString());


            return HtmlHelper.GenerateLink(html.ViewContext.RequestContext, html.RouteCollection, linkText, null, actionName, controllerName, routeValues, htmlAttributes);
        }

        public static string SortableColumn(this HtmlHelper html, string linkText, string sortColumn)
        {
            // Links back to the same action and controller, keeping the page from
            // ViewData["CurrentPage"].
            return html.SortableColumn(linkText, html.ViewContext.RouteData.Values["action"].ToString(), html.ViewContext.RouteData.Values["controller"].ToString(), new RouteValueDictionary(new { page = html.ViewData["CurrentPage"] }), null, sortColumn);
        }

        public static string PageLinks(this HtmlHelper html, int currentPage, int totalPages, int pageCount, Func<int, string> pageUrl)
        {
            StringBuilder result = new StringBuilder();
            // One page or fewer gives an empty string, so no pager is drawn.
            if (1 < totalPages)
            {
                // The window spans pageCount/2 pages on either side of currentPage, clamped to
                // 2..totalPages-1, because pages 1 and totalPages always get their own links. For
                // example, current 10, total 20 and pageCount 5 give 8..12. The output is then <<,
                // 1, ... (to 7), 8-12 with 10 selected, ... (to 13), 20, >>. With a total of 2 the
                // window is empty, leaving just 1 and 2.
                int firstVisiblePageNumber = Math.Max(currentPage - pageCount / 2, 2);
                int lastVisiblePageNumber = Math.Min(currentPage + pageCount / 2, totalPages - 1);

                TagBuilder container = new TagBuilder("div");
                container.AddCssClass("pager");

                TagBuilder linkable;

                if (1 < currentPage)
                {
                    linkable = new TagBuilder("a");
                    linkable.MergeAttribute("href", pageUrl(currentPage - 1));
                    linkable.InnerHtml = "<<";
                    result.AppendLine(linkable.ToString());
                }

                linkable = new TagBuilder("a");
                // The current page gets the selected class and no href, here and for the window
                // and the last page.
                if (1 == currentPage)
                    linkable.AddCssClass("selected");
                else
                    linkable.MergeAttribute("href", pageUrl(1));
                linkable.InnerHtml = "1";
                result.AppendLine(linkable.ToString());

                // An ellipsis appears only when at least one page lies between page 1 and the
                // window, and it links to the page just before the window.
                if (firstVisiblePageNumber - 1 > 1)
                {
                    linkable = new TagBuilder("a");
                    linkable.MergeAttribute("href", pageUrl(firstVisiblePageNumber - 1));
                    linkable.InnerHtml = "...";
                    result.AppendLine(linkable.ToString());
                }

                for (int pageNumber = firstVisiblePageNumber; pageNumber <= lastVisiblePageNumber; pageNumber++)
                {
                    linkable = new TagBuilder("a");
                    if (pageNumber == currentPage)
                        linkable.AddCssClass("selected");
                    else
                        linkable.MergeAttribute("href", pageUrl(pageNumber));
                    linkable.InnerHtml = pageNumber.ToString();
                    result.AppendLine(linkable.ToString());
                }

                if (totalPages - lastVisiblePageNumber > 1)
                {
                    linkable = new TagBuilder("a");
                    linkable.MergeAttribute("href", pageUrl(lastVisiblePageNumber + 1));
                    linkable.InnerHtml = "...";
                    result.AppendLine(linkable.ToString());
                }

                linkable = new TagBuilder("a");
                if (currentPage == totalPages)
                    linkable.AddCssClass("selected");
                else
                    linkable.MergeAttribute("href", pageUrl(totalPages));
                linkable.InnerHtml = totalPages.ToString();
                result.AppendLine(linkable.ToString());

                if (currentPage < totalPages)
                {
                    linkable = new TagBuilder("a");
                    linkable.MergeAttribute("href", pageUrl(currentPage + 1));
                    linkable.InnerHtml = ">>";
                    result.AppendLine(linkable.ToString());
                }

                container.InnerHtml = result.ToString();

                return container.ToString();
            }

            return string.Empty;
        }
    }
}
