/*
 * Stores questions, answers and question categories. Queries come from the shared Session. Each
 * write commits in its own stateless-session transaction. State changes run as HQL updates by Id,
 * without loading the entity. Deleting a question removes its answers first, in a separate commit.
 */
using System.Linq;
using DomainModel.Abstract;
using DomainModel.Entities;
using NHibernate.Linq;

namespace DomainModel.Concrete
{
    public class SqlQARepository : Repository, IQARepository
    {
        public SqlQARepository(string connectionString) : base(connectionString) { }

        public IQueryable<Question> Questions { get { return Session.Query<Question>(); } }
        public IQueryable<Answer> Answers { get { return Session.Query<Answer>(); } }
        public IQueryable<QuestionCategory> QuestionCategories { get { return Session.Query<QuestionCategory>(); } }

        public void PostQuestion(Question question)
        {
            // Inserts a question with Id 0 and updates any other, so the same call also edits a
            // question.
            Save(question, question.Id);
        }

        public void DeleteQuestion(int id)
        {
            // Answers go first so none remain with the QuestionId of the deleted question. These
            // are two commits, so a failure in the second leaves the answers already gone.
            Execute("delete Answer where QuestionId = :id", "id", id);
            Execute("delete Question where Id = :id", "id", id);
        }

        public void ChangeQuestionState(int id, QuestionState state)
        {
            // Changes only the State column. An Id that matches no question updates no row and
            // raises nothing here.
            Write(s => s.CreateQuery("update Question set State = :state where Id = :id").SetParameter("state", state).SetParameter("id", id).ExecuteUpdate());
        }

        public void PostAnswer(Answer answer)
        {
            Save(answer, answer.Id);
        }

        public void ChangeAnswerState(int id, AnswerState state)
        {
            // Works like ChangeQuestionState, but on the Answer table.
            Write(s => s.CreateQuery("update Answer set State = :state where Id = :id").SetParameter("state", state).SetParameter("id", id).ExecuteUpdate());
        }

        public void SaveQuestionCategory(QuestionCategory category, bool submitChanges)
        {
            // A category is only written when submitChanges is true. A false flag makes this call
            // do nothing.
            if (submitChanges)
                Save(category, category.Id);
        }
    }
}
