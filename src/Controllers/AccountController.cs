/*
 * Signs users in and out with forms authentication. The POST LogOn checks credentials with
 * FormsAuthentication.Authenticate and passes a successful sign-in to the injected service, which
 * sets the cookie. LogOff clears the cookie through the same service.
 */
using System.Web.Mvc;
using System.Web.Security;
using WebUI.Services;

namespace WebUI.Controllers
{
    [HandleError]
    public class AccountController : Controller
    {
        private IFormsAuthenticationService _formsAuth;

        public AccountController(IFormsAuthenticationService formsAuth)
        {
            _formsAuth = formsAuth;
        }

        public ActionResult LogOn()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LogOn(string userName, string password, bool? rememberMe, string returnUrl)
        {
            // An empty name or password fails before Authenticate is called. Every failure shows
            // the same form-level error.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password) || !FormsAuthentication.Authenticate(userName, password))
            {
                ModelState.AddModelError("_FORM", "用户名或密码不正确");
                return View();
            }
            // A missing rememberMe means a session cookie rather than a persistent one.
            _formsAuth.SignIn(userName, rememberMe ?? false);
            // Only local return URLs are followed. Any other value, including none, goes to the
            // home page.
            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Home");
        }

        public ActionResult LogOff()
        {
            _formsAuth.SignOut();
            return RedirectToAction("Index", "Home");
        }
    }
}
