<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<ArticleCategory>>" %>
<ul>
<% foreach (var category in Model) { %>
    <li><%: Html.ActionLink(category.Name, "Index", "Articles", new { category = category.Id }, null) %></li>
<% } %>
</ul>
