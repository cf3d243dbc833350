/*
 * Answers IRoleService role checks by passing them straight to the ASP.NET Roles provider.
 */
using System.Web.Security;
using DomainModel.Abstract;

namespace WebUI.Services
{
    public class RoleService : IRoleService
    {
        public bool IsUserInRole(string username, string roleName)
        {
            return Roles.IsUserInRole(username, roleName);
        }
    }
}
