<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Article>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%: Model.Title %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%: Model.Title %></h2>
    <p><%: Html.ActionLink(Model.Category.Name, "Index", new { category = Model.CategoryId }) %> | <%: Model.PostUserName %> <%: Model.PostTime %> | 点击 <%: Model.Clicks %></p>
    <p>标签: <% foreach (var tag in Model.Tags) { %><%: Html.ActionLink(tag.Name, "Index", new { category = 0, keyword = tag.Name }) %> <% } %></p>
    <% if (!string.IsNullOrEmpty(Model.SubjectImage)) { %><img src="<%: Model.SubjectImage %>" alt="" /><% } %>
    <div><%= Model.Body %></div>
</asp:Content>
