using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanravia.Tests
{
    /// <summary>
    /// Jobs 31-35, 46-52 against the stand-ins that scripts/start.sh starts (SMTP 2525, SMS/translate/push 18080; data under $RUN/standins).
    /// </summary>
    public class OutsideTests
    {
        private static readonly string StandIns = Path.Combine(Environment.GetEnvironmentVariable("RUN") ?? "/tmp/lanravia-test", "standins");
        private static readonly string Tag = DateTime.Now.Ticks.ToString();

        private static JObject Ok(string action, Dictionary<string, string> form)
        {
            var answer = Site.Post(action, form);
            Assert.True((bool)answer["success"], action + ": " + answer["showMessage"]);
            return answer;
        }

        private static Dictionary<string, string> Form(params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            return form;
        }

        /// <summary>邮件替身收到的、发给 to 的邮件正文(base64 解开)</summary>
        private static List<string> Mails(string to)
        {
            return Directory.GetFiles(Path.Combine(StandIns, "mail")).Select(File.ReadAllText).Where(m => m.Contains("X-StandIn-RcptTo: " + to))
                .Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Substring(m.IndexOf("\r\n\r\n") + 4).Replace("\r\n", "")))).ToList();
        }

        private static void TranslateUntil(string doneSql)
        {
            // 只取 LastTime 已过的行：刚改过的行要等到下一秒
            for (int i = 0; i < 30 && Site.Db(doneSql) == "0"; i++)
            {
                SiteDomain.Instance.RunTranslateTask();
                System.Threading.Thread.Sleep(200);
            }
        }

        [Fact]
        public void EmailConfigSavesTheServerAndRefusesABadAddress()
        {
            Site.Login();
            var form = Form("EmailMode", "Lanravia.SystemNetMailService", "SuperEmail", "admin@localhost", "SmtpPost", "127.0.0.1", "SmtpPort", "2525", "SmtpName", "Lanravia",
                "SmtpEmail", "noreply@example.com", "SmtpPass", "standin", "EnableSsl", "False", "DefaultCredentials", "True", "SpaceTime", "0", "LimitDayCount", "100",
                "LimitMonthCount", "1000", "IPLimitDayCount", "100", "IPLimitMonthCount", "1000", "Status", "True");
            Assert.Equal("SuperEmail_regex_onerror", (string)Site.Post("EmailConfig", form)["errorCode"]);
            form["SuperEmail"] = "admin@example.com";
            Ok("EmailConfig", form);
            Assert.Equal("Lanravia.SystemNetMailService admin@example.com", Site.Db("select concat(EmailMode,' ',SuperEmail) from emailparamconfig"));
            Assert.Equal(200, (int)Site.Get("/admin/Manager/EmailConfig").StatusCode);
        }

        [Fact]
        public void EmailTemplateAddEditDeleteAndUniqueName()
        {
            Site.Login();
            Ok("EmailTemplateAdd", Form("TemplateName", "模板" + Tag, "TemplateContent", "<p>{name}</p>"));
            Assert.Equal(1001, (int)Site.Post("EmailTemplateAdd", Form("TemplateName", "模板" + Tag, "TemplateContent", "x"))["errorNum"]);
            var id = Site.Db("select ID from emailtemplate where TemplateName='模板" + Tag + "'");
            Assert.Contains("模板" + Tag, Ok("EmailTemplateList", Form("page", "1", "title", Tag))["content"].ToString());
            Ok("EmailTemplateEdit", Form("id", id, "TemplateName", "模板" + Tag, "TemplateContent", "<p>Hi {name}</p>"));
            Assert.Equal("<p>Hi {name}</p>", Site.Db("select TemplateContent from emailtemplate where ID=" + id));
            Ok("EmailTemplateDelete", Form("id", id));
            Assert.Equal("0", Site.Db("select count(*) from emailtemplate where ID=" + id));
        }

        [Fact]
        public void TemplateEmailIsSentLoggedAndResent()
        {
            Site.Login();
            Ok("EmailTemplateAdd", Form("TemplateName", "欢迎" + Tag, "TemplateContent", "<p>Hi {name}</p>"));
            var template = long.Parse(Site.Db("select ID from emailtemplate where TemplateName='欢迎" + Tag + "'"));
            var to = "u" + Tag + "@example.com";
            var sent = SiteDomain.Instance.SendTemplateEmail(template, to, "{name}", "Ann");
            Assert.True(sent[0] == "True", sent[1]);
            Assert.Equal(new[] { "<p>Hi Ann</p>" }, Mails(to));
            var log = Site.Db("select ID from emaillog where ToEmail='" + to + "' and Status=1");
            Assert.Contains(to, Ok("EmailLogList", Form("page", "1", "ToEmail", to))["content"].ToString());
            Ok("EmailLogEdit", Form("id", log));
            Assert.Equal(2, Mails(to).Count);
            Assert.Equal("2", Site.Db("select count(*) from emaillog where ToEmail='" + to + "'"));
            Ok("EmailLogDelete", Form("id", log));
            Assert.Equal("1", Site.Db("select count(*) from emaillog where ToEmail='" + to + "'"));
        }

        private static Dictionary<string, string> SmsConfig(string password, string status)
        {
            return Form("Sn", "standin", "Password", password, "SignZh_cn", "Lanravia", "SpaceTime", "0", "MobileLimitDayCount", "10", "MobileLimitMonthCount", "100",
                "IPLimitDayCount", "10", "IPLimitMonthCount", "100", "Status", status, "regTemplateCode", "-", "forgetTemplateCode", "-", "baoMingTemplateCode", "-");
        }

        [Fact]
        public void SmsConfigCredentialsAndStatusReachTheSmsService()
        {
            Site.Login();
            var template = Form("TemplateType", "0", "TemplateName", "签名" + Tag.Substring(10), "TemplateContent", "code ${code}", "Remark", "test");
            try
            {
                Ok("SmsParamConfig", SmsConfig("wrong", "True"));
                Assert.Contains("SignatureDoesNotMatch", (string)Site.Post("SmsTemplateAdd", template)["showMessage"]);
                Ok("SmsParamConfig", SmsConfig("standin", "False"));
                Assert.Equal("短信功能暂时关闭，我们正在努力更新！", (string)Site.Post("SmsTemplateAdd", template)["showMessage"]);
                // 失败的申请留下"已创建"且无模板代码的行
                Assert.Equal("2", Site.Db("select count(*) from smstemplate where TemplateCode='' and TemplateName='" + template["TemplateName"] + "'"));
            }
            finally
            {
                Ok("SmsParamConfig", SmsConfig("standin", "True"));
            }
        }

        [Fact]
        public void SmsTemplateAddedCheckedEditedAndDeleted()
        {
            Site.Login();
            var name = "验证" + Tag.Substring(10);
            Ok("SmsTemplateAdd", Form("TemplateType", "0", "TemplateName", name, "TemplateContent", "您的验证码为${code}", "Remark", "登录"));
            var id = Site.Db("select ID from smstemplate where TemplateName='" + name + "'");
            var code = Site.Db("select TemplateCode from smstemplate where ID=" + id);
            Assert.StartsWith("SMS_", code);
            Assert.Equal(10001, (int)Site.Post("SmsTemplateCheck", Form("id", id + "," + id))["errorNum"]);
            Ok("SmsTemplateCheck", Form("id", id));
            Assert.Contains("审核通过", Ok("SmsTemplateList", Form("page", "1"))["content"].ToString());
            Ok("SmsTemplateEdit", Form("id", id, "TemplateType", "1", "TemplateName", name, "TemplateContent", "您好${name}", "Remark", "通知"));
            Assert.Contains("您好${name}", File.ReadAllText(Path.Combine(StandIns, "sms", "templates.json")));
            Ok("SmsTemplateDelete", Form("id", id));
            Assert.DoesNotContain(code, File.ReadAllText(Path.Combine(StandIns, "sms", "templates.json")));
        }

        [Fact]
        public void UrlPushIsCountedAndForeignLinksRefused()
        {
            Site.Login();
            var site = "https://s" + Tag + ".example.com";
            // 每个搜索引擎只有一份配置
            var old = Site.Db("select ID from urlsubmitconfig where ConfigMode='Lanravia.BaiduUrlSubmit'");
            if (old != "") Ok("UrlSubmitConfigDelete", Form("id", old));
            Ok("UrlSubmitConfigAdd", Form("ConfigMode", "Lanravia.BaiduUrlSubmit", "Token", "tok", "SiteDomain", site, "Status", "True"));
            var id = Site.Db("select ID from urlsubmitconfig where SiteDomain='" + site + "'");
            Assert.Equal(200, (int)Site.Get("/admin/Manager/UrlSubmitConfigPush?id=" + id).StatusCode);
            Assert.Equal(5005, (int)Site.Post("UrlSubmitConfigPush", Form("id", id, "Action", "False", "Links", site + "/a.html\nhttp://other.example.com/b"))["errorNum"]);
            var push = Ok("UrlSubmitConfigPush", Form("id", id, "Action", "False", "Links", site + "/a.html\r\n\r\n" + site + "/b.html"));
            Assert.StartsWith("成功推送2条链接", (string)push["showMessage"]);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(StandIns, "push", "urls.txt")).Count(m => m.StartsWith(site)));
            Ok("UrlSubmitConfigEdit", Form("id", id, "ConfigMode", "Lanravia.BaiduUrlSubmit", "Token", "tok", "SiteDomain", site, "Status", "False"));
            Assert.Equal(5003, (int)Site.Post("UrlSubmitConfigPush", Form("id", id, "Action", "False", "Links", site + "/c.html"))["errorNum"]);
            Ok("UrlSubmitConfigDelete", Form("id", id));
        }

        [Fact]
        public void TranslateConfigAndEngineParams()
        {
            Site.Login();
            Ok("TranslateConfig", Form("Mode", "Baidu", "QPS", "100", "Status", "True"));
            Assert.Equal("100", Site.Db("select QPS from translateconfig"));
            Assert.Equal(200, (int)Site.Get("/admin/Manager/TranslateParamConfig?m=Baidu").StatusCode);
            Ok("TranslateParamConfig", Form("Mode", "Baidu", "AppId", "standin", "Secret", "standin", "Comment", Tag));
            Assert.Equal("1 " + Tag, Site.Db("select concat(count(*),' ',max(Comment)) from translateparamconfig where Mode='Baidu'"));
        }

        [Fact]
        public void SimplifiedTraditionalEntryAddEditDelete()
        {
            Site.Login();
            var word = "词" + Tag.Substring(12);
            Ok("SimplifiedAndTraditionalConversionAdd", Form("DefaultValue", word, "TranslateLanguage", "Zh_Tw", "TranslateValue", "詞", "SortTime", "2026-01-01 00:00:00"));
            var id = Site.Db("select ID from simplifiedandtraditionalconversion where DefaultValue='" + word + "'");
            Assert.Contains("繁体中文", Ok("SimplifiedAndTraditionalConversionList", Form("page", "1"))["content"].ToString());
            Ok("SimplifiedAndTraditionalConversionEdit", Form("id", id, "DefaultValue", word, "TranslateLanguage", "Zh_Tw", "TranslateValue", "詞2", "SortTime", "2026-01-01 00:00:00"));
            Assert.Equal("詞2", Site.Db("select TranslateValue from simplifiedandtraditionalconversion where ID=" + id));
            Ok("SimplifiedAndTraditionalConversionDelete", Form("id", id));
            Assert.Equal("0", Site.Db("select count(*) from simplifiedandtraditionalconversion where ID=" + id));
        }

        [Fact]
        public void LanguageAddEditStatusDelete()
        {
            Site.Login();
            var culture = "x" + Tag.Substring(12);
            Ok("LanguageInfoAdd", Form("Title", "日本語", "CultureName", culture, "BaiduCultureName", "jp", "YoudaoCultureName", "ja", "Status", "True"));
            var id = Site.Db("select ID from languageinfo where CultureName='" + culture + "'");
            Ok("LanguageInfoEdit", Form("id", id, "Title", "日本語2", "CultureName", culture, "BaiduCultureName", "jp", "YoudaoCultureName", "ja", "Status", "True"));
            Ok("LanguageInfoStatus", Form("id", id));
            Assert.Equal("日本語2 0", Site.Db("select concat(Title,' ',Status) from languageinfo where ID=" + id));
            Ok("LanguageInfoDelete", Form("id", id));
            Assert.Equal("0", Site.Db("select count(*) from languageinfo where ID=" + id));
        }

        [Fact]
        public void LangCommandAddEditDelete()
        {
            Site.Login();
            Ok("LangCommandAdd", Form("Command", "Cmd" + Tag, "Title", "命令"));
            var id = Site.Db("select ID from langcommand where Command='Cmd" + Tag + "'");
            Ok("LangCommandEdit", Form("id", id, "Command", "Cmd" + Tag, "Title", "命令2"));
            Assert.Contains("命令2", Ok("LangCommandList", Form("page", "1", "rp", "100"))["content"].ToString());
            Ok("LangCommandDelete", Form("id", id));
            Assert.Equal("0", Site.Db("select count(*) from langcommand where ID=" + id));
        }

        [Fact]
        public void LangPackEntryIsFlaggedAndTranslatedByTranslateTask()
        {
            Site.Login();
            Ok("TranslateConfig", Form("Mode", "Baidu", "QPS", "100", "Status", "True"));
            Ok("LangCommandAdd", Form("Command", "Pack" + Tag, "Title", "包"));
            var command = Site.Db("select ID from langcommand where Command='Pack" + Tag + "'");
            Ok("LangPackCollectAdd", Form("LangCommandId", command, "Code", "html", "DefaultValue", "<p>你好</p>", "TranslateLanguage", "3", "TranslateValue", "<p>你好</p>", "isNeedTranslate", "False", "IsHtml", "True"));
            var id = Site.Db("select ID from langpackcollect where LangCommandId=" + command + " and Code='html'");
            Ok("LangPackCollectTranslate", Form("id", id));
            Assert.Equal("True", Site.Db("select isNeedTranslate from langpackcollect where ID=" + id));
            TranslateUntil("select count(*) from langpackcollect where isNeedTranslate=0 and ID=" + id);
            Assert.Equal("<p>[en] 你好</p>", Site.Db("select TranslateValue from langpackcollect where ID=" + id));
            Assert.Contains("[en]", Ok("LangPackCollectList", Form("page", "1", "Code", "html"))["content"].ToString());
            Ok("LangPackCollectEdit", Form("id", id, "LangCommandId", command, "Code", "html", "DefaultValue", "<p>你好</p>", "TranslateLanguage", "3", "TranslateValue", "<p>Hello</p>", "isNeedTranslate", "False", "IsHtml", "True"));
            Assert.Equal("<p>Hello</p>", Site.Db("select TranslateValue from langpackcollect where ID=" + id));
            Ok("LangPackCollectDelete", Form("id", id));
        }

        [Fact]
        public void WrongTranslateSecretLeavesTheEntryFlaggedForLater()
        {
            Site.Login();
            Ok("LangCommandAdd", Form("Command", "Sign" + Tag, "Title", "签"));
            var command = Site.Db("select ID from langcommand where Command='Sign" + Tag + "'");
            Ok("LangPackCollectAdd", Form("LangCommandId", command, "Code", "t", "DefaultValue", "你好", "TranslateLanguage", "3", "TranslateValue", "你好", "isNeedTranslate", "True", "IsHtml", "False"));
            var id = Site.Db("select ID from langpackcollect where LangCommandId=" + command + " and Code='t'");
            try
            {
                Ok("TranslateParamConfig", Form("Mode", "Baidu", "AppId", "standin", "Secret", "wrong", "Comment", ""));
                TranslateUntil("select count(*) from langpackcollect where LastTime>now() and ID=" + id);
            }
            finally
            {
                Ok("TranslateParamConfig", Form("Mode", "Baidu", "AppId", "standin", "Secret", "standin", "Comment", ""));
            }
            // 失败的行5分钟后再取，原文不变
            Assert.Equal("1 你好", Site.Db("select concat(isNeedTranslate,' ',TranslateValue) from langpackcollect where ID=" + id));
        }
    }
}
