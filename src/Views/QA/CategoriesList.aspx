<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<QuestionCategory>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">问题分类</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>问题分类</h2>
    <p><%: Html.ActionLink("添加分类", "CreateCategory") %></p>
    <table>
    <% foreach (var category in Model) { %>
        <tr><td><%: category.Name %></td><td><%: Html.ActionLink("修改", "CreateCategory", new { id = category.Id }) %></td></tr>
    <% } %>
    </table>
</asp:Content>
