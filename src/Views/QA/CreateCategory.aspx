<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<QuestionCategory>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">编辑分类</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>编辑分类</h2>
    <%: Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>名称 <%: Html.TextBox("Name") %></p>
        <input type="submit" value="保存" />
    <% } %>
</asp:Content>
