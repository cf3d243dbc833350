<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IEnumerable<Answer>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">我的回答</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>我的回答</h2>
    <table>
        <tr><th><%= Html.SortableColumn("回答", "Body") %></th><th><%= Html.SortableColumn("时间", "PostTime") %></th><th>状态</th></tr>
    <% foreach (var answer in Model) { %>
        <tr>
            <td><%: Html.ActionLink(answer.Body, "Question", new { id = answer.QuestionId }) %></td>
            <td><%: answer.PostTime %></td>
            <td><%: answer.State == AnswerState.Accepted ? "已采纳" : "" %></td>
        </tr>
    <% } %>
    </table>
    <% Html.RenderPartial("Pager"); %>
</asp:Content>
