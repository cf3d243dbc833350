<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Article>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">编辑文章</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>编辑文章</h2>
    <%: Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <%: Html.Hidden("Clicks", Model == null ? 0 : Model.Clicks) %>
        <p>标题 <%: Html.TextBox("Title") %></p>
        <p>栏目 <%: Html.DropDownList("CategoryId", "请选择") %></p>
        <p>题图 <%: Html.TextBox("SubjectImage") %></p>
        <p>标签 <%: Html.TextBox("tags") %> (以逗号分隔)</p>
        <p><%: Html.TextArea("Body", new { rows = 15, cols = 80 }) %></p>
        <input type="submit" value="保存" />
    <% } %>
</asp:Content>
