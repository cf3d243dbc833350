<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Article>>" %>
<% var category = ViewData["category"] as ArticleCategory; %>
<% if (category != null) { %><h3><%: Html.ActionLink(category.Name, "Index", "Articles", new { category = category.Id }, null) %></h3><% } %>
<% foreach (var article in Model) { %>
    <a href="<%: Url.Action("Details", "Articles", new { id = article.Id }) %>"><img src="<%: article.SubjectImage %>" alt="" /><%: article.Title %></a>
<% } %>
