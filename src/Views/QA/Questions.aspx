<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Question>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">问题</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% var category = ViewData["Category"] as QuestionCategory; %>
    <h2><%: category != null ? category.Name : "问题" %> <%: ViewData["Keyword"] %></h2>
    <% Html.RenderPartial("QuestionsTable", Model); %>
</asp:Content>
