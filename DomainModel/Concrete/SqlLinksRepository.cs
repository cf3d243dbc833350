/*
 * Saves, deletes and queries links through the base Repository helpers.
 */
using System.Linq;
using DomainModel.Abstract;
using DomainModel.Entities;
using NHibernate.Linq;

namespace DomainModel.Concrete
{
    public class SqlLinksRepository : Repository, ILinksRepository
    {
        public SqlLinksRepository(string connectionString) : base(connectionString) { }

        public IQueryable<Link> Links { get { return Session.Query<Link>(); } }

        public void Save(Link link)
        {
            // An Id of 0 means a new link to insert. Otherwise the stored link is updated.
            Save(link, link.Id);
        }

        public void Delete(int id)
        {
            // Deletes by Id with one HQL statement, without loading the link first.
            Execute("delete Link where Id = :id", "id", id);
        }
    }
}
