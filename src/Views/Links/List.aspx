<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Link>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">链接管理</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>链接管理</h2>
    <p><%: Html.ActionLink("添加链接", "Create") %></p>
    <table>
    <% foreach (var link in Model) { %>
        <tr>
            <td><%: link.Name %></td>
            <td><%: link.Url %></td>
            <td><%: Html.ActionLink("修改", "Create", new { id = link.Id }) %></td>
            <td><% using (Html.BeginForm("Delete", "Links", new { id = link.Id })) { %><input type="submit" value="删除" /><% } %></td>
        </tr>
    <% } %>
    </table>
</asp:Content>
