<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Question>>" %>
<ul>
<% foreach (var question in Model) { %>
    <li><%: Html.ActionLink(question.Title, "Question", "QA", new { id = question.Id }, null) %></li>
<% } %>
</ul>
