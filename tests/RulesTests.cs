using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Lanravia.Models;
using MySql.Data.EntityFramework;
using Xunit;
using static Lanravia.Tests.PermissionsTests;

namespace Lanravia.Tests
{
    /// <summary>
    /// Rules the jobs rest on (issues 3-5): the EF provider's query SQL and the migration SQL, a manager's grid and form and
    /// the validators, and the shared helpers (post values, language packs, regex patterns, Simplified/Traditional conversion).
    /// </summary>
    public class RulesTests
    {
        /// <summary>站点域里的一个 POST 表单请求（PostHelper 读 Request.Form）</summary>
        public class FormRequest : SimpleWorkerRequest
        {
            private readonly byte[] body;
            public FormRequest(string form) : base("x", "", new StringWriter()) { body = Encoding.UTF8.GetBytes(form); }
            public override string GetHttpVerbName() { return "POST"; }
            public override string GetKnownRequestHeader(int index) { return index == HeaderContentType ? "application/x-www-form-urlencoded" : index == HeaderContentLength ? body.Length.ToString() : base.GetKnownRequestHeader(index); }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override int GetPreloadedEntityBodyLength() { return body.Length; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        }

        /// <summary>按站点后台请求的样子设好请求上下文：匿名用户、后台路径 admin/</summary>
        private static void AdminRequest(string form = null)
        {
            if (form != null) HttpContext.Current = new HttpContext(new FormRequest(form));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(""), null);
            HttpContext.Current.Items["WebInfoSysPath"] = "admin/";
        }

        [Fact]
        public void QuerySqlPagesEscapesLikeAndListsIn()
        {
            var sql = (string)SiteDomain.Instance.Run(a => { var ids = new List<long> { 3, 5 }; var t = "x"; return new MigrationsContextFactory().Create().Set<Country>().Where(m => m.title.Contains(t) && ids.Contains(m.ID) && m.titleEn.StartsWith("T")).OrderBy(m => m.PhoneCode).ThenByDescending(m => m.ID).Skip(20).Take(10).ToString(); });
            Assert.Contains("FROM `country`", sql);
            Assert.Contains("`title` LIKE @p__linq__0 ESCAPE '~'", sql);
            Assert.Contains("IN (3, 5)", sql);
            Assert.Contains("`titleEn` LIKE 'T%'", sql);
            Assert.EndsWith("ORDER BY `t0`.`PhoneCode` ASC, `t0`.`ID` DESC LIMIT 10 OFFSET 20", sql);
            // _ 与 % 在 Contains 里按字面匹配：只找到字面含 "_x%" 的一行
            var run = PermissionsTests.Run;
            Site.Db("insert into country (title,titleEn,PhoneCode,CountryCode,addIp,lastIp) values ('规则" + run + "_x%','RulesA','','',''," + "''),('规则" + run + "ax%b','RulesB','','','','')");
            try
            {
                Assert.Equal("RulesA", (string)SiteDomain.Instance.Run(a => string.Join(",", new MigrationsContextFactory().Create().Set<Country>().Where(m => m.title.Contains(a)).Select(m => m.titleEn).ToList()), run + "_x%"));
            }
            finally { Site.Db("delete from country where title like '规则" + run + "%'"); }
        }

        [Fact]
        public void CreateTableSqlHasTypesDefaultsIdentityAndKeyAndRunsOnMariaDb()
        {
            var generator = (MySqlMigrationSqlGenerator)Activator.CreateInstance(typeof(MySqlDataContext).Assembly.GetType("Lanravia.MySqlCustomMigrationSQLGenerator"), true);
            var table = new CreateTableOperation("dbo.rulestest" + PermissionsTests.Run) { PrimaryKey = new AddPrimaryKeyOperation() };
            table.Columns.Add(new ColumnModel(PrimitiveTypeKind.Int64) { Name = "ID", IsNullable = false, IsIdentity = true });
            table.Columns.Add(new ColumnModel(PrimitiveTypeKind.String) { Name = "Title", MaxLength = 50, IsNullable = false });
            table.Columns.Add(new ColumnModel(PrimitiveTypeKind.Boolean) { Name = "Status", IsNullable = false });
            table.Columns.Add(new ColumnModel(PrimitiveTypeKind.String) { Name = "Body" });
            table.PrimaryKey.Columns.Add("ID");
            var sql = generator.Generate(new MigrationOperation[] { table }, "8.0").Single().Sql;
            Assert.Equal("CREATE TABLE `rulestest" + PermissionsTests.Run + "` (`ID` bigint NOT NULL AUTO_INCREMENT, `Title` NVARCHAR(50) NOT NULL DEFAULT '', `Status` TINYINT(1) NOT NULL DEFAULT '0', `Body` LONGTEXT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4", sql);
            Site.Db(sql);
            try
            {
                Site.Db("insert into rulestest" + PermissionsTests.Run + " (Body) values ('b')");
                Assert.Equal("1 0", Site.Db("select concat(ID,Title,' ',Status) from rulestest" + PermissionsTests.Run));
            }
            finally { Site.Db("drop table rulestest" + PermissionsTests.Run); }
        }

