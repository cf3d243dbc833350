/*
 * Exercises the question-and-answer area of a running site: anonymous pages, category listing,
 * search, asking, answering, accepting, closing and administration. Score reads a user's points
 * straight from the database, and Question inserts rows directly, bypassing the site, so that
 * pages can be checked against known data. Assertions compare the site's output with counts and
 * states queried by SQL. Scores are compared before and after an action rather than as absolute
 * values, because earlier runs leave points behind.
 */
using System.Net;
using Xunit;

namespace Tests
{
    // One class, so that no other test adds questions while StatView's counts are read.
    public class QATests
    {
        /// <summary>
        /// The coalesce over a scalar subquery turns a missing profile row into 0, so the cast
        /// never sees null.
        /// </summary>
        private static int Score(string userName)
        {
            return (int)Site.Sql("select coalesce((select Score from UserProfile where UserName = @p0), 0)", userName);
        }

        /// <summary>
        /// The question is open (State 0) and posted by 'user'. An answer by 'expert' is added only
        /// when answer text is given, with answerState stored as its State. The tests pass 1 for an
        /// answer that marks the question resolved.
        /// </summary>
        private static int Question(string title, int categoryId = 0, string answer = null, int answerState = 0)
        {
            int id = (int)Site.Sql("insert into Question (Title, Body, CategoryId, PostUserName, PostTime, State) values (@p0, 'b', @p1, 'user', now(), 0) returning Id", title, categoryId);
            if (answer != null)
                Site.Sql("insert into Answer (QuestionId, Body, PostUserName, PostTime, State) values (@p0, @p1, 'expert', now(), @p2)", id, answer, answerState);
            return id;
        }

        [Fact]
        public void IndexShowsCategoriesQuestionsHelpArticlesAndCounts()
        {
            string category = Site.Unique("qc"), title = Site.Unique("q"), help = Site.Unique("help");
            Question(title, (int)Site.Sql("insert into QuestionCategory (Name) values (@p0) returning Id", category), "a", 1);
            // Insert-if-absent keeps repeated runs from adding more categories with this name. The
            // next statement takes max(Id) so it still picks exactly one if several exist.
            Site.Sql("insert into ArticleCategory (Name, State) select '互动中心', 0 where not exists (select 1 from ArticleCategory where Name = '互动中心')");
            Site.Sql("insert into Article (Title, CategoryId, Clicks) values (@p0, (select max(Id) from ArticleCategory where Name = '互动中心'), 0)", help);
            string page = new Site().Get("/QA/Index");
            foreach (string text in new[] { category, title, help, "搜索问题" })
                Assert.Contains(text, page);
            // The expected statistics line is built from the same three counts the page should
            // show: questions posted since midnight (current_date), all questions, and distinct
            // questions having an answer in State 1.
            Assert.Contains(string.Format("今日问题 {0} | 全部问题 {1} | 已解决 {2}", Site.Sql("select count(*) from Question where PostTime >= current_date"),
                Site.Sql("select count(*) from Question"), Site.Sql("select count(distinct QuestionId) from Answer where State = 1")), page);
        }

        [Fact]
        public void QuestionsAreFoundByCategoryAndByAnswerTextAndSearchCountsTheKeyword()
        {
            // The name 'c' is not unique across runs, so the test keeps the returned Id rather
            // than looking the category up by name.
            int category = (int)Site.Sql("insert into QuestionCategory (Name) values ('c') returning Id");
            string title = Site.Unique("q"), word = Site.Unique("w");
            Question(title, category, "answer " + word);
            // The path encodes the category Id, the page number, the sort column and the
            // direction.
            Assert.Contains(title, new Site().Get("/QA/Questions/Category" + category + "/Page1-PostTime-Descending"));
            Assert.Contains(title, new Site().Post("/QA/SearchView", "keyword", word));
            // The word is fresh, so exactly one keyword row of Type 1 with Count 1 must exist
            // after a single search.
            Assert.Equal(1, Site.Sql("select Count from Keyword where Name = @p0 and Type = 1", word));
            // A search with no keyword must still list questions, including the one just added.
            Assert.Contains(title, new Site().Post("/QA/SearchView"));
        }

        [Fact]
        public void QuestionPageMarksExpertsAndTheResolvedQuestion()
        {
            string page = new Site().Get("/QA/Question/" + Question(Site.Unique("q"), 0, "expert answer", 1));
            Assert.Contains("[专家]", page);
            Assert.Contains("[已解决]", page);
            Assert.DoesNotContain("[已解决]", new Site().Get("/QA/Question/" + Question(Site.Unique("q"), 0, "plain answer", 0)));
            // Id 0 matches no question, so the page answers 404 rather than an empty view.
            Assert.Equal(HttpStatusCode.NotFound, new Site().Status("/QA/Question/0"));
        }

