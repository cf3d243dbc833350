/*
 * Holds one tag name linked to an article by ArticleId.
 */
namespace DomainModel.Entities
{
    public class ArticleTag
    {
        public virtual int Id { get; set; }
        public virtual int ArticleId { get; set; }
        public virtual string Name { get; set; }
    }
}
