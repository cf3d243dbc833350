using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using DomainModel.Abstract;
using DomainModel.Entities;

namespace WebUI.Controllers
{
    /// <summary>
    /// Stores uploaded files and serves them back for download by id.
    /// </summary>
    public class ResourcesController : Controller
    {
        private IResourcesRepository _resourcesRepository;
        private int _pageSize = 20;

        public ResourcesController(IResourcesRepository resourcesRepository)
        {
            _resourcesRepository = resourcesRepository;
        }

        //
        // 资源下载

        public ActionResult Index(int id, string fileName)
        {
            // The fileName parameter is not used; the stored name, type and bytes are all taken
            // from the record.
            var resource = _resourcesRepository.Download(id);
            return File(resource.FileContents, resource.ContentType, resource.FileName);
        }
   
        //
        // 添加资源

        [Authorize(Roles = "Administrators")]
        public ActionResult Create()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        public ActionResult Create(HttpPostedFileBase filedata)
        {
            if (filedata == null)
            {
                ModelState.AddModelError("filedata", "请指定要上传的文件");
            }
            else
            {
                // Files over 4 MB (4,194,304 bytes) are rejected before any bytes are read.
                if (filedata.ContentLength > 4 * 1024 * 1024)
                {
                    ModelState.AddModelError("filedata", "上传的文件大小不能超过4MB");
                }
            }
            
            // Returning here guarantees filedata is not null and is within the size limit for the
            // rest of the method.
            if (!ModelState.IsValid)
            {
                return View();
            }

            Resource resource = new Resource();
            try
            {
                // ReadBytes reads until it has ContentLength bytes or the stream ends.
                resource.FileContents = new BinaryReader(filedata.InputStream).ReadBytes(filedata.ContentLength);
                resource.ContentType = filedata.ContentType; //已经包含了扩展名，例如：image/png
                resource.FileName = filedata.FileName;

                _resourcesRepository.Upload(resource);
            }
            catch (Exception ex)
            {
                // Any read or save failure is shown on the form instead of redirecting.
                ModelState.AddModelError("filedata", ex);
                return View();
            }
        
            return RedirectToAction("List");
        }

        /// <summary>
        /// Returns a small JSON-like text object instead of a view: err holds the exception text or
        /// is empty, and msg holds the download URL when err is empty.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        public ActionResult Upload(HttpPostedFileBase filedata)
        {
            string err = string.Empty;
            // Unlike Create, there is no null or size check here; a missing file fails inside the
            // try block and is answered in err.
            Resource resource = new Resource();
            
            try
            {
                resource.FileContents = new BinaryReader(filedata.InputStream).ReadBytes(filedata.ContentLength);
                resource.ContentType = filedata.ContentType; //已经包含了扩展名，例如：image/png
                resource.FileName = filedata.FileName;

                _resourcesRepository.Upload(resource);
            }
            catch (Exception ex)
            {
                err = ex.ToString();
            }
            // The URL uses resource.Id, so this relies on Upload setting the Id; a failed upload has no URL.
            return Content("{err:'" + HttpUtility.JavaScriptStringEncode(err) +"',msg:'" + (err.Length == 0 ? Url.Action("Index", new {resource.Id}) : "") + "'}");          
        }

        //
        // 后台列表

        [Authorize(Roles = "Administrators")]
        public ViewResult List(int page, string sortColumn, string sortDirection)
        {
            int totalRecord = _resourcesRepository.Resources.Count();
            // Rounds up, e.g. 41 resources at 20 per page gives 3 pages.
            ViewData["TotalPages"] = (int)Math.Ceiling((double)totalRecord / _pageSize);
            ViewData["CurrentPage"] = page;
            ViewData["SortColumn"] = sortColumn;
            ViewData["SortDirection"] = sortDirection;

            var datas = _resourcesRepository.Resources
                    .OrderBy(sortColumn, sortDirection)
                    .Skip((page - 1) * _pageSize)
                    .Take(_pageSize)
                    .ToList();

            return View(datas);
        }
      
        //
        // 删除记录

        [AcceptVerbs(HttpVerbs.Post)]
        [Authorize(Roles = "Administrators")]
        public ActionResult Delete(int id)
        {
            _resourcesRepository.Delete(id);
            return RedirectToAction("List");
        }
    }
}
