/*
 * Keeps authorities and the UserAuthority rows that grant them to users. A user's authorities are
 * read with a native SQL join. Single rows are saved and deleted through the base helpers. User
 * links are removed in one batch for a list of authority Ids.
 */
using System.Collections.Generic;
using System.Linq;
using DomainModel.Abstract;
using DomainModel.Entities;
using NHibernate.Linq;

namespace DomainModel.Concrete
{
    public class SqlAuthoritiesRepository : Repository, IAuthoritiesRepository
    {
        public SqlAuthoritiesRepository(string connectionString) : base(connectionString) { }

        public IQueryable<Authority> Authorities { get { return Session.Query<Authority>(); } }

        public IList<Authority> GetUserAuthorities(string userName)
        {
            // Native SQL is used because UserAuthority has no entity here. AddEntity maps each
            // selected Authority row back to an Authority object. A user with no links gets an
            // empty list.
            return Session.CreateSQLQuery("select a.* from Authority a join UserAuthority u on u.AuthorityId = a.Id where u.UserName = :userName")
                .AddEntity(typeof(Authority))
                .SetParameter("userName", userName)
                .List<Authority>();
        }

        public void Save(Authority authority)
        {
            Save(authority, authority.Id);
        }

        public void DeleteAuthority(int id)
        {
            Execute("delete Authority where Id = :id", "id", id);
        }

        public void DeleteAuthorities(int articleCategoryId)
        {
            // Deletes by ArticleCategoryId, so one call can remove several authorities. Their
            // UserAuthority rows are left to DeleteUserAuthorities.
            Execute("delete Authority where ArticleCategoryId = :id", "id", articleCategoryId);
        }

        public void DeleteUserAuthorities(int[] authorityIds)
        {
            // Every delete runs inside one transaction, so the batch is committed once. An empty
            // array commits without deleting anything.
            Write(s =>
            {
                foreach (int id in authorityIds)
                    s.CreateSQLQuery("delete from UserAuthority where AuthorityId = :id").SetParameter("id", id).ExecuteUpdate();
            });
        }
    }
}
