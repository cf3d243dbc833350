// STAND-IN: the site was built for ASP.NET's SQL Server role provider, which cannot be had here.
// This provider reads each role's users from the attributes of its own entry under
// <roleManager><providers> in Web.config, e.g. Users="alice,bob". It only answers; every
// member that would change roles throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Security;

namespace Stubs
{
    public class ConfigRoleProvider : RoleProvider
    {
        private readonly Dictionary<string, string[]> _roles = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection config)
        {
            foreach (string role in config.AllKeys.Where(k => k != "description" && k != "applicationName"))
                _roles[role] = config[role].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(u => u.Trim()).ToArray();
            config.Clear();
            base.Initialize(name, config);
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            string[] users;
            return _roles.TryGetValue(roleName, out users) && users.Contains(username, StringComparer.OrdinalIgnoreCase);
        }

        public override string[] GetRolesForUser(string username)
        {
            return _roles.Keys.Where(r => IsUserInRole(username, r)).ToArray();
        }

        public override bool RoleExists(string roleName)
        {
            return _roles.ContainsKey(roleName);
        }

        public override string[] GetAllRoles()
        {
            return _roles.Keys.ToArray();
        }

        public override string[] GetUsersInRole(string roleName)
        {
            return RoleExists(roleName) ? _roles[roleName] : new string[0];
        }

        /// <summary>
        /// Creating or deleting roles, adding or removing users and finding users in a role all
        /// throw NotSupportedException in this provider, whereas ASP.NET's SqlRoleProvider carries
        /// each of them out against its database.
        /// </summary>
        public override void CreateRole(string roleName) { throw new NotSupportedException(); }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
    }
}
