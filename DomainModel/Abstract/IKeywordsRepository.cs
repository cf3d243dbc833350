/*
 * Counts searched keywords for each search type and lists the most searched ones.
 */
using System.Collections.Generic;
using DomainModel.Entities;

namespace DomainModel.Abstract
{
    public interface IKeywordsRepository
    {
        void Add(string keyword, SearchType type);
        IList<Keyword> List(int count, SearchType type);
    }
}
