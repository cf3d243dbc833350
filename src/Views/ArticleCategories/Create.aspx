<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<ArticleCategory>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">编辑栏目</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>编辑栏目</h2>
    <%: Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>名称 <%: Html.TextBox("Name") %></p>
        <p>上级栏目 <%: Html.DropDownList("ParentId", "无") %></p>
        <p>状态 <%: Html.DropDownList("State") %></p>
        <p><%: Html.CheckBox("IsHot", Model != null && Model.IsHot == true) %> 热点</p>
        <p><%: Html.CheckBox("createAuthority") %> 创建权限</p>
        <input type="submit" value="保存" />
    <% } %>
</asp:Content>
