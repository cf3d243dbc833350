/*
 * Declares storage of uploaded files: upload, download by Id, delete and query.
 */
using System.Linq;
using DomainModel.Entities;

namespace DomainModel.Abstract
{
    public interface IResourcesRepository
    {
        IQueryable<Resource> Resources { get; }
        void Upload(Resource resource);
        /// <summary>
        /// Returns one resource with its file contents.
        /// </summary>
        Resource Download(int id);
        void Delete(int id);
    }
}
