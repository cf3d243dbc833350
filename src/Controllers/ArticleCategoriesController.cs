/*
 * Serves the administrator pages that list, create, edit and delete article categories, plus three
 * partial views that render category menus and shortcut lists. Every action reads categories from
 * the articles repository. Creating or deleting a category also touches the authority records tied
 * to it through the authorities repository. One POST action handles both new and edited
 * categories. The GET form builder and the POST failure path rebuild the same two drop-down lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DomainModel.Abstract;
using DomainModel.Entities;

namespace WebUI.Controllers
{
    public class ArticleCategoriesController : Controller
    {
        private IArticlesRepository _articlesRepository;
        private IAuthoritiesRepository _authoritiesRepository;

        public ArticleCategoriesController(IArticlesRepository articlesRepository, IAuthoritiesRepository authoritiesRepository)
        {
            _articlesRepository = articlesRepository;
            _authoritiesRepository = authoritiesRepository;
        }

        [Authorize(Roles = "Administrators")]
        public ActionResult List(int? parentId)
        {
            // ParentId goes into ViewData only when a value was supplied, while the model is
            // always the full category list.
            if (parentId.HasValue)
                ViewData["ParentId"] = parentId;
            ViewData["Authorities"] = _authoritiesRepository.GetUserAuthorities(HttpContext.User.Identity.Name);
            return View(_articlesRepository.Categories.ToList());
        }

        [Authorize(Roles = "Administrators")]
        public ActionResult Create(int? id)
        {
            // An id that is missing or 0 means a new category. The form then gets no model, and
            // its parent choices are only top-level categories (ParentId null or 0), so a nested
            // category is never offered as a parent.
            if (!id.HasValue || id.Value == 0)
            {
                ViewData["ParentId"] = new SelectList(_articlesRepository.Categories.Where(c => !c.ParentId.HasValue || c.ParentId == 0).ToList(), "Id", "Name");
                ViewData["State"] = new SelectList(new List<KeyValuePair<string, ArticleCategoryState>>
                {
                    new KeyValuePair<string, ArticleCategoryState>("正常", ArticleCategoryState.Normal),
                    new KeyValuePair<string, ArticleCategoryState>("关闭", ArticleCategoryState.Closed)
                }, "Value", "Key");
                return View();
            }

            // On the editing path, an unknown id yields a 404 rather than an empty form.
            ArticleCategory category = _articlesRepository.Categories.Where(c => c.Id == id).FirstOrDefault();
            if (category == null)
                return HttpNotFound();

            // Leaves the category out of its own parent list.
            ViewData["ParentId"] = new SelectList(_articlesRepository.Categories.Where(c => c.Id != id && (!c.ParentId.HasValue || c.ParentId == 0)).ToList(), "Id", "Name", category.ParentId);
            ViewData["State"] = new SelectList(new List<KeyValuePair<string, ArticleCategoryState>>
            {
                new KeyValuePair<string, ArticleCategoryState>("正常", ArticleCategoryState.Normal),
                new KeyValuePair<string, ArticleCategoryState>("关闭", ArticleCategoryState.Closed)
            }, "Value", "Key", category.State);
            return View(category);
        }

        [Authorize(Roles = "Administrators"), AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Create(ArticleCategory category, bool? createAuthority)
        {
            if (ModelState.IsValid)
            {
                // The category is saved before the authority is built, because the authority takes
                // category.Id as it stands after the save.
                _articlesRepository.SaveCategory(category);
                if (createAuthority.HasValue && createAuthority.Value)
                    _authoritiesRepository.Save(new Authority { Name = "栏目管理", ArticleCategoryId = category.Id });
                return RedirectToAction("List");
            }

            // When validation fails, the drop-downs are rebuilt with the posted ParentId and State
            // preselected, and the category is again left out of its own parent choices.
            ViewData["ParentId"] = new SelectList(_articlesRepository.Categories.Where(c => c.Id != category.Id && (!c.ParentId.HasValue || c.ParentId == 0)).ToList(), "Id", "Name", category.ParentId);
            ViewData["State"] = new SelectList(new List<KeyValuePair<string, ArticleCategoryState>>
            {
                new KeyValuePair<string, ArticleCategoryState>("正常", ArticleCategoryState.Normal),
                new KeyValuePair<string, ArticleCategoryState>("关闭", ArticleCategoryState.Closed)
            }, "Value", "Key", category.State);
            return View(category);
        }

        [Authorize(Roles = "Administrators"), AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Delete(int id)
        {
            // The authority ids for this category are collected first, because DeleteAuthorities
            // removes those authorities and the query would then find nothing. The user-authority
            // links go first, then the authorities, then the category.
            int[] authorityIds = _authoritiesRepository.Authorities.Where(a => a.ArticleCategoryId == id).Select(a => a.Id).ToArray();
            _authoritiesRepository.DeleteUserAuthorities(authorityIds);
            _authoritiesRepository.DeleteAuthorities(id);
            _articlesRepository.DeleteCategory(id);
            return RedirectToAction("List");
        }

        public ActionResult MenuView()
        {
            // Lists top-level categories for the menu, leaving out the category with that fixed
            // name.
            return PartialView(_articlesRepository.Categories.Where(c => c.Parent == null && c.Name != "互动中心").ToList());
        }

        public ActionResult CategoriesView()
        {
            return PartialView(_articlesRepository.Categories.Where(c => c.ParentId.HasValue && c.Name != "互动中心").ToList());
        }

        public ActionResult ShortcutsView(string ids)
        {
            // ids is a comma-separated list compared as text against each Id. For example, "3,7"
            // selects categories 3 and 7 in repository order. Unmatched or space-padded entries
            // drop out, and a repeated id repeats its category. All categories are loaded first,
            // so the join runs in memory.
            var shortcuts = from c in _articlesRepository.Categories.ToList()
                            join id in ids.Split(',') on c.Id.ToString() equals id
                            select c;
            return PartialView(shortcuts.ToList());
        }
    }
}
