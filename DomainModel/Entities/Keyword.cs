namespace DomainModel.Entities
{
    /// <summary>
    /// A searched keyword and how many times it was searched.
    /// </summary>
    public class Keyword
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual SearchType Type { get; set; }
        public virtual int Count { get; set; }
    }
}
