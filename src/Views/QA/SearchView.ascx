<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Keyword>>" %>
<% using (Html.BeginForm("SearchView", "QA")) { %>
    <%: Html.TextBox("keyword") %> <input type="submit" value="搜索问题" />
<% } %>
<% foreach (var keyword in Model) { %>
    <%: Html.ActionLink(keyword.Name, "Questions", "QA", new { category = 0, keyword = keyword.Name }, null) %>
<% } %>
