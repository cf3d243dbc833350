/*
 * Stores uploaded files as Resource rows. Each file is read back whole by Id and deleted by Id.
 */
using System.Linq;
using DomainModel.Abstract;
using DomainModel.Entities;
using NHibernate.Linq;

namespace DomainModel.Concrete
{
    public class SqlResourcesRepository : Repository, IResourcesRepository
    {
        public SqlResourcesRepository(string connectionString) : base(connectionString) { }

        public IQueryable<Resource> Resources { get { return Session.Query<Resource>(); } }

        public void Upload(Resource resource)
        {
            // Upload inserts when Id is 0 and updates otherwise, with the file contents included.
            Save(resource, resource.Id);
        }

        public Resource Download(int id)
        {
            // Loads through the shared Session. Get returns null when no resource has this Id.
            return Session.Get<Resource>(id);
        }

        public void Delete(int id)
        {
            Execute("delete Resource where Id = :id", "id", id);
        }
    }
}
