namespace DomainModel.Abstract
{
    public interface IUserProfilesRepository
    {
        // Creates the user's profile when there is none.
        void IncreaseScore(string userName, int points);
    }
}
