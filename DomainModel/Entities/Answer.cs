/*
 * Holds an answer to a question with its state. It reports an error message only for an empty
 * Body.
 */
using System;
using System.ComponentModel;

namespace DomainModel.Entities
{
    public enum AnswerState
    {
        opened,
        Accepted
    }

    public class Answer : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual int QuestionId { get; set; }
        public virtual string Body { get; set; }
        public virtual string PostUserName { get; set; }
        public virtual DateTime? PostTime { get; set; }
        /// <summary>
        /// Nullable, so an answer can exist with no state set.
        /// </summary>
        public virtual AnswerState? State { get; set; }

        public virtual string Error { get { return null; } }

        /// <summary>
        /// IDataErrorInfo indexer: returns a message for an empty or null Body. Any other column,
        /// or a filled Body, gives null.
        /// </summary>
        public virtual string this[string columnName]
        {
            get { return columnName == "Body" && string.IsNullOrEmpty(Body) ? "请输入回答" : null; }
        }
    }
}
