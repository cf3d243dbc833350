/*
 * Declares a sign-in taking a username and persistence flag, and a sign-out.
 */
namespace WebUI.Services
{
    public interface IFormsAuthenticationService
    {
        void SignIn(string username, bool createPersistentCookie);
        void SignOut();
    }
}
