<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Article>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">文章</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% var category = ViewData["Category"] as ArticleCategory;
       Func<RouteValueDictionary> values = () => new RouteValueDictionary(new { category = ViewData["CategoryId"], keyword = ViewData["Keyword"], page = ViewData["CurrentPage"] }); %>
    <h2><%: category != null ? category.Name : "文章" %> <%: ViewData["Keyword"] %></h2>
    <table>
        <tr><th><%= Html.SortableColumn("标题", "Index", "Articles", values(), null, "Title") %></th><th><%= Html.SortableColumn("发布时间", "Index", "Articles", values(), null, "PostTime") %></th><th><%= Html.SortableColumn("点击", "Index", "Articles", values(), null, "Clicks") %></th></tr>
    <% foreach (var article in Model) { %>
        <tr><td><%: Html.ActionLink(article.Title, "Details", new { id = article.Id }) %></td><td><%: article.PostTime %></td><td><%: article.Clicks %></td></tr>
    <% } %>
    </table>
    <% Html.RenderPartial("Pager"); %>
</asp:Content>
