<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<ArticleCategory>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">栏目管理</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% int parentId = (int?)ViewData["ParentId"] ?? 0;
       var authorities = (IEnumerable<Authority>)ViewData["Authorities"]; %>
    <h2>栏目管理</h2>
    <p><%: Html.ActionLink("添加栏目", "Create") %> <% if (parentId > 0) { %><%: Html.ActionLink("上级栏目", "List", new { parentId = 0 }) %><% } %></p>
    <table>
        <tr><th>名称</th><th>状态</th><th>我的权限</th></tr>
    <% foreach (var category in Model.Where(c => (c.ParentId ?? 0) == parentId)) { %>
        <tr>
            <td><%: Html.ActionLink(category.Name, "List", new { parentId = category.Id }) %></td>
            <td><%: category.State == ArticleCategoryState.Normal ? "正常" : "关闭" %></td>
            <td><%: string.Join(",", authorities.Where(a => a.ArticleCategoryId == category.Id).Select(a => a.Name).ToArray()) %></td>
            <td><%: Html.ActionLink("修改", "Create", new { id = category.Id }) %></td>
            <td><% using (Html.BeginForm("Delete", "ArticleCategories", new { id = category.Id })) { %><input type="submit" value="删除" /><% } %></td>
        </tr>
    <% } %>
    </table>
</asp:Content>
