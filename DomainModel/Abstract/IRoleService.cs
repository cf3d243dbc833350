/*
 * Answers whether a user belongs to a named role.
 */
namespace DomainModel.Abstract
{
    public interface IRoleService
    {
        bool IsUserInRole(string username, string roleName);
    }
}
