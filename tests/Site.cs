/*
 * This file holds the shared helpers used by every test class. A single HttpClient and
 * CookieContainer talk to the started site. Login runs once in the site's domain and puts its
 * cookie into that container, so every later Post or Get is made as the admin. Db reads a single
 * value straight from MySQL, while F and Ok build forms and check answers. RestartsLast orders the
 * test collections that the assembly attributes register.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;

// 测试共用一个站点与一个登录，依次运行；会让站点重启的测试类最后运行
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Xunit.TestCollectionOrderer("Lanravia.Tests.RestartsLast", "Lanravia.Tests")]

namespace Lanravia.Tests
{
    /// <summary>
    /// The started site (scripts/start.sh, SITE_URL) and an in-process request context for the project's own login code.
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// Falls back to a local port when SITE_URL is not set.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8081";
        public static readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// Redirects are not followed, so a test sees the redirect response itself rather than the
        /// page it points to.
        /// </summary>
        public static readonly HttpClient Client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
        /// <summary>
        /// Only records whether this process has already added the cookie. It is not reset when the
        /// site ends the login, which is why Relogin exists.
        /// </summary>
        private static bool loggedIn;

        /// <summary>登录：验证码与登录接口在站点的应用程序域里运行，登录 Cookie 交给站点客户端</summary>
        public static void Login()
        {
            if (loggedIn) return;
            // The returned array holds success, errorNum, location and cookie value, in the order
            // SiteDomain.Login builds it. The failure message therefore shows the errorNum.
            var answer = SiteDomain.Instance.Login("admin", "Admin@123", true);
            if (answer[0] != "True") throw new Exception("login failed: " + answer[1]);
            // The cookie name must match the one the site reads. The cookie is scoped to "/" so
            // every path sends it.
            Cookies.Add(new Uri(Url), new Cookie("T_AdminLogin_Cookies", answer[3], "/"));
            loggedIn = true;
        }

        /// <summary>退出后重新登录</summary>
        public static void Relogin()
        {
            loggedIn = false;
            Login();
        }

        /// <summary>以另一个管理员登录：带其登录 Cookie 的新客户端</summary>
        public static HttpClient ClientOf(string userName, string userPass)
        {
            var answer = SiteDomain.Instance.Login(userName, userPass, true);
            if (answer[0] != "True") throw new Exception("login failed: " + answer[1]);
            var cookies = new CookieContainer();
            cookies.Add(new Uri(Url), new Cookie("T_AdminLogin_Cookies", answer[3], "/"));
            // Uses its own container so this admin's cookie does not replace the shared login.
            return new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
        }

        /// <summary>读数据库的一个值：values 依次作参数 @p0、@p1…</summary>
        public static string Db(string sql, params object[] values)
        {
            // A new connection is opened for each call, using DefaultConnection from the test's
            // configuration file.
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString))
            {
                connection.Open();
                var command = new MySql.Data.MySqlClient.MySqlCommand(sql, connection);
                // Parameters are numbered in order. For example, Db("...where ID=@p0", id) binds
                // id to @p0.
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                // ExecuteScalar reads the first column of the first row. Convert.ToString turns
                // both no row and DBNull into "", and booleans come back as "True" or "False".
                return System.Convert.ToString(command.ExecuteScalar());
            }
        }

        /// <summary>表单：键值交替</summary>
        public static Dictionary<string, string> F(params string[] kv)
        {
            var form = new Dictionary<string, string>();
            // Reads the strings in pairs: F("a", "1", "b", "2") gives a=1 and b=2. A repeated key
            // keeps its last value, and an odd count throws on the last key.
            for (int i = 0; i < kv.Length; i += 2) form[kv[i]] = kv[i + 1];
            return form;
        }

        /// <summary>接口须答成功</summary>
        public static JObject Ok(JObject answer)
        {
            // On failure the whole answer JSON becomes the assertion message.
            Xunit.Assert.True((bool)answer["success"], answer.ToString());
            return answer;
        }

        public static JObject Post(string action, IDictionary<string, string> form = null)
        {
            // A null form is sent as an empty form body. The call blocks on Result, and a body
            // that is not JSON makes Parse throw.
            var answer = Client.PostAsync("/api/admin/ApiManager/" + action, new FormUrlEncodedContent(form ?? new Dictionary<string, string>())).Result;
            return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
        }

        public static HttpResponseMessage Get(string path)
        {
            return Client.GetAsync(path).Result;
        }
    }

    /// <summary>改写 Web.config（站点增删、数据库还原）的测试类排在最后</summary>
    public class RestartsLast : Xunit.ITestCollectionOrderer
    {
        public IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(IEnumerable<Xunit.Abstractions.ITestCollection> testCollections)
        {
            // OrderBy on a bool puts false first, so collections whose names contain ShellTests or
            // SiteRestart run after all others. OrderBy is stable, so the rest keep their order.
            return testCollections.OrderBy(c => c.DisplayName.Contains("ShellTests") || c.DisplayName.Contains("SiteRestart"));
        }
    }
}