        [Fact]
        public void CountryGridAndFormRenderTheirIdsApiAndFields()
        {
            var html = ((string)SiteDomain.Instance.Run(a => { AdminRequest(); return BLL.CountryManager.GetGrid().ToHtml().Value + "\n-----\n" + BLL.CountryManager.GetFormValidator("1").ToHtml().Value; })).Split(new[] { "\n-----\n" }, StringSplitOptions.None);
            Assert.Contains("elem: '#curtomerGrid'", html[0]);
            Assert.Contains("url: '/api/admin/ApiManager/CountryList'", html[0]);
            Assert.Contains("{field: 'titleEn', title: '英文名称'", html[0]);
            Assert.Contains("name=\"curtomerGrid_title\"", html[0]);
            foreach (var field in new[] { "CountryCode", "PhoneCode", "title", "titleEn" }) Assert.Contains("name=\"" + field + "\"", html[1]);
        }

        [Fact]
        public void ValidatorsRefuseOutOfBoundsPatternAndCompareFailures()
        {
            Site.Login();
            string Code(string action, params string[] form) => (string)Site.Post(action, F(form))["errorCode"];
            // 必填名称留空先报 onempty；InputValidator Size：名称 1-50 字，代码 0-10 字
            Assert.Equal("title_onempty", Code("CountryAdd", "title", "", "titleEn", "Rules", "CountryCode", "", "PhoneCode", ""));
            Assert.Equal("title_input_onerror", Code("CountryAdd", "title", new string('规', 51), "titleEn", "Rules", "CountryCode", "", "PhoneCode", ""));
            Assert.Equal("CountryCode_input_onerror", Code("CountryAdd", "title", "规则国", "titleEn", "Rules", "CountryCode", "ABCDEFGHIJK", "PhoneCode", ""));
            Assert.Equal("0", Site.Db("select count(*) from country where titleEn='Rules'"));
            // RegexValidator adminuserpass 与 CompareValidator（原密码错，即使规则失效也不会改密）
            Assert.Equal("UserPass_regex_onerror", Code("EditPass", "YuserPass", "wrong", "UserPass", "abc", "EqPass", "abc"));
            Assert.Equal("EqPass_compare_onerror", Code("EditPass", "YuserPass", "wrong", "UserPass", "Admin@1234", "EqPass", "Admin@12345"));
        }

        [Fact]
        public void PostValuesFillOnlyFormFieldsAndChangeValuesSkipTheExcepted()
        {
            var filled = (string)SiteDomain.Instance.Run(a =>
            {
                AdminRequest("DefaultValue=+%E6%96%B0+&TranslateLanguage=Zh_Tw&SortTime=2026-01-02+03%3A04%3A05&ID=99&AddIP=9.9.9.9");
                var model = new SimplifiedAndTraditionalConversion { ID = 1, TranslateValue = "旧值", AddIP = "1.1.1.1" };
                UI.GetPostValue(model, BLL.SimplifiedAndTraditionalConversionManager.GetFormValidator("1").formValidatorArray);
                return string.Join("|", model.DefaultValue, model.TranslateLanguage, model.SortTime.ToString("yyyy-MM-dd HH:mm:ss"), model.TranslateValue, model.ID, model.AddIP);
            });
            Assert.Equal("新|Zh_Tw|2026-01-02 03:04:05|旧值|1|1.1.1.1", filled);
            var changed = (string)SiteDomain.Instance.Run(a =>
            {
                AdminRequest();
                var old = new Country { ID = 5, title = "旧", titleEn = "Old", CountryCode = "OO", addIp = "1.1.1.1" };
                var posted = new Country { ID = 9, title = "新", titleEn = "New", CountryCode = "NN", addIp = "9.9.9.9" };
                UI.SetChangeValue(old, posted, BLL.CountryManager.GetFormValidator("1").GetFormValidatorItemArray(), new[] { "countrycode" }, true);
                return string.Join("|", old.ID, old.title, old.titleEn, old.CountryCode, old.addIp);
            });
            Assert.Equal("5|新|New|OO|1.1.1.1", changed);
        }

