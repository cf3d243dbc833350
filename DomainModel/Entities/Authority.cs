using System.ComponentModel;

namespace DomainModel.Entities
{
    /// <summary>
    /// The right to write in one article category; users hold it through UserAuthority rows.
    /// </summary>
    public class Authority : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual int ArticleCategoryId { get; set; }

        public virtual string Error { get { return null; } }

        public virtual string this[string columnName]
        {
            get { return columnName == "Name" && string.IsNullOrEmpty(Name) ? "请输入权限名称" : null; }
        }
    }
}
