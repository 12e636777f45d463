/*
 * Exercises the admin country endpoints through the shared Site helper. A logged-in session adds,
 * lists, edits and deletes a country, checking the database and the permission log after each
 * step. Countries with empty codes are added and edited. An anonymous client is sent to the login
 * page.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Lanravia.Tests
{
    public class CountryTests
    {
        [Fact]
        public void AddListEditDelete()
        {
            Site.Login();
            // Baseline count of log rows whose description starts with 成功 and mentions 国家/地区; the
            // last assert expects exactly three more than this, so other rows of that kind written
            // meanwhile would change the result.
            var logged = Site.Db("select count(*) from permissionslog where Description like '成功%国家/地区%'");
            var add = Site.Post("CountryAdd", new Dictionary<string, string> { { "title", "测试国" }, { "titleEn", "Testland" }, { "CountryCode", "TL" }, { "PhoneCode", "999" } });
            Assert.True((bool)add["success"], (string)add["showMessage"]);
            var list = Site.Post("CountryList", new Dictionary<string, string> { { "page", "1" }, { "rp", "10" }, { "title", "Testland" } });
            Assert.True((bool)list["success"], (string)list["showMessage"]);
            var text = list["content"].ToString();
            Assert.Contains("测试国", text);
            // 搜索词里的 _ 与 % 按字面匹配
            foreach (var wild in new[] { "est_and", "Test%" })
                Assert.DoesNotContain("测试国", Site.Post("CountryList", new Dictionary<string, string> { { "page", "1" }, { "rp", "10" }, { "title", wild } })["content"].ToString());
            // The add response is only checked for success, so the new ID is read back from the
            // table by its English title.
            var id = Site.Db("select ID from country where titleEn='Testland'");
            var edit = Site.Post("CountryEdit", new Dictionary<string, string> { { "id", id }, { "title", "测试国2" }, { "titleEn", "Testland" }, { "CountryCode", "TL" }, { "PhoneCode", "998" } });
            Assert.True((bool)edit["success"], (string)edit["showMessage"]);
            // The edit changed only the title and the phone code, so reading PhoneCode back shows
            // the edit was stored; id fills the @p0 placeholder.
            Assert.Equal("998", Site.Db("select PhoneCode from country where ID=@p0", id));
            var delete = Site.Post("CountryDelete", new Dictionary<string, string> { { "id", id } });
            Assert.True((bool)delete["success"], (string)delete["showMessage"]);
            Assert.Equal("0", Site.Db("select count(*) from country where ID=@p0", id));
            // 添加、修改、删除各写一行操作日志
            Assert.Equal(int.Parse(logged) + 3, int.Parse(Site.Db("select count(*) from permissionslog where Description like '成功%国家/地区%'")));
        }

        [Fact]
        public void CountriesWithoutCodeCanBeAddedAndEdited()
        {
            Site.Login();
            // Rows of earlier runs are removed first. Both adds then share an empty CountryCode
            // and PhoneCode, and Site.Ok must accept each of them and the edit.
            Site.Db("delete from country where titleEn like 'Nocodeland%'");
            foreach (var n in new[] { "1", "2" })
                Site.Ok(Site.Post("CountryAdd", Site.F("title", "无代码国" + n, "titleEn", "Nocodeland" + n, "CountryCode", "", "PhoneCode", "")));
            var id = Site.Db("select ID from country where titleEn='Nocodeland2'");
            Site.Ok(Site.Post("CountryEdit", Site.F("id", id, "title", "无代码国3", "titleEn", "Nocodeland2", "CountryCode", "", "PhoneCode", "")));
            // group_concat joins both IDs with commas, e.g. "41,42", so one delete call removes
            // the two countries.
            Site.Ok(Site.Post("CountryDelete", Site.F("id", Site.Db("select group_concat(ID) from country where titleEn like 'Nocodeland%'"))));
        }

        [Fact]
        public void NoLoginPageRedirectsToLogin()
        {
            // A new HttpClient that does not carry the logged-in session of Site.
            var anonymous = new System.Net.Http.HttpClient { BaseAddress = new System.Uri(Site.Url) };
            var page = anonymous.GetAsync("/admin/Manager/CountryList").Result;
            // The final request URI covers a followed redirect and the Location header covers one
            // that was not followed; joining the two strings lets the check pass either way.
            Assert.Contains("login?backUrl=", page.RequestMessage.RequestUri.ToString() + page.Headers.Location);
        }
    }
}
