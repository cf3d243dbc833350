/*
 * Declares the article store: queryable articles and categories for reading, plus writes for
 * articles, their tags and categories. Tags are created and deleted apart from the article they
 * name by ArticleId.
 */
using System.Collections.Generic;
using System.Linq;
using DomainModel.Entities;

namespace DomainModel.Abstract
{
    public interface IArticlesRepository
    {
        IQueryable<Article> Articles { get; }
        IQueryable<ArticleCategory> Categories { get; }
        // updateModifyTime is false when only the click count changes.
        void Save(Article article, bool updateModifyTime);
        void Delete(int id);
        void CreateTag(List<ArticleTag> tags);
        void DeleteTags(int articleId);
        void SaveCategory(ArticleCategory category);
        void DeleteCategory(int id);
    }
}
