<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<KeyValuePair<ArticleCategory, IEnumerable<Article>>>>" %>
<% foreach (var pair in Model) { %>
    <h3><%: Html.ActionLink(pair.Key.Name, "Index", "Articles", new { category = pair.Key.Id }, null) %></h3>
    <ul>
    <% foreach (var article in pair.Value) { %>
        <li><%: Html.ActionLink(article.Title, "Details", "Articles", new { id = article.Id }, null) %></li>
    <% } %>
    </ul>
<% } %>
