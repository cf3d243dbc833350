<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">问答</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>问答</h2>
    <p><%: Html.ActionLink("我要提问", "PostQuestion") %> <%: Html.ActionLink("我的问题", "MyQuestions") %> <%: Html.ActionLink("我的回答", "MyAnswers") %></p>
    <% Html.RenderAction("SearchView"); %>
    <% Html.RenderAction("StatView"); %>
    <% Html.RenderAction("CategoriesView"); %>
    <h3>最新问题</h3>
    <% Html.RenderAction("NewestQuestionsView", new { count = 10 }); %>
    <h3>热门问题</h3>
    <% Html.RenderAction("HotQuestionsView", new { count = 10 }); %>
    <h3>帮助</h3>
    <% Html.RenderAction("QAHelpView", "Articles"); %>
</asp:Content>
