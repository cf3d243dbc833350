/*
 * End-to-end tests of the article pages. They seed rows with direct SQL through Site and request
 * pages as a visitor or as the admin. They then assert on the HTML and on database rows. Unique
 * names keep each test's data apart from rows left by other runs.
 */
using System;
using Xunit;

namespace Tests
{
    public class ArticlesTests
    {
        /// <summary>
        /// Inserts an article straight into the table and returns its new Id from the RETURNING
        /// clause.
        /// </summary>
        private static int Article(string title, int categoryId, string subjectImage = null, int clicks = 0)
        {
            // A null subjectImage is passed as DBNull.Value, so the column gets a database NULL
            // rather than an empty string.
            return (int)Site.Sql("insert into Article (Title, Body, CategoryId, SubjectImage, PostTime, Clicks) values (@p0, 'body', @p1, @p2, now(), @p3) returning Id",
                title, categoryId, (object)subjectImage ?? DBNull.Value, clicks);
        }

        [Fact]
        public void ListSortsByClicksAndLinksTheNextPage()
        {
            int category = Site.Category(Site.Unique("c"));
            for (int i = 0; i < 21; i++)
                Article(Site.Unique("a"), category);
            string top = Site.Unique("top");
            // Resets any earlier article that holds int.MaxValue clicks. The new top article is
            // then the only one with that count, so it is the first row of a descending clicks
            // sort.
            Site.Sql("update Article set Clicks = 0 where Clicks = @p0", int.MaxValue);
            Article(top, category, null, int.MaxValue);
            string page = Site.Admin().Get("/Articles/List/Page1/Clicks-Descending");
            Assert.Contains(top, page);
            // A second-page link means the 22 seeded articles did not fit on page 1.
            Assert.Contains("/Articles/List/Page2/Clicks-Descending", page);
            // The active column's header links to the opposite direction and shows the down marker
            // for the current descending order.
            Assert.Contains("/Articles/List/Page1/Clicks-Ascending\">点击 ▼", page);
        }

        [Fact]
        public void CreateOffersGrantedCategoriesRejectsAMissingTitleAndSavesTags()
        {
            string name = Site.Unique("granted");
            int category = Site.Category(name);
            // Grants the admin a right on this category through an Authority plus a UserAuthority
            // row. The create form should then offer the category.
            int authority = (int)Site.Sql("insert into Authority (Name, ArticleCategoryId) values ('a', @p0) returning Id", category);
            Site.Sql("insert into UserAuthority (UserName, AuthorityId) values ('admin', @p0)", authority);
            var site = Site.Admin();
            Assert.Contains(name, site.Get("/Articles/Create"));

            // An empty Title makes the form return with the title validation message instead of
            // saving.
            Assert.Contains("请输入标题", site.Post("/Articles/Create", "Title", "", "CategoryId", category.ToString(), "tags", "", "Clicks", "0"));
            string title = Site.Unique("created");
            site.Post("/Articles/Create", "Title", title, "CategoryId", category.ToString(), "Body", "b", "tags", "t1,t2", "Clicks", "0");
            // The comma-separated tags "t1,t2" should become two ArticleTag rows. count(*) comes
            // back as a long, hence 2L.
            Assert.Equal(2L, Site.Sql("select count(*) from ArticleTag t join Article a on a.Id = t.ArticleId where a.Title = @p0 and t.Name in ('t1', 't2')", title));
        }

        [Fact]
        public void DeleteRemovesTheArticle()
        {
            int id = Article(Site.Unique("gone"), Site.Category(Site.Unique("c")));
            Site.Admin().Post("/Articles/Delete/" + id);
            // The select returns null once no row has this Id.
            Assert.Null(Site.Sql("select Id from Article where Id = @p0", id));
        }

        [Fact]
        public void IndexListsAParentsChildArticlesAndSearchesTitles()
        {
            int parent = Site.Category(Site.Unique("p"));
            string title = Site.Unique("child");
            // The article sits in a child category, yet it must show on its parent's listing.
            Article(title, Site.Category(Site.Unique("c"), parent));
            Assert.Contains(title, new Site().Get("/Articles/Category" + parent + "/Page1-PostTime-Descending"));
            // Category0 with a keyword searches titles across all categories.
            Assert.Contains(title, new Site().Get("/Articles/Category0/Page1-PostTime-Descending?keyword=" + title));
        }

        [Fact]
        public void SearchCountsTheKeywordAndShowsItsArticles()
        {
            string title = Site.Unique("searched");
            Article(title, Site.Category(Site.Unique("c")));
            Assert.Contains("/Articles/Details/", new Site().Post("/Articles/SearchView", "keyword", title));
            // Type 0 is SearchType.Article, its first member. The unique title was searched once,
            // so Count is 1.
            Assert.Equal(1, Site.Sql("select Count from Keyword where Name = @p0 and Type = 0", title));
            // A post with no keyword still shows article detail links.
            Assert.Contains("/Articles/Details/", new Site().Post("/Articles/SearchView"));
        }

        [Fact]
        public void DetailsShowsTagsAndCountsAClickWithoutTouchingTheModifyTime()
        {
            int id = Article(Site.Unique("read"), Site.Category(Site.Unique("c")));
            Site.Sql("insert into ArticleTag (ArticleId, Name) values (@p0, 'tagged')", id);
            Assert.Contains("tagged", new Site().Get("/Articles/Details/" + id));
            // The click raised Clicks from 0 to 1, and ModifyTime stayed null.
            Assert.Equal(1, Site.Sql("select Clicks from Article where Id = @p0 and ModifyTime is null", id));
        }

        [Fact]
        public void PartialsShowPicturesAndHotCategories()
        {
            string hot = Site.Unique("hot"), pictured = Site.Unique("pic"), plain = Site.Unique("plain");
            // The third argument marks the category as hot.
            int category = Site.Category(hot, null, true);
            Article(pictured, category, "/p.png");
            Article(plain, category);
            string pictures = new Site().Get("/Articles/PictureNewsView?categoryId=" + category + "&count=5");
            Assert.Contains(pictured, pictures);
            // Only the article with a SubjectImage belongs in the picture list.
            Assert.DoesNotContain(plain, pictures);
            string home = new Site().Get("/");
            int group = home.IndexOf(hot + "</a></h3>");
            // The hot category's heading must appear before its articles on the home page.
            Assert.True(group >= 0 && group < home.IndexOf(plain));
        }
    }
}
