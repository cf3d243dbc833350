<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<Question>>" %>
<% Html.RenderPartial("NewestQuestionsView", Model); %>
