/*
 * Serves the home page view without a model.
 */
using System.Web.Mvc;

namespace WebUI.Controllers
{
    [HandleError]
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
