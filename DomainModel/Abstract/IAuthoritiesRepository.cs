using System.Collections.Generic;
using System.Linq;
using DomainModel.Entities;

namespace DomainModel.Abstract
{
    public interface IAuthoritiesRepository
    {
        IQueryable<Authority> Authorities { get; }
        IList<Authority> GetUserAuthorities(string userName);
        void Save(Authority authority);
        void DeleteAuthority(int id);
        /// <summary>
        /// Takes an article category Id, not an authority Id, and removes every authority of that
        /// category.
        /// </summary>
        void DeleteAuthorities(int articleCategoryId);
        void DeleteUserAuthorities(int[] authorityIds);
    }
}
