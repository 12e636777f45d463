/*
 * Checks province, city and area management through the admin API, the public cascading select
 * endpoints, and the paging limits of a list. Province, City and Area each add a record with the
 * Run suffix and return the highest matching ID, so a title reused by an earlier run still yields
 * the newest row. Provinces are always added under country 1, which CountryOne creates when it is
 * missing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;
using static Lanravia.Tests.PermissionsTests;
using static Lanravia.Tests.Site;

namespace Lanravia.Tests
{
    public class RegionTests
    {
        /// <summary>新增的省总记在国家 1 下（外键）：种子缺这一行时补上</summary>
        private static void CountryOne()
        {
            // insert ignore leaves an existing country 1 untouched, so this can run before every
            // province add without error.
            Site.Db("insert ignore into country (ID,title,titleEn,PhoneCode,CountryCode,addTime,addIp,lastTime,lastIp) values (1,'中国','China','86','CN',now(),'',now(),'')");
        }

        private static string Province(string title)
        {
            CountryOne();
            Ok(Site.Post("ProvinceAdd", F("title", title + Run)));
            return Site.Db("select max(ID) from province where title=@p0", title + Run);
        }

        private static string City(string provinceId, string title)
        {
            Ok(Site.Post("CityAdd", F("provinceId", provinceId, "title", title + Run)));
            return Site.Db("select max(ID) from city where title=@p0", title + Run);
        }

        private static string Area(string provinceId, string cityId, string title)
        {
            Ok(Site.Post("AreaAdd", F("provinceId", provinceId, "cityId", cityId, "title", title + Run)));
            return Site.Db("select max(ID) from area where title=@p0", title + Run);
        }

        [Fact]
        public void ProvinceAddListEditDelete()
        {
            Site.Login();
            var id = Province("测试省");
            // The edit page for the new ID must render a title input.
            Page("ProvinceEdit?id=" + id, "name=\"title\"");
            Assert.Contains("测试省" + Run, Ok(Site.Post("ProvinceList", F("page", "1", "rp", "10", "title", "测试省" + Run)))["content"].ToString());
            Ok(Site.Post("ProvinceEdit", F("id", id, "title", "测试省2" + Run)));
            Assert.Equal("测试省2" + Run, Site.Db("select title from province where ID=@p0", id));
            Ok(Site.Post("ProvinceDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from province where ID=@p0", id));
        }

        [Fact]
        public void CityAddListEditDelete()
        {
            Site.Login();
            var province = Province("城市省");
            var id = City(province, "测试市");
            Page("CityEdit?id=" + id, "name=\"title\"");
            // The city list is filtered by province rather than by title.
            Assert.Contains("测试市" + Run, Ok(Site.Post("CityList", F("page", "1", "rp", "10", "provinceId", province)))["content"].ToString());
            Ok(Site.Post("CityEdit", F("id", id, "provinceId", province, "title", "测试市2" + Run)));
            Assert.Equal("测试市2" + Run, Site.Db("select title from city where ID=@p0", id));
            Ok(Site.Post("CityDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from city where ID=@p0", id));
        }

        [Fact]
        public void AreaAddListEditDeleteAndTheProvinceFilter()
        {
            Site.Login();
            var province = Province("区县省");
            var city = City(province, "区县市");
            var id = Area(province, city, "测试区");
            Page("AreaEdit?id=" + id, "name=\"title\"");
            // 按省筛选：该省各城市的县/区；未知的省得到空页而非全部
            Assert.Contains("测试区" + Run, Ok(Site.Post("AreaList", F("page", "1", "rp", "10", "provinceId", province)))["content"].ToString());
            Assert.Equal(0, (int)Site.Post("AreaList", F("page", "1", "rp", "10", "provinceId", "99999999"))["content"]["total"]);
            Ok(Site.Post("AreaEdit", F("id", id, "provinceId", province, "cityId", city, "title", "测试区2" + Run)));
            Assert.Equal("测试区2" + Run, Site.Db("select title from area where ID=@p0", id));
            Ok(Site.Post("AreaDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from area where ID=@p0", id));
        }

        [Fact]
        public void PublicSelectsCascadeWithoutLogin()
        {
            Site.Login();
            var province = Province("级联省");
            var city = City(province, "级联市");
            var area = Area(province, city, "级联区");
            // A new client without the login session, so the public endpoints are reached
            // anonymously.
            var anonymous = new HttpClient { BaseAddress = new System.Uri(Site.Url) };
            // Local helper: posts the form pairs anonymously to path and returns the content of
            // the parsed JSON response.
            JToken Select(string path, params string[] form) => Ok(JObject.Parse(anonymous.PostAsync(path, new FormUrlEncodedContent(F(form))).Result.Content.ReadAsStringAsync().Result))["content"];
            // The select for country 1 marks the requested province as selected.
            Assert.Contains(Select("/api/web/GetProvinceSelect", "countryId", "1", "provinceId", province), o => (string)o["value"] == province && (bool)o["selected"]);
            // /api/web/provinces returns Key and Value pairs of ID and title instead of value and
            // text options.
            Assert.Contains(Select("/api/web/provinces", "countryId", "1"), o => (string)o["Key"] == province && (string)o["Value"] == "级联省" + Run);
            var cities = Select("/api/web/GetCitySelect", "provinceId", province, "cityId", city);
            // The province has exactly one city, and it is marked selected.
            Assert.Equal("级联市" + Run, (string)Assert.Single(cities)["text"]);
            Assert.True((bool)cities[0]["selected"]);
            Assert.Equal(area, (string)Assert.Single(Select("/api/web/GetAreaSelect", "cityId", city))["value"]);
            Assert.Empty(Select("/api/web/GetAreaSelect", "cityId", "99999999"));
            // 没有的接口地址：404
            Assert.Equal(404, (int)anonymous.PostAsync("/api/web/GetProvinces", new FormUrlEncodedContent(F("countryId", "1"))).Result.StatusCode);
        }

        [Fact]
        public void ListPagingBounds()
        {
            Site.Login();
            CountryOne();
            // Adds 30 provinces titled 分页省<Run>-<menu ID>, one per permissionsmenu row, so fewer
            // than 30 menu rows would give fewer provinces. The title filter below matches their
            // shared prefix.
            Site.Db("insert into province (countryId,title,addTime,addIp,lastTime,lastIp) select 1,concat(@p0,ID),now(),'',now(),'' from permissionsmenu limit 30", "分页省" + Run + "-");
            JObject List(params string[] form) => Ok(Site.Post("ProvinceList", F(form)));
            // rp 缺省 23，超出 1..2000 取 20；page 小于 1 取 1
            Assert.Equal(23, List("title", "分页省" + Run)["content"]["rows"].Count());
            Assert.Equal(20, List("title", "分页省" + Run, "rp", "0")["content"]["rows"].Count());
            Assert.Equal(20, List("title", "分页省" + Run, "rp", "5000")["content"]["rows"].Count());
            Assert.Equal(30, List("title", "分页省" + Run, "rp", "2000")["content"]["rows"].Count());
            // page -3 is read as page 1, and the total still counts all 30 rows.
            var first = List("title", "分页省" + Run, "page", "-3", "rp", "20");
            Assert.Equal(1, (int)first["content"]["page"]);
            Assert.Equal(30, (int)first["content"]["total"]);
            // Page 2 at 20 per page holds the remaining 30 − 20 = 10 rows.
            Assert.Equal(10, List("title", "分页省" + Run, "page", "2", "rp", "20")["content"]["rows"].Count());
        }
    }
}
