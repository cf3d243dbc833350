<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">上传资源</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>上传资源</h2>
    <%: Html.ValidationSummary() %>
    <% using (Html.BeginForm("Create", "Resources", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
        <p><input type="file" name="filedata" /></p>
        <input type="submit" value="上传" />
    <% } %>
</asp:Content>
