/*
 * Serves article management and browsing for an MVC site. Administrators page through all
 * articles, create or edit one with comma-separated tags, and delete by id. Visitors browse by
 * category and keyword, open details (each view counts a click), log search keywords, and get
 * partial views for picture news, hot categories and a fixed Q&A category. Three injected
 * repositories feed every action, and one shared page size drives both paged lists. A small page
 * class at the end hands default-page requests to the MVC handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DomainModel;
using DomainModel.Abstract;
using DomainModel.Concrete;
using DomainModel.Entities;

using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.Windsor.Configuration.Interpreters;

namespace WebUI.Controllers
{
    [HandleError]
    public class ArticlesController : Controller
    {
        /// <summary>
        /// Set only by the constructor. The articles repository also supplies categories and tags,
        /// the authorities repository gives per-user category rights, and the keywords repository
        /// records searches.
        /// </summary>
        IArticlesRepository _articlesRepository;
        IAuthoritiesRepository _authoritiesRepository;
        IKeywordsRepository _keywordsRepository;
        public ArticlesController(IArticlesRepository articlesRepository, IAuthoritiesRepository authoritiesRepository,IKeywordsRepository keywordsRepository)
        {
            _articlesRepository = articlesRepository;
            _authoritiesRepository = authoritiesRepository;
            _keywordsRepository = keywordsRepository;
        }
        /// <summary>
        /// Shared by List and Index. For example, 45 articles at 20 per page give Ceiling(2.25) = 3
        /// pages, and page 3 skips 40 and takes the last 5.
        /// </summary>
        int _pageSize = 20;
        [Authorize(Roles = "Administrators")]
        public ViewResult List(int page, string sortColumn, string sortDirection)
        {
            int totalCount = _articlesRepository.Articles.Count();
            ViewData["TotalPages"] = (int)Math.Ceiling((double)totalCount / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;
            // Ordering comes before Skip/Take so every page is a slice of one consistent order;
            // page numbers start at 1.
            List<Article> list = _articlesRepository.Articles
                                .OrderBy(sortColumn, sortDirection)
                                .Skip((page - 1) * _pageSize)
                                .Take(_pageSize).ToList();
            return View(list);
        }
        [Authorize(Roles = "Administrators")]
        public ActionResult Create(int? id)
        {
            // One action serves both create and edit: a missing id or 0 shows an empty form, and
            // any other id loads that article.
            if (!id.HasValue || id.Value == 0)
            {
                // The category dropdown offers only categories the current user holds an authority
                // for, as filtered by GetDropDownList.
                ViewData["CategoryId"] = new SelectList(GetDropDownList(_articlesRepository.Categories, _authoritiesRepository.GetUserAuthorities(this.HttpContext.User.Identity.Name)), "Id", "Name");
                ViewData["tags"] = string.Empty;

                return View();
            }
            else
            {
                Article article = _articlesRepository.Articles.Where(a => a.Id == id).FirstOrDefault();
                if (article == null)
                {
                    return HttpNotFound();
                }
                ViewData["CategoryId"] = new SelectList(GetDropDownList(_articlesRepository.Categories, _authoritiesRepository.GetUserAuthorities(this.HttpContext.User.Identity.Name)), "Id", "Name", article.CategoryId);
                if (article.Tags != null && article.Tags.Count > 0)
                {
                    // Tags are joined with commas, e.g. "news" and "sports" become "news,sports",
                    // the same format the POST action splits.
                    ViewData["tags"] = string.Join(",", article.Tags.Select(t => t.Name).ToArray());
                }
                else
                {
                    ViewData["tags"] = string.Empty;
                }
                return View(article);
            }
        }
        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        [ValidateInput(false)]
        public ActionResult Create([Bind(Exclude = "tags")]Article article, string tags)//精确绑定
        {
            if (ModelState["CategoryId"] != null && ModelState["CategoryId"].Errors.Count > 0)//把articleCategory CategoryId 引发的错误修正，关联 Category 不能为空
            {
                ModelState["CategoryId"].Errors.Clear();
                // Whatever binding errors CategoryId had are replaced by the single value the
                // article's own indexer returns for that column.
                ModelState["CategoryId"].Errors.Add(article["CategoryId"]);
            }
            if (ModelState.IsValid)
            {
                // Poster and post time are overwritten on every save, edits included.
                article.PostUserName = this.User.Identity.Name;
                article.PostTime=DateTime.Now;
                if (article.Id == 0)
                {
                    article.Clicks = 0;
                }
                // Passes true here, while Details passes false. After this call article.Id is used
                // as the saved article's id for the tag steps below.
                _articlesRepository.Save(article, true);

                if (article.Id > 0)
                {
                    // The existing tags are removed first, so an edit replaces the whole tag set
                    // rather than merging with it.
                    _articlesRepository.DeleteTags(article.Id);

                }
                if (!string.IsNullOrEmpty(tags))
                {
                    List<ArticleTag> tagsList = new List<ArticleTag>();
                    // Empty pieces are skipped but nothing is trimmed or de-duplicated: "a,,b,
                    // b,a" yields tags "a", "b", " b" and "a".
                    foreach (var tagString in tags.Split(','))
                    {
                        if (!string.IsNullOrEmpty(tagString))
                        {
                            tagsList.Add(new ArticleTag()
                            {
                                ArticleId = article.Id,
                                Name = tagString
                            });
                        }
                    }
                    _articlesRepository.CreateTag(tagsList);
                }
                return RedirectToAction("List");
            }
            else
            {
                // ViewData does not survive the request, so the dropdown is rebuilt before
                // redisplaying the form with the posted category selected.
                ViewData["CategoryId"] = new SelectList(GetDropDownList(_articlesRepository.Categories, _authoritiesRepository.GetUserAuthorities(this.HttpContext.User.Identity.Name)), "Id", "Name", article.CategoryId);
                return View(article);
            }
        }
        [Authorize(Roles = "Administrators")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Delete(int id)
        {
            // Reachable by POST only, and it redirects back to the admin list.
            _articlesRepository.Delete(id);
            return RedirectToAction("List");
        }
        /// <summary>
        /// Flattens the category tree two levels deep, with roots ordered by Id, each followed by
        /// its children ordered by Id. A root is shown if the user has authority on it or on any of
        /// its children; a child is shown if the user has authority on it or on its parent. For
        /// example, authority only on child 5 of root 1 gives [root 1, " - child 5"].
        /// </summary>
        private IEnumerable<ArticleCategory> GetDropDownList(IEnumerable<ArticleCategory> categories, IEnumerable<Authority> authorities)
        {
            List<ArticleCategory> result = new List<ArticleCategory>();
            foreach (var parent in categories.Where(c => (c.ParentId == 0 || c.ParentId == null)).OrderBy(c => c.Id))
            {
                if (authorities.Any(a => a.ArticleCategoryId == parent.Id) || authorities.Any(a => parent.Children.Any(c => c.Id == a.ArticleCategoryId)))
                {
                    result.Add(parent);
                    foreach (var child in categories.Where(c => c.ParentId == parent.Id).OrderBy(c => c.Id))
                    {
                        if (authorities.Any(a => a.ArticleCategoryId == child.Id) || authorities.Any(a => a.ArticleCategoryId == parent.Id))
                        {
                            // The prefix is written onto the category object's own Name, which is
                            // what the dropdown displays.
                            child.Name = " - " + child.Name;
                            result.Add(child);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A null or 0 category means all articles. The keyword matches, as a substring, any tag
        /// name, the title or the body.
        /// </summary>
        public ActionResult Index(int? category, string keyword, int page, string sortColumn, string sortDirection)
        {
            IQueryable<Article> query = GetArticles(category ?? 0);
            if (!string.IsNullOrEmpty(keyword))
            {
                query = query.Where(a => a.Tags.Any(t => t.Name.Contains(keyword)) || a.Title.Contains(keyword) || a.Body.Contains(keyword));
            }
            // Counted after the keyword filter, so the page total reflects the filtered results.
            int totalCount = query.Count();
            ViewData["TotalPages"] = (int)Math.Ceiling((double)totalCount / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;
            ViewData["CategoryId"] = category;
            ViewData["Keyword"] = keyword;
            // The category object is looked up only for a positive id, for the view to show.
            if (category.HasValue && category > 0)
            {
                ViewData["Category"] = _articlesRepository.Categories.Where(c => c.Id == category).FirstOrDefault();
            }

            List<Article> list = query
                            .OrderBy(sortColumn, sortDirection)
                            .Skip((page - 1) * _pageSize)
                            .Take(_pageSize)
                            .ToList();
            return View(list);
        }
        public ActionResult Details(int id)
        {
            Article article = _articlesRepository.Articles.Where(a => a.Id == id).FirstOrDefault();
            if (article == null)
            {
                return HttpNotFound();
            }
            // Each request to the details page adds one click and saves at once.
            article.Clicks += 1;
            _articlesRepository.Save(article, false);//不能更新修改时间，否则 clicks 排序没有意义
            return View(article);
        }
        public ActionResult SearchView()
        {
            // Builds the search box partial from the article keyword list, with 5 as the count
            // argument.
            return PartialView(_keywordsRepository.List(5, SearchType.Article));
        }
        [AcceptVerbs(HttpVerbs.Post), NotChildAction]
        public ActionResult SearchView(string keyword)
        {
            if (!String.IsNullOrEmpty(keyword))
            {
                // The stored keyword is trimmed, but the redirect passes the keyword as typed.
                _keywordsRepository.Add (keyword.Trim (),SearchType.Article );
            }
            return RedirectToAction("Index", new { category = 0, keyword = keyword });
        }

        public ActionResult PictureNewsView(int categoryId, int count)
        {
            ViewData["category"] = _articlesRepository.Categories.Where(c => c.Id == categoryId).FirstOrDefault();
            // Takes the newest articles in the category or its direct children that have a
            // non-empty subject image, up to count.
            return PartialView(GetArticles(categoryId).Where(a => (a.SubjectImage != null) && (a.SubjectImage != string.Empty)).OrderByDescending(a => a.PostTime).Take(count).ToList());
        }
        /// <summary>
        /// 根据分类id 返回该分类下的 article
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        private IQueryable<Article> GetArticles(int categoryId)
        {
            // Returns an unexecuted query that callers refine further. An id of 0 or less gives
            // every article; otherwise it gives articles in that category or in categories whose
            // parent it is, which is one level down only.
            IQueryable<Article> query = null;
            if (categoryId <= 0)
            {
                query = _articlesRepository.Articles;

            }
            else
            {
                query = _articlesRepository.Articles.Where(a => a.CategoryId == categoryId || a.Category.Parent.Id == categoryId);
            }
            return query;

        }
        public ActionResult HotArticlesView(int count)
        {
            List<KeyValuePair<ArticleCategory, IEnumerable<Article>>> articlesByCategory = new List<KeyValuePair<ArticleCategory, IEnumerable<Article>>>();
            // && binds tighter than ||, so this keeps hot root categories plus hot children whose
            // parent is not hot. A hot child under a hot parent is left out, since GetArticles on
            // the parent already includes its articles.
            var hotCategories = _articlesRepository.Categories.Where(c => c.IsHot == true && c.ParentId.HasValue && c.Parent.IsHot == false || c.IsHot == true && !c.ParentId.HasValue).ToList();
            foreach (var category in hotCategories)
            {
                var articles = GetArticles(category.Id).OrderByDescending(a => a.PostTime);
                // Categories with no articles are left out; the query runs once to count and again
                // for the top count items.
                if (articles.Count() > 0)
                {
                    articlesByCategory.Add(new KeyValuePair<ArticleCategory, IEnumerable<Article>>(category, articles.Take(count).ToList()));
                }
            }
            return PartialView(articlesByCategory);
        }
        
        public ActionResult QAHelpView()
        {
            // Selects articles whose category name equals one fixed name, not an id.
            var query = from a in _articlesRepository.Articles
                        where a.Category.Name =="互动中心"
                        select a;
            return PartialView(query.ToList());
        }
    }
}

namespace WebUI
{
    /// <summary>
    /// Hands requests for the default page over to the MVC handler.
    /// </summary>
    public class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Rewrites the path to the application root so MVC routing treats the request as the
        /// default route, runs the MVC handler on it, then restores the original path.
        /// </summary>
        public void Page_Load(object sender, EventArgs e)
        {
            string path = Request.Path;
            System.Web.HttpContext.Current.RewritePath(Request.ApplicationPath, false);
            System.Web.IHttpHandler httpHandler = new System.Web.Mvc.MvcHttpHandler();
            httpHandler.ProcessRequest(System.Web.HttpContext.Current);
            System.Web.HttpContext.Current.RewritePath(path, false);
        }
    }
}
