<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Article>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">文章管理</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>文章管理</h2>
    <p><%: Html.ActionLink("添加文章", "Create") %></p>
    <table>
        <tr><th><%= Html.SortableColumn("标题", "Title") %></th><th><%= Html.SortableColumn("发布时间", "PostTime") %></th><th><%= Html.SortableColumn("点击", "Clicks") %></th></tr>
    <% foreach (var article in Model) { %>
        <tr>
            <td><%: Html.ActionLink(article.Title, "Details", new { id = article.Id }) %></td>
            <td><%: article.PostTime %></td>
            <td><%: article.Clicks %></td>
            <td><%: Html.ActionLink("修改", "Create", new { id = article.Id }) %></td>
            <td><% using (Html.BeginForm("Delete", "Articles", new { id = article.Id })) { %><input type="submit" value="删除" /><% } %></td>
        </tr>
    <% } %>
    </table>
    <% Html.RenderPartial("Pager"); %>
</asp:Content>
