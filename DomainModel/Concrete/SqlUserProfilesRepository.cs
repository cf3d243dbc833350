/*
 * Adds points to a user's score. It creates the profile, keyed by user name, the first time.
 */
using DomainModel.Abstract;
using DomainModel.Entities;

namespace DomainModel.Concrete
{
    public class SqlUserProfilesRepository : Repository, IUserProfilesRepository
    {
        public SqlUserProfilesRepository(string connectionString) : base(connectionString) { }

        public void IncreaseScore(string userName, int points)
        {
            Write(s =>
            {
                // The read and the write share one transaction. UserName is the key, so Get finds
                // at most one profile.
                var profile = s.Get<UserProfile>(userName);
                if (profile == null)
                {
                    // With no profile, points becomes the starting score. A first call with 5
                    // gives 5, and a later call with 3 gives 8. Negative points lower the score.
                    s.Insert(new UserProfile { UserName = userName, Score = points });
                }
                else
                {
                    profile.Score += points;
                    s.Update(profile);
                }
            });
        }
    }
}
