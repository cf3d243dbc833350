<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<p>今日问题 <%: ViewData["TodayCount"] %> | 全部问题 <%: ViewData["TotalCount"] %> | 已解决 <%: ViewData["ResolvedCount"] %></p>
