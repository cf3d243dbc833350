/*
 * Holds an uploaded file's name, content type and bytes.
 */
namespace DomainModel.Entities
{
    public class Resource
    {
        public virtual int Id { get; set; }
        public virtual string FileName { get; set; }
        public virtual string ContentType { get; set; }
        /// <summary>
        /// Holds the whole file in memory once loaded.
        /// </summary>
        public virtual byte[] FileContents { get; set; }
    }
}
