/*
 * Serves the administrator list, add/edit form and delete action for links through the links
 * repository. It also has two actions without the Administrators role check: an Index view and a
 * ListView partial that renders every link. Create handles both adding and editing and picks the
 * case from the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;

using DomainModel.Abstract;
using DomainModel.Entities;

namespace WebUI.Controllers
{
    public class LinksController : Controller
    {
        private ILinksRepository _linksRepository;

        public LinksController(ILinksRepository linksRepository)
        {
            _linksRepository = linksRepository;
        }

        public ActionResult Index()
        {
            return View();
        }

        //
        // 后台列表

        [Authorize(Roles = "Administrators")]
        public ViewResult List()
        {
            return View(_linksRepository.Links);
        }

        //
        // 后台添加/修改

        [Authorize(Roles = "Administrators")]
        public ViewResult Create(int? id)
        {
            // No id or an id of 0 opens an empty form. Otherwise the matching link is loaded, and
            // an unknown id passes a null model to the view.
            if (!id.HasValue || id.Value == 0)
            {
                // 添加新记录
                return View();
            }
            else
            {
                // 修改记录
                var link = _linksRepository.Links
                            .Where(a => a.Id == id)
                            .FirstOrDefault();
                return View(link);
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        public ActionResult Create(Link link)
        {
            if (ModelState.IsValid)
            {
                _linksRepository.Save(link);
                return RedirectToAction("List");
            }
            else
            {
                return View();
            }
        }

        //
        // 删除记录

        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        public ActionResult Delete(int id)
        {
            _linksRepository.Delete(id);
            return RedirectToAction("List");
        }

        /// <summary>
        /// Has no Authorize attribute, so any visitor can reach it. It turns the links into a list
        /// with ToList before rendering them as a partial.
        /// </summary>
        public ActionResult ListView()
        {
            return PartialView(_linksRepository.Links.ToList());
        }
    }
}
