/*
 * Declares the question-and-answer store: queryable questions, answers and categories, posting,
 * deleting and changing the state of each.
 */
using System.Linq;
using DomainModel.Entities;

namespace DomainModel.Abstract
{
    public interface IQARepository
    {
        IQueryable<Question> Questions { get; }
        IQueryable<Answer> Answers { get; }
        IQueryable<QuestionCategory> QuestionCategories { get; }
        void PostQuestion(Question question);
        void DeleteQuestion(int id);
        void ChangeQuestionState(int id, QuestionState state);
        void PostAnswer(Answer answer);
        void ChangeAnswerState(int id, AnswerState state);
        /// <summary>
        /// When submitChanges is false, nothing is written.
        /// </summary>
        void SaveQuestionCategory(QuestionCategory category, bool submitChanges);
    }
}
