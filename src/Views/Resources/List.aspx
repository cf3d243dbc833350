<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Resource>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">资源管理</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>资源管理</h2>
    <p><%: Html.ActionLink("上传资源", "Create") %></p>
    <table>
        <tr><th><%= Html.SortableColumn("文件名", "FileName") %></th><th>类型</th></tr>
    <% foreach (var resource in Model) { %>
        <tr>
            <td><%: Html.ActionLink(resource.FileName, "Index", new { id = resource.Id }) %></td>
            <td><%: resource.ContentType %></td>
            <td><% using (Html.BeginForm("Delete", "Resources", new { id = resource.Id })) { %><input type="submit" value="删除" /><% } %></td>
        </tr>
    <% } %>
    </table>
    <% Html.RenderPartial("Pager"); %>
</asp:Content>
