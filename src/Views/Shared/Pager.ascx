<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<%= Html.PageLinks((int)ViewData["CurrentPage"], (int)ViewData["TotalPages"], 10, p => Url.Action(ViewContext.RouteData.Values["action"].ToString(),
        new { category = ViewData["CategoryId"], keyword = ViewData["Keyword"], page = p, sortColumn = ViewData["SortColumn"], sortDirection = ViewData["SortDirection"] })) %>
