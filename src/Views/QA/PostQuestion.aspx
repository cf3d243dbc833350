<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Question>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">提问</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>提问</h2>
    <%: Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>标题 <%: Html.TextBox("Title") %></p>
        <p>分类 <%: Html.DropDownList("CategoryId", "请选择") %></p>
        <p><%: Html.TextArea("Body", new { rows = 10, cols = 60 }) %></p>
        <input type="submit" value="提交" />
    <% } %>
</asp:Content>
