<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Question>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">问题管理</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>问题管理</h2>
    <% Html.RenderPartial("QuestionsTable", Model); %>
</asp:Content>