        [Fact]
        public void AskingAnsweringAndAcceptingScoreAndShowOnMyLists()
        {
            var user = new Site("user", "user123");
            var expert = new Site("expert", "expert123");
            // Both scores are read first so the last assertions can check only what this test
            // adds.
            int userScore = Score("user"), expertScore = Score("expert");
            int category = (int)Site.Sql("insert into QuestionCategory (Name) values ('c') returning Id");
            Assert.Contains("请输入标题", user.Post("/QA/PostQuestion", "Title", "", "CategoryId", ""));
            string title = Site.Unique("asked");
            user.Post("/QA/PostQuestion", "Title", title, "CategoryId", category.ToString(), "Body", "b");
            // Finding the unique title with State 0 and poster 'user' shows the post created an
            // open question under the signed-in account.
            int id = (int)Site.Sql("select Id from Question where Title = @p0 and State = 0 and PostUserName = 'user'", title);
            Assert.Contains(title, user.Get("/QA/MyQuestions/Page1/PostTime-Descending"));

            string body = Site.Unique("answer");
            expert.Post("/QA/PostAnswer?questionId=" + id, "Body", body);
            int answer = (int)Site.Sql("select Id from Answer where QuestionId = @p0 and Body = @p1 and State = 0", id, body);
            Assert.Contains(body, expert.Get("/QA/MyAnswers/Page1/PostTime-Descending"));

            // The expert is not the asker, so the expert's accept request must leave the answer
            // without the best-answer mark.
            Assert.DoesNotContain("[最佳答案]", expert.Get("/QA/ChangeAnswerState/" + answer + "?state=Accepted"));
            Assert.Contains("[最佳答案]", user.Get("/QA/ChangeAnswerState/" + answer + "?state=Accepted"));
            // This accept is repeated on purpose. The final checks (user +1, expert +3) hold only
            // if a second accept adds no more points.
            user.Get("/QA/ChangeAnswerState/" + answer + "?state=Accepted");
            // Asking with state=opened after acceptance must still show the best-answer mark.
            Assert.Contains("[最佳答案]", user.Get("/QA/ChangeAnswerState/" + answer + "?state=opened"));
            user.Get("/QA/ChangeQuestionState/" + id + "?state=closed");
            Assert.Equal(1, Site.Sql("select State from Question where Id = @p0", id));
            int other = (int)Site.Sql("insert into Question (Title, Body, CategoryId, PostUserName, PostTime, State) values ('q', 'b', 0, 'someone', now(), 0) returning Id");
            // The user does not own this question, so closing it must leave its State at 0.
            user.Get("/QA/ChangeQuestionState/" + other + "?state=closed");
            Assert.Equal(0, Site.Sql("select State from Question where Id = @p0", other));
            Assert.Equal(userScore + 1, Score("user"));
            Assert.Equal(expertScore + 3, Score("expert"));
        }

        [Fact]
        public void AdministratorListsAndDeletesQuestionsAndEditsCategories()
        {
            var admin = Site.Admin();
            // The "000" prefix sorts the title ahead of most others, so it lands on page 1 of the
            // Title-Ascending list.
            int id = Question("000" + Site.Unique("q"), 0, "a");
            Assert.Contains("/QA/DeleteQuestion/" + id, admin.Get("/QA/List/Page1/Title-Ascending"));
            // A GET of the delete URL answers 404, so only a POST deletes.
            Assert.Equal(HttpStatusCode.NotFound, admin.Status("/QA/DeleteQuestion/" + id));
            admin.Post("/QA/DeleteQuestion/" + id);
            // The two counts add up as a bigint, hence 0L. This checks that the question and all
            // its answers are gone.
            Assert.Equal(0L, Site.Sql("select (select count(*) from Question where Id = @p0) + (select count(*) from Answer where QuestionId = @p0)", id));

            Assert.Contains("请输入分类名称", admin.Post("/QA/CreateCategory", "Name", ""));
            string name = Site.Unique("cat");
            Assert.Contains(name, admin.Post("/QA/CreateCategory", "Name", name));
            int category = (int)Site.Sql("select Id from QuestionCategory where Name = @p0", name);
            // Posting to CreateCategory with an Id edits that category, renaming it instead of
            // adding another one.
            Assert.Contains(name + "2", admin.Post("/QA/CreateCategory/" + category, "Name", name + "2"));
        }
    }
}
