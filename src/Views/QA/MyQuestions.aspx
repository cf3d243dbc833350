<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Question>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">我的问题</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>我的问题</h2>
    <% Html.RenderPartial("QuestionsTable", Model); %>
</asp:Content>
