/*
 * Calls the SQL repositories directly against the test database, bypassing the site, and checks
 * their effects with Site.Sql. The tests cover keyword counting per search type, score
 * accumulation in user profiles, and article saves that fill in the new Id and update ModifyTime
 * only when asked.
 */
using System;
using System.Linq;
using DomainModel;
using DomainModel.Concrete;
using DomainModel.Entities;
using Xunit;

namespace Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void KeywordsAreCountedByTypeAndListedMostSearchedFirst()
        {
            var keywords = new SqlKeywordsRepository(Site.ConnectionString);
            string once = Site.Unique("once"), thrice = Site.Unique("thrice");
            keywords.Add(once, SearchType.Article);
            // Three adds of the same name and type raise one row's Count to 3. This also lets
            // List, which orders most-searched first, place this keyword before the one added
            // once.
            for (int i = 0; i < 3; i++)
                keywords.Add(thrice, SearchType.Article);
            // The same name under the Question type is counted separately, so its row has Count 1
            // despite the Article row.
            keywords.Add(once, SearchType.Question);

            // int.MaxValue as the limit returns every Article keyword, so both fresh names are
            // present wherever they rank.
            var list = keywords.List(int.MaxValue, SearchType.Article).Select(k => k.Name).ToList();
            Assert.True(list.IndexOf(thrice) >= 0 && list.IndexOf(thrice) < list.IndexOf(once));
            Assert.Equal(3, Site.Sql("select Count from Keyword where Name = @p0", thrice));
            Assert.Equal(1, Site.Sql("select Count from Keyword where Name = @p0 and Type = @p1", once, (int)SearchType.Question));
        }

        [Fact]
        public void IncreaseScoreStartsAProfileThenAddsToIt()
        {
            var profiles = new SqlUserProfilesRepository(Site.ConnectionString);
            string user = Site.Unique("user");
            // The first call creates the profile with 2 and the second adds 1, giving 3.
            profiles.IncreaseScore(user, 2);
            profiles.IncreaseScore(user, 1);
            Assert.Equal(3, Site.Sql("select Score from UserProfile where UserName = @p0", user));
        }

        [Fact]
        public void SaveSetsTheNewIdAndChangesTheModifyTimeOnlyWhenAsked()
        {
            var articles = new SqlArticlesRepository(Site.ConnectionString);
            var article = new Article { Title = Site.Unique("article"), CategoryId = 1 };
            articles.Save(article, true);
            Assert.True(article.Id > 0);
            // A fresh repository reads the row back from the database, so the check does not rely
            // on the object that was saved.
            var saved = new SqlArticlesRepository(Site.ConnectionString).Articles.Single(a => a.Id == article.Id);
            DateTime? modified = saved.ModifyTime;
            Assert.NotNull(modified);

            saved.Clicks += 1;
            // Passing false must keep the stored ModifyTime while the Clicks change is still
            // written.
            articles.Save(saved, false);
            Assert.Equal(modified, Site.Sql("select ModifyTime from Article where Id = @p0", article.Id));
            Assert.Equal(1, Site.Sql("select Clicks from Article where Id = @p0", article.Id));
        }
    }
}
