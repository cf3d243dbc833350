/*
 * Holds a question category whose only rule is a name that is not empty.
 */
using System.ComponentModel;

namespace DomainModel.Entities
{
    public class QuestionCategory : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }

        public virtual string Error { get { return null; } }

        public virtual string this[string columnName]
        {
            get { return columnName == "Name" && string.IsNullOrEmpty(Name) ? "请输入分类名称" : null; }
        }
    }
}
