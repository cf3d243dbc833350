/*
 * Wraps the static FormsAuthentication calls behind IFormsAuthenticationService so
 * AccountController receives them through its constructor.
 */
using System.Web.Security;

namespace WebUI.Services
{
    public class FormsAuthenticationService : IFormsAuthenticationService
    {
        public void SignIn(string username, bool createPersistentCookie)
        {
            FormsAuthentication.SetAuthCookie(username, createPersistentCookie);
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
        }
    }
}
