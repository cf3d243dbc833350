<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Link>>" %>
<ul>
<% foreach (var link in Model) { %>
    <li><a href="<%: link.Url %>"><%: link.Name %></a></li>
<% } %>
</ul>
