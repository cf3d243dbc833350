/*
 * Holds a user's score keyed by user name.
 */
namespace DomainModel.Entities
{
    public class UserProfile
    {
        public virtual string UserName { get; set; }
        public virtual int Score { get; set; }
    }
}
