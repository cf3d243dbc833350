<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Question>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%: Model.Title %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% var experts = (Dictionary<string, bool>)ViewData["Experts"];
       bool isAuthor = User.Identity.Name == Model.PostUserName; %>
    <h2><%: Model.Title %> <% if ((bool)ViewData["Resolved"]) { %>[已解决]<% } %></h2>
    <p><%: Model.PostUserName %> <%: Model.PostTime %> <%: Model.State == QuestionState.opened ? "开放" : "已关闭" %>
    <% if (isAuthor) { %><%: Html.ActionLink(Model.State == QuestionState.opened ? "关闭问题" : "重新打开", "ChangeQuestionState", new { id = Model.Id, state = Model.State == QuestionState.opened ? QuestionState.closed : QuestionState.opened }) %><% } %></p>
    <div><%: Model.Body %></div>
    <% foreach (var answer in Model.Answers) { %>
        <div>
            <p><%: answer.PostUserName %> <% if (experts[answer.PostUserName]) { %>[专家]<% } %> <%: answer.PostTime %>
            <% if (answer.State == AnswerState.Accepted) { %>[最佳答案]<% } else if (isAuthor) { %><%: Html.ActionLink("采纳", "ChangeAnswerState", new { id = answer.Id, state = AnswerState.Accepted }) %><% } %></p>
            <p><%: answer.Body %></p>
        </div>
    <% } %>
    <% using (Html.BeginForm("PostAnswer", "QA", new { questionId = Model.Id, id = 0 })) { %>
        <p><%: Html.TextArea("Body", "", new { rows = 6, cols = 60 }) %></p>
        <input type="submit" value="回答" />
    <% } %>
</asp:Content>
