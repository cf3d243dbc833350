/*
 * Keeps a count of how often each keyword was searched in each search type. It lists the most
 * frequent ones for a type.
 */
using System.Collections.Generic;
using System.Linq;
using DomainModel.Abstract;
using DomainModel.Entities;
using NHibernate.Linq;

namespace DomainModel.Concrete
{
    public class SqlKeywordsRepository : Repository, IKeywordsRepository
    {
        public SqlKeywordsRepository(string connectionString) : base(connectionString) { }

        public void Add(string keyword, SearchType type)
        {
            // Reading and writing happen in the same stateless session and transaction. The row is
            // matched on both Name and Type, so one word gets a separate count for articles and
            // for questions.
            Write(s =>
            {
                Keyword record = s.Query<Keyword>().Where(k => k.Name == keyword && k.Type == type).FirstOrDefault();
                if (record == null)
                {
                    // The first search of a word creates its row with Count 1. A second search
                    // finds that row and raises it to 2.
                    s.Insert(new Keyword { Name = keyword, Type = type, Count = 1 });
                }
                else
                {
                    record.Count += 1;
                    s.Update(record);
                }
            });
        }

        public IList<Keyword> List(int count, SearchType type)
        {
            // Returns at most count keywords of the type, the most searched first. A count of 0
            // gives an empty list.
            return Session.Query<Keyword>().Where(k => k.Type == type).OrderByDescending(k => k.Count).Take(count).ToList();
        }
    }
}
