/*
 * Sets up URL routing and the controller factory when the application starts. Routes are tried in
 * the order they are added, so the fixed URLs with their paging and sort defaults come first, the
 * patterned routes next, and the catch-all {controller}/{action}/{id} last. Moving a general route
 * above a specific one would let it capture that route's URLs.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;
using WebUI.Controllers;

namespace WebUI
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handler resources bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // A bare list URL supplies page 1 and a default sort, so the action always receives
            // those values.
            routes.MapRoute(
                null,
                "Articles/List",
                new { controller = "Articles", action = "List", page = 1, sortColumn = "PostTime", sortDirection = "Descending" }
            );

            // This matches, for example, Articles/Category5/Page2-Title-Ascending. The digit
            // constraints stop non-numeric category or page text from matching.
            routes.MapRoute(
                null,
                "Articles/Category{category}/Page{page}-{sortColumn}-{sortDirection}",
                new { controller = "Articles", action = "Index", category = 0, page = 1, sortColumn = "PostTime", sortDirection = "Descending" },
                new { category = @"\d+", page = @"\d+" }
            );

            routes.MapRoute(
                null,
                "QA/Questions/Category{category}/Page{page}-{sortColumn}-{sortDirection}",
                new { controller = "QA", action = "Questions", category = 0, page = 1, sortColumn = "PostTime", sortDirection = "Descending" },
                new { category = @"\d+", page = @"\d+" }
                );

            // parentId defaults to 0, so ArticleCategories/List through this route passes 0 rather
            // than null.
            routes.MapRoute(
                null,
                "ArticleCategories/List/{parentId}",
                new { controller = "ArticleCategories", action = "List", parentId = 0 }
            );

            routes.MapRoute(
               null,
               "Account/Users",
               new { controller = "Account", action = "Users", page = 1, sortColumn = "Account.CreationDate", sortDirection = "Descending" }
           );

            routes.MapRoute(
                null,
                "QA/List",
                new { controller = "QA", action = "List", page = 1, sortColumn = "PostTime", sortDirection = "Descending" }
            );

            routes.MapRoute(
                null,
                "QA/MyQuestions",
                new { controller = "QA", action = "MyQuestions", page = 1, sortColumn = "PostTime", sortDirection = "Descending" }
            );

            routes.MapRoute(
                null,
                "QA/MyAnswers",
                new { controller = "QA", action = "MyAnswers", page = 1, sortColumn = "PostTime", sortDirection = "Descending" }
            );

            routes.MapRoute(
                null,
                "Authorities/List",
                new { controller = "Authorities", action = "List", page = 1, sortColumn = "Name", sortDirection = "Ascending" }
            );

            routes.MapRoute(
                null,
                "Resources/List",
                new { controller = "Resources", action = "List", page = 1, sortColumn = "FileName", sortDirection = "Ascending" }
            );

            routes.MapRoute(
                null,
                "Resources/{id}",
                new { controller = "Resources", action = "Index" },
                new { id = "\\d+" }
            );
            
            // This generic paged, sorted listing has no defaults, so all five segments must be
            // present and page must be digits.
            routes.MapRoute(
                null,
                "{controller}/{action}/Page{page}/{sortColumn}-{sortDirection}",
                null,
                new { page = @"\d+" }
            );

            // Account URLs are split by the suffix of the last segment: a value such as adminUser
            // binds to username, while one ending in Role falls through to the roleName route
            // below.
            routes.MapRoute(
                null,
                "Account/{action}/{username}",
                new { controller = "Account" },
                new { username = "^\\w+User$" }
            );

            routes.MapRoute(
                null,
                "Account/{action}/{roleName}",
                new { controller = "Account" },
                new { roleName = "^\\w+Role$" }
            );

            // This catch-all comes last, and missing segments fall back to Home, Index and id 0.
            routes.MapRoute(
                null,
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = 0 }
            );
        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);

            // Controllers are built by WindsorControllerFactory. The default factory needs
            // parameterless constructors, which controllers taking repositories lack.
            ControllerBuilder.Current.SetControllerFactory(new WindsorControllerFactory());
        }
    }
}
