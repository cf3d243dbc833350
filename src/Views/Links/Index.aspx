<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">友情链接</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>友情链接</h2>
    <% Html.RenderAction("ListView"); %>
</asp:Content>
