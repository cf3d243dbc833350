/*
 * Serves the question-and-answer section: listing, searching, viewing, posting and moderating
 * questions, answers and question categories, plus small partial views for sidebars. Every action
 * reads or writes through the injected question repository. Posting and accepted answers also add
 * score through the profile repository, the role service marks which answerers are experts, and
 * the keywords repository records and lists searches. Each paged action follows the same steps:
 * count the filtered set, put page count, current page and sort settings in ViewData, then sort,
 * skip and take one page. Ownership checks compare the stored poster name with the signed-in
 * user's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DomainModel.Abstract;
using DomainModel.Entities;
using System.Web.UI;
using DomainModel;

namespace WebUI.Controllers
{
    [HandleError]
    public class QAController : Controller
    {
        private IQARepository _qaRepository;
        private IKeywordsRepository _keywordsRepository;
        private IRoleService _role;
        private IUserProfilesRepository _profileRepository;
        private int _pageSize = 20;

        public QAController(IQARepository qaRepository, IKeywordsRepository keywordsRepository, IRoleService role, IUserProfilesRepository profileRepository)
        {
            _qaRepository = qaRepository;
            _keywordsRepository = keywordsRepository;
            _role = role;
            _profileRepository = profileRepository;
        }

        public ActionResult Index()
        {
            return View();
        }

        [Authorize(Roles = "Administrators")]
        public ActionResult List(int page, string sortColumn, string sortDirection)
        {
            int count = _qaRepository.Questions.Count();
            // The integer count is divided as a double and rounded up so a partial last page still
            // counts: 45 questions give 45 / 20 = 2.25, so 3 pages, and zero questions give 0
            // pages.
            ViewData["TotalPages"] = (int)Math.Ceiling((double)count / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;
            // Pages are 1-based: with 45 questions, page 3 skips 40 rows and takes the remaining
            // 5.
            List<Question> questions = _qaRepository.Questions.OrderBy(sortColumn, sortDirection).Skip((page - 1) * _pageSize).Take(_pageSize).ToList();
            return View(questions);
        }

        [Authorize(Roles = "Administrators")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteQuestion(int id)
        {
            _qaRepository.DeleteQuestion(id);
            return RedirectToAction("List");
        }

        [Authorize(Roles = "Administrators, Users, Experts")]
        public ActionResult MyQuestions(int page, string sortColumn, string sortDirection)
        {
            // Only questions posted under the signed-in user's name are counted, and the page
            // query repeats the same filter so the page count and the rows agree.
            int count = _qaRepository.Questions.Where(q => q.PostUserName == HttpContext.User.Identity.Name).Count();
            ViewData["TotalPages"] = (int)Math.Ceiling((double)count / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;
            List<Question> questions = _qaRepository.Questions.Where(q => q.PostUserName == User.Identity.Name).OrderBy(sortColumn, sortDirection).Skip((page - 1) * _pageSize).Take(_pageSize).ToList();
            return View(questions);
        }

        [Authorize(Roles = "Administrators, Users, Experts")]
        public ActionResult MyAnswers(int page, string sortColumn, string sortDirection)
        {
            int count = _qaRepository.Answers.Where(a => a.PostUserName == HttpContext.User.Identity.Name).Count();
            ViewData["TotalPages"] = (int)Math.Ceiling((double)count / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;
            List<Answer> answers = _qaRepository.Answers.Where(a => a.PostUserName == User.Identity.Name).OrderBy(sortColumn, sortDirection).Skip((page - 1) * _pageSize).Take(_pageSize).ToList();
            return View(answers);
        }

        public ActionResult Questions(int? category, string keyword, int page, string sortColumn, string sortDirection)
        {
            IQueryable<Question> questions = _qaRepository.Questions;
            // A null, zero or negative category means no category filter, which is how the search
            // form's redirect with category 0 reaches every category.
            if (category.HasValue && category > 0)
            {
                questions = questions.Where(q => q.CategoryId == category);
                // The category entity goes to the view and is null when no category has that id.
                ViewData["Category"] = _qaRepository.QuestionCategories.Where(c => c.Id == category).FirstOrDefault();
            }
            if (!String.IsNullOrEmpty(keyword))
            {
                // The keyword may match the title, the body or any answer's body, and it stacks
                // with the category filter, so both must hold.
                questions = questions.Where(q => q.Title.Contains(keyword) || q.Body.Contains(keyword) || q.Answers.Any(a => a.Body.Contains(keyword)));
            }
            int count = questions.Count();
            // This listing uses double the page size, 40 per page: 85 matches give ceil(2.125) = 3
            // pages, and page 3 skips 80 and shows 5. The skip and take below use the same 40 so
            // the pages line up.
            ViewData["TotalPages"] = (int)Math.Ceiling((double)count / (2 * _pageSize));
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;
            // Category and keyword go back to the view so paging and sort links can carry the
            // filters.
            ViewData["CategoryId"] = category;
            ViewData["Keyword"] = keyword;
            return View(questions.OrderBy(sortColumn, sortDirection).Skip((page - 1) * (2 * _pageSize)).Take(2 * _pageSize).ToList());
        }

        public ActionResult Question(int id)
        {
            Question question = _qaRepository.Questions.Where(q => q.Id == id).FirstOrDefault();
            if (question == null)
            {
                return HttpNotFound();
            }
            // Maps each answerer's name to whether that user is in the Experts role. The
            // ContainsKey check looks up a user with several answers only once; without it, Add
            // would throw on the repeated key.
            Dictionary<string, bool> experts = new Dictionary<string, bool>();
            foreach (Answer answer in question.Answers.ToList())
            {
                if (!experts.ContainsKey(answer.PostUserName))
                {
                    experts.Add(answer.PostUserName, _role.IsUserInRole(answer.PostUserName, "Experts"));
                }
            }
            ViewData["Experts"] = experts;
            // A question counts as resolved when at least one of its answers is Accepted.
            ViewData["Resolved"] = question.Answers.Any(a => a.State.Value == AnswerState.Accepted);
            return View(question);
        }

        [Authorize(Roles = "Users")]
        public ActionResult PostQuestion()
        {
            // Builds the category dropdown with Id as the value and Name as the text, bound to the
            // CategoryId field.
            ViewData["CategoryId"] = new SelectList(_qaRepository.QuestionCategories.ToList(), "Id", "Name");
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Users, Experts")]
        public ActionResult PostQuestion(Question question)
        {
            if (ModelState.IsValid)
            {
                // Poster, time and opened state are set on the server and replace whatever the
                // form sent. The poster then gains 1 point.
                question.PostUserName = User.Identity.Name;
                question.PostTime = DateTime.Now;
                question.State = QuestionState.opened;
                _qaRepository.PostQuestion(question);
                _profileRepository.IncreaseScore(User.Identity.Name, 1);
                return RedirectToAction("Index");
            }
            else
            {
                // ViewData does not survive the post, so the dropdown is rebuilt before the form
                // is shown again with the entered values.
                ViewData["CategoryId"] = new SelectList(_qaRepository.QuestionCategories.ToList(), "Id", "Name");
                return View(question);
            }
        }

        [Authorize(Roles = "Users")]
        public ActionResult ChangeQuestionState(int id, QuestionState state)
        {
            // Only the question's poster may change its state. An unknown id yields a null name,
            // which does not match the signed-in user, so it also gets the unauthorized result.
            if (_qaRepository.Questions.Where(q => q.Id == id).Select(q => q.PostUserName).FirstOrDefault() != User.Identity.Name)
            {
                return new HttpUnauthorizedResult();
            }
            _qaRepository.ChangeQuestionState(id, state);
            return RedirectToAction("Question", new { id = id });
        }

        [Authorize(Roles = "Administrators")]
        public ActionResult CategoriesList()
        {
            return View(_qaRepository.QuestionCategories.ToList());
        }

        [Authorize(Roles = "Administrators")]
        public ActionResult CreateCategory(int? id)
        {
            // A null or 0 id shows a blank form for a new category; any other id loads that
            // category into the same view for editing.
            if (!id.HasValue || id.Value == 0)
            {
                return View();
            }
            else
            {
                QuestionCategory category = _qaRepository.QuestionCategories.Where(a => a.Id == id).FirstOrDefault();
                return View(category);
            }
        }

        [Authorize(Roles = "Administrators")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult CreateCategory(QuestionCategory category)
        {
            if (ModelState.IsValid)
            {
                _qaRepository.SaveQuestionCategory(category, true);
                return RedirectToAction("CategoriesList");
            }
            else
            {
                return View(category);
            }
        }

        [Authorize(Roles = "Administrators, Users, Experts")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult PostAnswer(Answer answer, int questionId)
        {
            // An invalid answer is not saved, and the redirect below runs either way, so the user
            // always returns to the question page.
            if (ModelState.IsValid)
            {
                // The question id comes from a separate form field, and the server sets poster,
                // time and state.
                answer.QuestionId = questionId;
                answer.PostUserName = User.Identity.Name;
                answer.PostTime = DateTime.Now;
                answer.State = AnswerState.opened;
                _qaRepository.PostAnswer(answer);
                _profileRepository.IncreaseScore(User.Identity.Name, 1);
            }
            return RedirectToAction("Question", new { id = questionId });
        }

        [Authorize(Roles = "Administrators, Users, Experts")]
        public ActionResult ChangeAnswerState(int id, AnswerState state)
        {
            Answer answer = _qaRepository.Answers.Where(a => a.Id == id).FirstOrDefault();
            // Only the poster of the answer's question may change the answer's state.
            if (_qaRepository.Questions.Where(q => q.Id == answer.QuestionId).Select(q => q.PostUserName).FirstOrDefault() != User.Identity.Name)
            {
                return new HttpUnauthorizedResult();
            }
            // Only the first acceptance changes the answer and scores it.
            if (state == AnswerState.Accepted && answer.State != AnswerState.Accepted)
            {
                _qaRepository.ChangeAnswerState(id, state);
                // The 2 points go to the answer's author, not to the asker who accepts it.
                _profileRepository.IncreaseScore(answer.PostUserName, 2);
            }
            // A state other than Accepted, or a second acceptance, changes nothing and just
            // returns to the question.
            return RedirectToAction("Question", new { id = answer.QuestionId });
        }

        public ActionResult SearchView()
        {
            // Passes the repository's list for the Question search type, with 5 as the count, to
            // the sidebar partial.
            return PartialView(_keywordsRepository.List(5, SearchType.Question));
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SearchView(string keyword)
        {
            if (!String.IsNullOrEmpty(keyword))
            {
                // The keyword is stored trimmed, while the redirect passes it as entered. An empty
                // keyword is not recorded but still redirects, which lists all questions.
                _keywordsRepository.Add(keyword.Trim(), SearchType.Question);
            }
            // Category 0 turns off the category filter in the Questions action.
            return RedirectToAction("Questions", new { category = 0, keyword = keyword });
        }

        public ActionResult StatView()
        {
            // Compares year, month and day of each post time with the server clock's current date,
            // so "today" is the server's local day.
            ViewData["TodayCount"] = _qaRepository.Questions.Where(q => q.PostTime.Value.Year == DateTime.Now.Year && q.PostTime.Value.Month == DateTime.Now.Month && q.PostTime.Value.Day == DateTime.Now.Day).Count();
            ViewData["TotalCount"] = _qaRepository.Questions.Count();
            // Uses the same accepted-answer rule as the single-question page.
            ViewData["ResolvedCount"] = _qaRepository.Questions.Where(q => q.Answers.Any(a => a.State.Value == AnswerState.Accepted)).Count();
            return PartialView();
        }

        public ActionResult CategoriesView()
        {
            return PartialView(_qaRepository.QuestionCategories.ToList());
        }

        public ActionResult NewestQuestionsView(int count)
        {
            // The caller chooses how many to show; the latest post times come first.
            return PartialView(_qaRepository.Questions.OrderByDescending(q => q.PostTime).Take(count).ToList());
        }

        public ActionResult HotQuestionsView(int count)
        {
            // Questions with the most answers come first.
            return PartialView(_qaRepository.Questions.OrderByDescending(q => q.Answers.Count).Take(count).ToList());
        }
    }
}
