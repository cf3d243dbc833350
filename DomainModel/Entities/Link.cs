/*
 * Holds a named link with its URL. Validation requires both fields.
 */
using System.ComponentModel;

namespace DomainModel.Entities
{
    public class Link : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Url { get; set; }

        public virtual string Error { get { return null; } }

        /// <summary>
        /// Checks Name before Url. Each returns its own message when empty; any other column gives
        /// null.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                if (columnName == "Name" && string.IsNullOrEmpty(Name))
                    return "请输入名称";
                if (columnName == "Url" && string.IsNullOrEmpty(Url))
                    return "请输入网址";
                return null;
            }
        }
    }
}
