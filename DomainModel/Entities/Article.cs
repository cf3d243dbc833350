/*
 * Holds an article with its category, tags, times and click count. IDataErrorInfo validation
 * requires a title and a chosen category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DomainModel.Entities
{
    public class Article : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual string Title { get; set; }
        public virtual string Body { get; set; }
        public virtual string SubjectImage { get; set; }
        public virtual int CategoryId { get; set; }
        /// <summary>
        /// Category is the navigation to the same category that CategoryId holds by number.
        /// </summary>
        public virtual ArticleCategory Category { get; set; }
        public virtual IList<ArticleTag> Tags { get; set; }
        public virtual string PostUserName { get; set; }
        public virtual DateTime? PostTime { get; set; }
        // Set by Save(article, true) only, so counting a click leaves it alone.
        public virtual DateTime? ModifyTime { get; set; }
        /// <summary>
        /// Raised when an article is read. The Details test shows the new count saved while
        /// ModifyTime stays null.
        /// </summary>
        public virtual int Clicks { get; set; }

        public virtual string Error { get { return null; } }

        /// <summary>
        /// Returns a message for an empty Title, or for CategoryId 0, which means no category was
        /// picked. It returns null for every other column.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                if (columnName == "Title" && string.IsNullOrEmpty(Title))
                    return "请输入标题";
                if (columnName == "CategoryId" && CategoryId == 0)
                    return "请选择栏目";
                return null;
            }
        }
    }
}
