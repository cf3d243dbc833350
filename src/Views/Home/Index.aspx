<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">首页</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% Html.RenderAction("HotArticlesView", "Articles", new { count = 5 }); %>
</asp:Content>
