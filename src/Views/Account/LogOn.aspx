<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">登录</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>登录</h2>
    <%: Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>用户名 <%: Html.TextBox("userName") %></p>
        <p>密码 <%: Html.Password("password") %></p>
        <p><%: Html.CheckBox("rememberMe") %> 记住我</p>
        <input type="submit" value="登录" />
    <% } %>
</asp:Content>
