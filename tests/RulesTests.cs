/*
 * These tests check three things: the markup the country manager builds, the validators behind the
 * admin API, and how a site's menu text is converted into Traditional Chinese. The grid and form
 * markup is built inside the site's application domain through SiteDomain.Instance.Run, after
 * AdminRequest has set up the request context. The other checks post forms to the started site
 * with Site.Post and read the result back with Site.Db. The conversion test adds a supplement row
 * and deletes it again in a finally block, so later runs start without it.
 */
using System;
using System.Security.Principal;
using System.Web;
using Xunit;
using static Lanravia.Tests.Site;

namespace Lanravia.Tests
{
    /// <summary>
    /// Rules the jobs rest on: a manager's grid and form, the validators, and the Simplified/Traditional conversion
    /// of a site's texts with its supplement rows.
    /// </summary>
    public class RulesTests
    {
        /// <summary>按站点后台请求的样子设好请求上下文：匿名用户、后台路径 admin/</summary>
        private static void AdminRequest()
        {
            // A GenericIdentity with an empty name and null roles gives an unauthenticated user.
            // The assertions below expect admin/ in the rendered markup, which comes from the
            // WebInfoSysPath item set next.
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(""), null);
            HttpContext.Current.Items["WebInfoSysPath"] = "admin/";
        }

        [Fact]
        public void CountryGridAndFormRenderTheirIdsApiAndFields()
        {
            // Run hands back a single object across the domain boundary, so both HTML strings are
            // joined with a separator and split again here. The separator must not occur in either
            // piece of markup, or html[1] would be the wrong part.
            var html = ((string)SiteDomain.Instance.Run(a => { AdminRequest(); return BLL.CountryManager.GetGrid().ToHtml().Value + "\n-----\n" + BLL.CountryManager.GetFormValidator("1").ToHtml().Value; })).Split(new[] { "\n-----\n" }, StringSplitOptions.None);
            Assert.Contains("elem: '#curtomerGrid'", html[0]);
            Assert.Contains("url: '/api/admin/ApiManager/CountryList'", html[0]);
            Assert.Contains("{field: 'titleEn', title: '英文名称'", html[0]);
            Assert.Contains("name=\"curtomerGrid_title\"", html[0]);
            // The form built for id "1" must have an input named after each of these four fields.
            foreach (var field in new[] { "CountryCode", "PhoneCode", "title", "titleEn" }) Assert.Contains("name=\"" + field + "\"", html[1]);
        }

        [Fact]
        public void CountryGridExportPostsTheShownPageAndItsSize()
        {
            var html = (string)SiteDomain.Instance.Run(a => { AdminRequest(); return BLL.CountryManager.GetGrid().ToHtml().Value; });
            // 导出 Excel 按列表接口的 page（页码）与 rp（每页行数）取当前这一页
            Assert.Contains("'page':obj.config.page.curr,'rp':obj.config.page.limit", html);
        }

        [Fact]
        public void ValidatorsRefuseOutOfBoundsPatternAndCompareFailures()
        {
            Site.Login();
            // Code posts one action with a form built from alternating key/value strings and
            // returns only the errorCode the validator reports.
            string Code(string action, params string[] form) => (string)Site.Post(action, F(form))["errorCode"];
            // 必填名称留空先报 onempty；InputValidator Size：名称 1-50 字，代码 0-10 字
            Assert.Equal("title_onempty", Code("CountryAdd", "title", "", "titleEn", "Rules", "CountryCode", "", "PhoneCode", ""));
            // 51 characters is one more than the 50 allowed for the name, so the size check fails
            // after the empty check has passed.
            Assert.Equal("title_input_onerror", Code("CountryAdd", "title", new string('规', 51), "titleEn", "Rules", "CountryCode", "", "PhoneCode", ""));
            // "ABCDEFGHIJK" is 11 characters, one more than the 10 allowed for CountryCode.
            Assert.Equal("CountryCode_input_onerror", Code("CountryAdd", "title", "规则国", "titleEn", "Rules", "CountryCode", "ABCDEFGHIJK", "PhoneCode", ""));
            // None of the three refused posts may have inserted a row.
            Assert.Equal("0", Site.Db("select count(*) from country where titleEn='Rules'"));
            // RegexValidator adminuserpass 与 CompareValidator（原密码错，即使规则失效也不会改密）
            Assert.Equal("UserPass_regex_onerror", Code("EditPass", "YuserPass", "wrong", "UserPass", "abc", "EqPass", "abc"));
            // Admin@12345 differs from Admin@1234 by one character, so the new password matches
            // the pattern but the compare check against EqPass fails.
            Assert.Equal("EqPass_compare_onerror", Code("EditPass", "YuserPass", "wrong", "UserPass", "Admin@1234", "EqPass", "Admin@12345"));
        }

        [Fact]
        public void LanguageConversionAppliesTheSupplementRow()
        {
            Site.Login();
            var word = "网络" + PermissionsTests.Run;
            // The supplement row maps 網絡 to 網路 for Zh_Tw, with the same suffix on both words so
            // that the row only matches this test's word.
            Ok(Site.Post("SimplifiedAndTraditionalConversionAdd", F("DefaultValue", "網絡" + PermissionsTests.Run, "TranslateLanguage", "Zh_Tw", "TranslateValue", "網路" + PermissionsTests.Run, "SortTime", "2026-01-01 00:00:00")));
            // Trace: "这个网络" plus the suffix goes through the character table to become "這個網絡", and
            // the supplement row then turns it into "這個網路". RemoveCache runs first so the row just
            // added is read. The finally block deletes the row by its DefaultValue.
            try
            {
                // 复制网站时菜单标题按新网站的语言（1 繁体）转换：字表转换之后再按补充词条替换
                Assert.Equal("這個網路" + PermissionsTests.Run, (string)SiteDomain.Instance.Run(a => { BLL.SimplifiedAndTraditionalConversionManager.RemoveCache(); return WebInfoManager.ConvertToLanguageString(1, a); }, "这个" + word));
            }
            finally { Site.Db("delete from simplifiedandtraditionalconversion where DefaultValue=@p0", "網絡" + PermissionsTests.Run); }
        }
    }
}
