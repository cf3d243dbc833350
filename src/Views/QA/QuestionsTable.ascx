<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Question>>" %>
<% string action = ViewContext.RouteData.Values["action"].ToString();
   Func<RouteValueDictionary> values = () => new RouteValueDictionary(new { category = ViewData["CategoryId"], keyword = ViewData["Keyword"], page = ViewData["CurrentPage"] }); %>
<table>
    <tr><th><%= Html.SortableColumn("标题", action, "QA", values(), null, "Title") %></th><th><%= Html.SortableColumn("提问人", action, "QA", values(), null, "PostUserName") %></th><th><%= Html.SortableColumn("时间", action, "QA", values(), null, "PostTime") %></th></tr>
<% foreach (var question in Model) { %>
    <tr>
        <td><%: Html.ActionLink(question.Title, "Question", new { id = question.Id }) %></td>
        <td><%: question.PostUserName %></td>
        <td><%: question.PostTime %></td>
        <% if (action == "List") { %><td><% using (Html.BeginForm("DeleteQuestion", "QA", new { id = question.Id })) { %><input type="submit" value="删除" /><% } %></td><% } %>
    </tr>
<% } %>
</table>
<% Html.RenderPartial("Pager"); %>