        [Fact]
        public void LangPackGivesItsTextAndFallsBackToTheDefault()
        {
            var command = "Rules" + PermissionsTests.Run;
            Site.Db("insert into langcommand (Command,Title,DefaultLanguage) values ('" + command + "','规则',1)");
            var id = Site.Db("select ID from langcommand where Command='" + command + "'");
            Site.Db("insert into langpackcollect (LangCommandId,Code,DefaultValue,TranslateValue,TranslateLanguage) values (" + id + ",'hello','你好','Hello',3),(" + id + ",'blank','空','',3)");
            try
            {
                var texts = (string)SiteDomain.Instance.Run(a => { BLL.LangCommandManager.RemoveCache(); BLL.LangPackCollectManager.RemoveCache(); return string.Join("|", LangHelper.GetLang(3, a, "hello", "你好", true), LangHelper.GetLang(3, a, "hello", "你好", false),
                    LangHelper.GetLang(3, a, "blank", "空", true), LangHelper.GetLang(3, a, "missing", "默认", true), LangHelper.GetLang(2, a, "hello", "你好", true)); }, command);
                Assert.Equal("Hello|你好|空|默认|你好", texts);
                // 找不到的项按默认文本收集进语言包（后台任务写入）
                for (int i = 0; i < 40 && Site.Db("select count(*) from langpackcollect where LangCommandId=" + id + " and (Code='missing' or (Code='hello' and TranslateLanguage=2))") == "0"; i++) System.Threading.Thread.Sleep(250);
                System.Threading.Thread.Sleep(500);
                Assert.Equal("默认", Site.Db("select DefaultValue from langpackcollect where LangCommandId=" + id + " and Code='missing' limit 1"));
            }
            finally { Site.Db("delete from langpackcollect where LangCommandId=" + id); Site.Db("delete from langcommand where ID=" + id); }
        }

        [Fact]
        public void RegexPatternsOfTheFormsAcceptAndRefuse()
        {
            var cases = new (Enum.RegexEnum type, string valid, string invalid)[]
            {
                (Enum.RegexEnum.email, "a.b-c@example.com", "a@b"), (Enum.RegexEnum.adminusername, "admin_1", "1admin"), (Enum.RegexEnum.adminuserpass, "Admin@123", "ab c12"),
                (Enum.RegexEnum.mobile, "13812345678", "12812345678"), (Enum.RegexEnum.ip4, "192.168.0.255", "256.1.1.1"), (Enum.RegexEnum.htmlurl, "https://a.example.com:8080/p?q=1", "ftp://a.com"),
                (Enum.RegexEnum.color, "#a1B2c3", "#12345"), (Enum.RegexEnum.datefield, "2026-12-31", "2026-13-01"), (Enum.RegexEnum.intege, "-12", "012"), (Enum.RegexEnum.letterornum, "Ab12", "Ab-12"),
            };
            foreach (var c in cases)
            {
                Assert.True(RegexHelper.Validate(c.valid, c.type), c.type + " " + c.valid);
                Assert.False(RegexHelper.Validate(c.invalid, c.type), c.type + " " + c.invalid);
            }
            Assert.True(RegexHelper.Validate("anything", Enum.RegexEnum.none));
        }

        [Fact]
        public void SimplifiedTraditionalConversionAppliesTheSupplementRow()
        {
            Site.Login();
            Assert.Equal("這個網絡|这个网络", (string)SiteDomain.Instance.Run(a => StringHelper.ConvertToTraditional("这个网络") + "|" + StringHelper.ConvertToSimplified("這個網絡")));
            var word = "网络" + PermissionsTests.Run;
            Ok(Site.Post("SimplifiedAndTraditionalConversionAdd", F("DefaultValue", "網絡" + PermissionsTests.Run, "TranslateLanguage", "Zh_Tw", "TranslateValue", "網路" + PermissionsTests.Run, "SortTime", "2026-01-01 00:00:00")));
            try
            {
                Assert.Equal("這個網路" + PermissionsTests.Run, (string)SiteDomain.Instance.Run(a => { BLL.SimplifiedAndTraditionalConversionManager.RemoveCache(); return StringHelper.ConvertToTraditional(a); }, "这个" + word));
            }
            finally { Site.Db("delete from simplifiedandtraditionalconversion where DefaultValue='網絡" + PermissionsTests.Run + "'"); }
        }
    }
}
