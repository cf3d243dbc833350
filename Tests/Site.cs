using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Npgsql;

namespace Tests
{
    /// <summary>
    /// A visitor of the started site (SITE_URL), signed in when given an account, and the database
    /// behind it.
    /// </summary>
    public class Site
    {
        public const string ConnectionString = "Server=127.0.0.1;Port=5432;Database=portal;User Id=portal;Password=portal";
        private static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        private readonly HttpClient _client;

        public Site(string userName = null, string password = null)
        {
            _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
            if (userName != null)
                Post("/Account/LogOn", "userName", userName, "password", password);
        }

        public static Site Admin() { return new Site("admin", "admin123"); }

        public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        public HttpResponseMessage Send(HttpRequestMessage request)
        {
            return _client.SendAsync(request).Result;
        }

        /// <summary>The page's text; a status other than 2xx fails the test.</summary>
        public string Get(string path)
        {
            return Read(Send(new HttpRequestMessage(HttpMethod.Get, path)));
        }

        /// <summary>The status a GET of the path ends on; unlike Get, any status is returned.</summary>
        public HttpStatusCode Status(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path)).StatusCode;
        }

        /// <summary>Posts name, value pairs as a form and returns the page it ends on.</summary>
        public string Post(string path, params string[] fields)
        {
            var values = Enumerable.Range(0, fields.Length / 2).Select(i => new KeyValuePair<string, string>(fields[2 * i], fields[2 * i + 1]));
            return Read(Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(values) }));
        }

        public static string Read(HttpResponseMessage response)
        {
            string text = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
                throw new Exception(response.RequestMessage.RequestUri + ": " + (int)response.StatusCode + "\n" + text);
            return text;
        }

        /// <summary>Adds an article category, at the top level unless a parent is given, and returns its Id.</summary>
        public static int Category(string name, int? parentId = null, bool isHot = false)
        {
            return (int)Sql("insert into ArticleCategory (Name, ParentId, State, IsHot) values (@p0, @p1, 0, @p2) returning Id", name, (object)parentId ?? DBNull.Value, isHot);
        }

        /// <summary>Runs SQL with @p0, @p1... as parameters and returns the first column of the first row.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
