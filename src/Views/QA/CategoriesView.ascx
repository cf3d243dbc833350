<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<QuestionCategory>>" %>
<ul>
<% foreach (var category in Model) { %>
    <li><%: Html.ActionLink(category.Name, "Questions", "QA", new { category = category.Id }, null) %></li>
<% } %>
</ul>
