/*
 * End-to-end tests of category and authority administration: listing, validation, creating,
 * deleting and the category partial views. Each test seeds its own uniquely named rows.
 */
using Xunit;

namespace Tests
{
    public class CategoriesAndAuthoritiesTests
    {
        [Fact]
        public void CategoryListShowsTheUsersAuthorityBesideItsCategory()
        {
            string name = Site.Unique("listed"), authority = Site.Unique("auth");
            int category = Site.Category(name);
            int id = (int)Site.Sql("insert into Authority (Name, ArticleCategoryId) values (@p0, @p1) returning Id", authority, category);
            Site.Sql("insert into UserAuthority (UserName, AuthorityId) values ('admin', @p0)", id);
            string page = Site.Admin().Get("/ArticleCategories/List");
            // The regex ties the row together: the category name cell, then its state cell, then
            // the authority name that the admin holds.
            Assert.Matches(name + "</a></td>\\s*<td>正常</td>\\s*<td>" + authority, page);
        }

        [Fact]
        public void CategoryCreateNeedsANameAndCanCreateAnAuthority()
        {
            var site = Site.Admin();
            Assert.Contains("请输入栏目名称", site.Post("/ArticleCategories/Create", "Name", "", "State", "Normal"));
            string name = Site.Unique("made");
            site.Post("/ArticleCategories/Create", "Name", name, "State", "Closed", "IsHot", "true", "createAuthority", "true");
            // Closed is stored as 1. IsHot must be true, and createAuthority must have added an
            // Authority row for the new category.
            Assert.Equal(1L, Site.Sql("select count(*) from ArticleCategory c join Authority a on a.ArticleCategoryId = c.Id where c.Name = @p0 and c.State = 1 and c.IsHot", name));
        }

        [Fact]
        public void CategoryDeleteRemovesItsAuthoritiesAndTheirUserLinks()
        {
            int category = Site.Category(Site.Unique("doomed"));
            int authority = (int)Site.Sql("insert into Authority (Name, ArticleCategoryId) values ('a', @p0) returning Id", category);
            Site.Sql("insert into UserAuthority (UserName, AuthorityId) values ('admin', @p0)", authority);
            Site.Admin().Post("/ArticleCategories/Delete/" + category);
            // Summing three counts checks in one query that the category, its authority and the
            // admin's link to it are all gone.
            Assert.Equal(0L, Site.Sql("select (select count(*) from ArticleCategory where Id = @p0) + (select count(*) from Authority where Id = @p1) + (select count(*) from UserAuthority where AuthorityId = @p1)", category, authority));
        }

        [Fact]
        public void CategoryPartialsListChildrenAndTheNamedCategories()
        {
            string parent = Site.Unique("parent"), child = Site.Unique("child");
            int parentId = Site.Category(parent);
            Site.Category(child, parentId);
            string children = new Site().Get("/ArticleCategories/CategoriesView");
            Assert.Contains(child, children);
            // CategoriesView lists child categories; the top-level parent must not appear.
            Assert.DoesNotContain(parent, children);
            // Id 0 matches no category, so only the parent named by parentId should show.
            Assert.Contains(parent, new Site().Get("/ArticleCategories/ShortcutsView?ids=0," + parentId));
        }

        [Fact]
        public void AuthorityCreateNeedsANameThenListsAndDeletes()
        {
            var site = Site.Admin();
            int category = Site.Category(Site.Unique("c"));
            Assert.Contains("请输入权限名称", site.Post("/Authorities/Create", "Name", "", "ArticleCategoryId", category.ToString()));
            // Builds a unique name for the new authority from "000".
            string name = Site.Unique("000");
            // A valid create returns a page that lists the new authority.
            Assert.Contains(name, site.Post("/Authorities/Create", "Name", name, "ArticleCategoryId", category.ToString()));
            int id = (int)Site.Sql("select Id from Authority where Name = @p0 and ArticleCategoryId = @p1", name, category);
            site.Post("/Authorities/Delete/" + id);
            Assert.Null(Site.Sql("select Id from Authority where Id = @p0", id));
        }
    }
}
