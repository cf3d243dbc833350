/*
 * Holds an article category that may sit under a parent. It has a state, an optional hot flag and
 * a validation rule that requires a name.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DomainModel.Entities
{
    public enum ArticleCategoryState
    {
        Normal,
        /// <summary>
        /// Stored as its number, so the tests read Closed back as State = 1.
        /// </summary>
        Closed
    }

    /// <summary>
    /// A node of the two-level category tree; top-level categories have no ParentId.
    /// </summary>
    public class ArticleCategory : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual int? ParentId { get; set; }
        public virtual ArticleCategory Parent { get; set; }
        /// <summary>
        /// Children are the categories whose ParentId is this category's Id.
        /// </summary>
        public virtual IList<ArticleCategory> Children { get; set; }
        public virtual ArticleCategoryState State { get; set; }
        /// <summary>
        /// Nullable: a category may have no hot flag at all. The tests create a hot category and
        /// expect it grouped on the home page.
        /// </summary>
        public virtual bool? IsHot { get; set; }

        public virtual string Error { get { return null; } }

        public virtual string this[string columnName]
        {
            // Only Name is checked; an empty or null name returns a message.
            get { return columnName == "Name" && string.IsNullOrEmpty(Name) ? "请输入栏目名称" : null; }
        }
    }
}
