<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Keyword>>" %>
<% using (Html.BeginForm("SearchView", "Articles")) { %>
    <%: Html.TextBox("keyword") %> <input type="submit" value="搜索" />
<% } %>
<% foreach (var keyword in Model) { %>
    <%: Html.ActionLink(keyword.Name, "Index", "Articles", new { category = 0, keyword = keyword.Name }, null) %>
<% } %>
