<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Authority>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">权限管理</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>权限管理</h2>
    <p><%: Html.ActionLink("添加权限", "Create") %></p>
    <table>
        <tr><th><%= Html.SortableColumn("名称", "Name") %></th><th>栏目</th></tr>
    <% foreach (var authority in Model) { %>
        <tr>
            <td><%: authority.Name %></td>
            <td><%: authority.ArticleCategoryId %></td>
            <td><%: Html.ActionLink("修改", "Create", new { id = authority.Id }) %></td>
            <td><% using (Html.BeginForm("Delete", "Authorities", new { id = authority.Id })) { %><input type="submit" value="删除" /><% } %></td>
        </tr>
    <% } %>
    </table>
    <% Html.RenderPartial("Pager"); %>
</asp:Content>
