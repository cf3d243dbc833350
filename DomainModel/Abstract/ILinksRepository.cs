/*
 * Declares reading, saving and deleting of links.
 */
using System.Linq;
using DomainModel.Entities;

namespace DomainModel.Abstract
{
    public interface ILinksRepository
    {
        IQueryable<Link> Links { get; }
        void Save(Link link);
        void Delete(int id);
    }
}
