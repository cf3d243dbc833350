/*
 * Serves the administrator pages for authority records: a paged, sorted list, a shared add/edit
 * form and deletion, all through the authorities repository. The add/edit form also needs article
 * categories, which come from the articles repository. GetDropDownList flattens them into a
 * two-level list, with children indented, for the ArticleCategoryId drop-down. The GET of Create
 * and a failed POST of Create both rebuild that drop-down, because ViewData is set anew for each
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using DomainModel.Abstract;
using DomainModel.Entities;

namespace WebUI.Controllers
{
    public class AuthoritiesController : Controller
    {
        private IAuthoritiesRepository _authoritiesRepository;
        private IArticlesRepository _articlesRepository;
        private int _pageSize = 20;

        public AuthoritiesController(IAuthoritiesRepository authoritiesRepository, IArticlesRepository articlesRepository)
        {
            _authoritiesRepository = authoritiesRepository;
            _articlesRepository = articlesRepository;
        }

        //
        // 后台列表

        [Authorize(Roles = "Administrators")]
        public ViewResult List(int page, string sortColumn, string sortDirection)
        {
            // Counts every record, not just the current page, so TotalPages covers the whole set;
            // for example, 45 records give Ceiling(45 / 20.0) = 3 pages.
            int totalRecord = _authoritiesRepository.Authorities.Count();
            ViewData["TotalPages"] = (int)Math.Ceiling((double)totalRecord / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;

            // Page is 1-based: page 3 skips (3 - 1) * 20 = 40 rows and takes the remaining 5 of
            // 45. Ordering comes before Skip so that pages follow the requested sort.
            var datas = _authoritiesRepository.Authorities
                    .OrderBy(sortColumn, sortDirection)
                    .Skip((page - 1) * _pageSize)
                    .Take(_pageSize)
                    .ToList();

            return View(datas);
        }

        //
        // 后台添加/修改

        [Authorize(Roles = "Administrators")]
        public ActionResult Create(int? id)
        {
            // A missing id or an id of 0 both mean a new record; any other id loads an existing
            // one.
            if (!id.HasValue || id.Value == 0)
            {
                // 添加新记录
                ViewData["ArticleCategoryId"] = new SelectList(GetDropDownList(_articlesRepository.Categories), "Id", "Name");
                return View();
            }
            else
            {
                // 修改记录
                var authority = _authoritiesRepository.Authorities
                            .Where(a => a.Id == id)
                            .FirstOrDefault();
                // An id with no matching record answers 404 instead of showing an empty form.
                if (authority == null)
                    return HttpNotFound();

                //read category tree
                ViewData["ArticleCategoryId"] = new SelectList(GetDropDownList(_articlesRepository.Categories), "Id", "Name", authority.ArticleCategoryId);
                return View(authority);
            }
        }

        /// <summary>
        /// ValidateInput(false) turns off request validation for this action, so posted fields may
        /// contain markup.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        [ValidateInput(false)]
        public ActionResult Create(Authority authority)
        {
            if (ModelState.IsValid)
            {
                _authoritiesRepository.Save(authority);
                return RedirectToAction("List");
            }
            else
            {
                // The drop-down is rebuilt with the posted category selected, so the redisplayed
                // form keeps the user's choice.
                ViewData["ArticleCategoryId"] = new SelectList(GetDropDownList(_articlesRepository.Categories), "Id", "Name", authority.ArticleCategoryId);
                return View(authority);
            }
        }

        //
        // 删除记录

        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        public ActionResult Delete(int id)
        {
            _authoritiesRepository.DeleteAuthority(id);
            return RedirectToAction("List");
        }

        /// <summary>
        /// 获取二级结构的下拉框内容
        /// </summary>
        /// <param name="categories">类别</param>
        private IEnumerable<ArticleCategory> GetDropDownList(IEnumerable<ArticleCategory> categories)
        {
            var result = new List<ArticleCategory>();

            // Top-level categories have ParentId 0 or null, and each is followed by its direct
            // children, both in Id order. Categories below the second level, or whose parent is
            // not top-level, are left out.
            var parents = categories
                .Where(c => c.ParentId == 0 || c.ParentId == null)
                .OrderBy(c => c.Id);

            foreach (var parent in parents)
            {
                result.Add(parent);

                var children = categories
                    .Where(c => c.ParentId == parent.Id)
                    .OrderBy(c => c.Id);

                foreach (var child in children)
                {
                    // The prefix marks a child as indented in the drop-down; it is written onto
                    // the category object itself.
                    child.Name = " - " + child.Name;
                    result.Add(child);
                }
            }

            return result;
        }
    }
}
