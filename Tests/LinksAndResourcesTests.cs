/*
 * Drives the link and resource pages of a running site over HTTP as an administrator, then checks
 * the effects in the database through Site.Sql. Upload posts a multipart form with the file under
 * the field name "filedata" and returns the page text, so a non-2xx answer fails the test through
 * Site.Read. Each test removes the row it created, either through the site's delete action or by
 * SQL.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xunit;

namespace Tests
{
    public class LinksAndResourcesTests
    {
        /// <summary>
        /// The content type is fixed to text/plain whatever the bytes are, and the file name
        /// travels in the multipart part's Content-Disposition.
        /// </summary>
        private static string Upload(Site site, string path, byte[] contents, string fileName)
        {
            var file = new ByteArrayContent(contents);
            file.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
            var form = new MultipartFormDataContent { { file, "filedata", fileName } };
            return Site.Read(site.Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = form }));
        }

        [Fact]
        public void LinkCreateNeedsItsFieldsThenShowsOnBothListsAndDeletes()
        {
            var site = Site.Admin();
            // A name with an empty Url must come back as the form with its validation message
            // instead of creating a link.
            Assert.Contains("请输入网址", site.Post("/Links/Create", "Name", "n", "Url", ""));
            string name = Site.Unique("link");
            Assert.Contains(name, site.Post("/Links/Create", "Name", name, "Url", "http://127.0.0.1/"));
            // A new Site with no account is an anonymous visitor, so this shows that the public
            // index lists the link without signing in.
            Assert.Contains(name, new Site().Get("/Links/Index"));
            // Site.Sql returns the Id as an object, and string concatenation turns it into the
            // path segment of the delete URL.
            site.Post("/Links/Delete/" + Site.Sql("select Id from Link where Name = @p0", name));
            Assert.DoesNotContain(name, site.Get("/Links/List"));
        }

        [Fact]
        public void ResourceCreateRefusesNoFileAndOver4MBAndListsAGoodFile()
        {
            var site = Site.Admin();
            Assert.Contains("请指定要上传的文件", site.Post("/Resources/Create", "x", "1"));
            // 4 * 1024 * 1024 is 4,194,304 bytes. The file is one byte over that limit, 4,194,305
            // bytes, and must be refused.
            Assert.Contains("上传的文件大小不能超过4MB", Upload(site, "/Resources/Create", new byte[4 * 1024 * 1024 + 1], "big.txt"));
            string name = Site.Unique("000") + ".txt";
            Assert.Contains(name, Upload(site, "/Resources/Create", new byte[] { 1, 2 }, name));
            // This cleanup goes straight to the table because the test never passes through the
            // resource delete page.
            Site.Sql("delete from Resource where FileName = @p0", name);
        }

        [Fact]
        public void UploadAnswersTheDownloadUrlThatServesTheSameBytesUntilDeleted()
        {
            var site = Site.Admin();
            byte[] contents = Encoding.UTF8.GetBytes(Site.Unique("contents"));
            string answer = Upload(site, "/Resources/Upload", contents, "up.txt");
            // The answer is a script-style object such as {err:'',msg:'/Resources/12'}, with an
            // empty err when the upload succeeds.
            Assert.StartsWith("{err:'',msg:'/Resources/", answer);
            // Splitting {err:'',msg:'/Resources/12'} on single quotes gives "{err:", "", ",msg:",
            // "/Resources/12", "}". Index 3 is the download URL.
            string url = answer.Split('\'')[3];
            var response = site.Send(new HttpRequestMessage(HttpMethod.Get, url));
            Assert.Equal(contents, response.Content.ReadAsByteArrayAsync().Result);
            Assert.Equal("up.txt", response.Content.Headers.ContentDisposition.FileName);
            site.Post("/Resources/Delete/" + url.Substring("/Resources/".Length));
            // The Id is whatever follows "/Resources/". Once the row is deleted, the query finds
            // no row, so Sql returns null.
            Assert.Null(Site.Sql("select Id from Resource where Id = @p0", int.Parse(url.Substring("/Resources/".Length))));
        }
    }
}
