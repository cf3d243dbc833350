/*
 * End-to-end tests of the home page routes, admin sign-in and sign-out, and the response to a
 * wrong password.
 */
using System.Net;
using Xunit;

namespace Tests
{
    public class HomeAndAccountTests
    {
        [Fact]
        public void HomePageShowsTheMenuAtRootAndDefaultAspx()
        {
            string category = Site.Unique("menu");
            Site.Category(category);
            Assert.Contains(category, new Site().Get("/"));
            Assert.Contains(category, new Site().Get("/Default.aspx"));
            // A controller that does not exist gives a 404 rather than an error page.
            Assert.Equal(HttpStatusCode.NotFound, new Site().Status("/NoSuchController/Index"));
        }

        [Fact]
        public void AdministratorSignsInReachesAnAdminPageAndSignsOut()
        {
            var site = Site.Admin();
            Assert.Contains("链接管理", site.Get("/Links/List"));
            site.Get("/Account/LogOff");
            // After LogOff, the admin page shows the sign-in form instead.
            Assert.Contains("name=\"password\"", site.Get("/Links/List"));
        }

        [Fact]
        public void WrongPasswordShowsTheFormAgain()
        {
            string page = new Site().Post("/Account/LogOn", "userName", "admin", "password", "wrong");
            Assert.Contains("用户名或密码不正确", page);
            // A failed sign-in returns the error message and the password field again.
            Assert.Contains("name=\"password\"", page);
        }
    }
}
