/*
 * Holds a question with its category, state and answers. Validation requires a title and a chosen
 * category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DomainModel.Entities
{
    public enum QuestionState
    {
        opened,
        /// <summary>
        /// State of a question, changed by id through IQARepository.ChangeQuestionState.
        /// </summary>
        closed
    }

    public class Question : IDataErrorInfo
    {
        public virtual int Id { get; set; }
        public virtual string Title { get; set; }
        public virtual string Body { get; set; }
        public virtual int CategoryId { get; set; }
        public virtual string PostUserName { get; set; }
        public virtual DateTime? PostTime { get; set; }
        /// <summary>
        /// Unlike Answer.State, this is not nullable, so a new question starts as the first member,
        /// opened.
        /// </summary>
        public virtual QuestionState State { get; set; }
        /// <summary>
        /// The answers whose QuestionId is this question's Id.
        /// </summary>
        public virtual IList<Answer> Answers { get; set; }

        public virtual string Error { get { return null; } }

        /// <summary>
        /// CategoryId 0 counts as no category chosen. An empty Title returns its own message, and
        /// other columns return null.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                if (columnName == "Title" && string.IsNullOrEmpty(Title))
                    return "请输入标题";
                if (columnName == "CategoryId" && CategoryId == 0)
                    return "请选择分类";
                return null;
            }
        }
    }
}
