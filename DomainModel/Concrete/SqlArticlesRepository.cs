/*
 * Stores articles, their tags and their categories through the base Repository. Reads come from
 * the shared Session. Every write opens its own stateless session and transaction. Deleting an
 * article therefore runs two separate commits, tags first and then the article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DomainModel.Abstract;
using DomainModel.Entities;
using NHibernate.Linq;

namespace DomainModel.Concrete
{
    public class SqlArticlesRepository : Repository, IArticlesRepository
    {
        public SqlArticlesRepository(string connectionString) : base(connectionString) { }

        public IQueryable<Article> Articles { get { return Session.Query<Article>(); } }
        public IQueryable<ArticleCategory> Categories { get { return Session.Query<ArticleCategory>(); } }

        /// <summary>
        /// Setting ModifyTime before the write happens only when updateModifyTime is true. A
        /// click-count save passes false, so ModifyTime keeps its stored value.
        /// </summary>
        public void Save(Article article, bool updateModifyTime)
        {
            if (updateModifyTime)
                article.ModifyTime = DateTime.Now;
            // An article with Id 0 is inserted and gets its new Id. Any other article is updated
            // in full.
            Save(article, article.Id);
        }

        public void Delete(int id)
        {
            // Tags are removed first, in their own transaction, so no ArticleTag rows are left
            // holding the deleted article's Id.
            DeleteTags(id);
            Execute("delete Article where Id = :id", "id", id);
        }

        public void CreateTag(List<ArticleTag> tags)
        {
            // All tags are inserted in one transaction. Each tag needs its ArticleId set by the
            // caller.
            Write(s => tags.ForEach(t => s.Insert(t)));
        }

        public void DeleteTags(int articleId)
        {
            Execute("delete ArticleTag where ArticleId = :id", "id", articleId);
        }

        public void SaveCategory(ArticleCategory category)
        {
            Save(category, category.Id);
        }

        public void DeleteCategory(int id)
        {
            Execute("delete ArticleCategory where Id = :id", "id", id);
        }
    }
}
