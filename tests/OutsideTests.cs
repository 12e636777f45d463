/*
 * Drives the admin API for outgoing mail, SMS templates, URL push, translation settings, languages
 * and language packs, then checks the results in database rows and in the files the local mail,
 * SMS and push services write under StandIns. Each test logs in first and builds names from Tag so
 * that repeated runs do not collide. Tests that switch shared SMS or translation settings to a
 * failing state restore the working values in a finally block, because other tests in the class
 * add templates or translate through them. Translation results come from the site's own
 * TranslateTask, which TranslateUntil schedules and waits on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;
using static Lanravia.Tests.Site;

namespace Lanravia.Tests
{
    /// <summary>
    /// Email, SMS, translation and URL push against the stand-ins that scripts/start.sh starts (SMTP 2525, SMS/translate/push 18080; data under $RUN/standins).
    /// </summary>
    public class OutsideTests
    {
        /// <summary>
        /// Root of the files the local services write; it falls back to /tmp/lanravia-test when RUN
        /// is unset, so it has to point at the same directory scripts/start.sh used.
        /// </summary>
        private static readonly string StandIns = Path.Combine(Environment.GetEnvironmentVariable("RUN") ?? "/tmp/lanravia-test", "standins");
        /// <summary>
        /// The tick count is taken once per process. With an 18-digit count, Tag.Substring(10)
        /// keeps the last 8 digits and Substring(12) the last 6, and these shorter suffixes are
        /// used in the SMS, conversion and language tests.
        /// </summary>
        private static readonly string Tag = DateTime.Now.Ticks.ToString();

        /// <summary>邮件替身收到的、发给 to 的邮件正文(base64 解开)</summary>
        private static List<string> Mails(string to)
        {
            // Reads every file in the mail directory and keeps those whose header names the
            // recipient. Everything after the first CRLF CRLF is treated as a base64 body, and its
            // line breaks are removed first so that a wrapped body decodes as one string. The list
            // has one entry per matching message, which lets callers count resends.
            return Directory.GetFiles(Path.Combine(StandIns, "mail")).Select(File.ReadAllText).Where(m => m.Contains("X-StandIn-RcptTo: " + to))
                .Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Substring(m.IndexOf("\r\n\r\n") + 4).Replace("\r\n", "")))).ToList();
        }

        /// <summary>TranslateTask 由站点的任务计划每秒执行，直到 doneSql 数到那一行</summary>
        private static void TranslateUntil(string doneSql, params object[] values)
        {
            // The job name is the tick count without its first 8 digits (10 digits for an 18-digit
            // count), so each call schedules its own job and the cleanup below can find it by
            // name.
            var job = "tr" + DateTime.Now.Ticks.ToString().Substring(8);
            // Adds a simple trigger that starts now, runs Lanravia.TranslateTask every second
            // until a far end time, and does not record logs, so the task keeps firing until the
            // job is deleted.
            Ok(Site.Post("JobScheduleAdd", F("JobType", "Function", "JobGroup", "outside", "JobName", job, "JobStatus", "Start", "ClassNameOrUrl", "Lanravia.TranslateTask",
                "JobHttpType", "Get", "ParamData", "{}", "RunTimes", "0", "Remark", "", "BeginTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                "EndTime", "2099-01-01 00:00:00", "TriggerType", "Simple", "Cron", "", "IntervalSecond", "1", "IsRecordLog", "False")));
            try
            {
                // Polls every 500 ms for at most 60 rounds, about 30 seconds, while the done query
                // still gives "0". A timeout is not reported here, so it is the caller's next
                // assertion that fails.
                for (int i = 0; i < 60 && Site.Db(doneSql, values) == "0"; i++) System.Threading.Thread.Sleep(500);
            }
            finally
            {
                // Runs even when polling throws, so no per-second job is left to update rows
                // during later tests. The job's ID is looked up by its unique name.
                Ok(Site.Post("JobScheduleDelete", F("id", Site.Db("select ID from jobschedule where JobName=@p0", job))));
                // 等正在执行的那次结束，免得它的批量更新与之后的修改、删除互锁
                for (int i = 0; i < 20 && Site.Db("select count(*) from qrtz_fired_triggers where JOB_NAME=@p0", job) != "0"; i++) System.Threading.Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Saves SMTP settings for port 2525 on 127.0.0.1. The first post, with admin@localhost, is
        /// refused with errorCode SuperEmail_regex_onerror. Only the second post, with an
        /// example.com address, is expected to be stored as mode and address joined by a space.
        /// </summary>
        [Fact]
        public void EmailConfigSavesTheServerAndRefusesABadAddress()
        {
            Site.Login();
            var form = F("EmailMode", "Lanravia.SystemNetMailService", "SuperEmail", "admin@localhost", "SmtpPost", "127.0.0.1", "SmtpPort", "2525", "SmtpName", "Lanravia",
                "SmtpEmail", "noreply@example.com", "SmtpPass", "standin", "EnableSsl", "False", "DefaultCredentials", "True", "SpaceTime", "0", "LimitDayCount", "100",
                "LimitMonthCount", "1000", "IPLimitDayCount", "100", "IPLimitMonthCount", "1000", "Status", "True");
            Assert.Equal("SuperEmail_regex_onerror", (string)Site.Post("EmailConfig", form)["errorCode"]);
            form["SuperEmail"] = "admin@example.com";
            Ok(Site.Post("EmailConfig", form));
            Assert.Equal("Lanravia.SystemNetMailService admin@example.com", Site.Db("select concat(EmailMode,' ',SuperEmail) from emailparamconfig"));
        }

        /// <summary>
        /// Template names are unique: a second add with the same name returns errorNum 1001. The
        /// list is searched with Tag as the title filter, and the edit keeps the name and changes
        /// only the content.
        /// </summary>
        [Fact]
        public void EmailTemplateAddEditDeleteAndUniqueName()
        {
            Site.Login();
            Ok(Site.Post("EmailTemplateAdd", F("TemplateName", "模板" + Tag, "TemplateContent", "<p>{name}</p>")));
            Assert.Equal(1001, (int)Site.Post("EmailTemplateAdd", F("TemplateName", "模板" + Tag, "TemplateContent", "x"))["errorNum"]);
            var id = Site.Db("select ID from emailtemplate where TemplateName=@p0", "模板" + Tag);
            Assert.Contains("模板" + Tag, Ok(Site.Post("EmailTemplateList", F("page", "1", "title", Tag)))["content"].ToString());
            Ok(Site.Post("EmailTemplateEdit", F("id", id, "TemplateName", "模板" + Tag, "TemplateContent", "<p>Hi {name}</p>")));
            Assert.Equal("<p>Hi {name}</p>", Site.Db("select TemplateContent from emailtemplate where ID=@p0", id));
            Ok(Site.Post("EmailTemplateDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from emailtemplate where ID=@p0", id));
        }

        /// <summary>
        /// Sends a template once, then resends it through its log row. Each send must add exactly
        /// one delivered mail and one emaillog row. Deleting the first log row then leaves only the
        /// resend's row.
        /// </summary>
        [Fact]
        public void TemplateEmailIsSentLoggedAndResent()
        {
            Site.Login();
            Ok(Site.Post("EmailTemplateAdd", F("TemplateName", "欢迎" + Tag, "TemplateContent", "<p>Hi {name}</p>")));
            var template = long.Parse(Site.Db("select ID from emailtemplate where TemplateName=@p0", "欢迎" + Tag));
            // The recipient is unique per run, so Mails(to) and the emaillog counts see only this
            // test's messages.
            var to = "u" + Tag + "@example.com";
            // 站点里没有页面直接发模板邮件：在站点的应用程序域里调用 EmailHelper.Send
            var sent = (KeyValuePair<bool, string>)SiteDomain.Instance.Run(a => EmailHelper.Send(long.Parse(a.Split(' ')[0]), a.Split(' ')[1], new Dictionary<string, string> { { "{name}", "Ann" } }), template + " " + to);
            // Value is shown as the assertion message if Key is false.
            Assert.True(sent.Key, sent.Value);
            // The {name} placeholder has been replaced with Ann in the delivered body, and exactly
            // one message has arrived.
            Assert.Equal(new[] { "<p>Hi Ann</p>" }, Mails(to));
            var log = Site.Db("select ID from emaillog where ToEmail=@p0 and Status=1", to);
            Assert.Contains(to, Ok(Site.Post("EmailLogList", F("page", "1", "ToEmail", to)))["content"].ToString());
            // Posting EmailLogEdit for a successful log row sends the mail again, so a second
            // message and a second log row now exist for the address.
            Ok(Site.Post("EmailLogEdit", F("id", log)));
            Assert.Equal(2, Mails(to).Count);
            Assert.Equal("2", Site.Db("select count(*) from emaillog where ToEmail=@p0", to));
            Ok(Site.Post("EmailLogDelete", F("id", log)));
            Assert.Equal("1", Site.Db("select count(*) from emaillog where ToEmail=@p0", to));
        }

        /// <summary>
        /// Builds the SMS parameter form. Only the password and the status vary between callers,
        /// and every template code field is "-".
        /// </summary>
        private static Dictionary<string, string> SmsConfig(string password, string status)
        {
            return F("Sn", "standin", "Password", password, "SignZh_cn", "Lanravia", "SpaceTime", "0", "MobileLimitDayCount", "10", "MobileLimitMonthCount", "100",
                "IPLimitDayCount", "10", "IPLimitMonthCount", "100", "Status", status, "regTemplateCode", "-", "forgetTemplateCode", "-", "baoMingTemplateCode", "-");
        }

        /// <summary>
        /// Tries two failing setups in turn. A wrong password while the service is enabled makes
        /// SmsTemplateAdd fail, and the right password while it is disabled returns the
        /// closed-service message. The finally block re-enables the working setup whatever happens,
        /// because SmsTemplateAddedCheckedEditedAndDeleted adds templates through it.
        /// </summary>
        [Fact]
        public void SmsConfigCredentialsAndStatusReachTheSmsService()
        {
            Site.Login();
            // The name uses the last 8 digits of Tag. Both failing adds post this same form, which
            // is why two rows are counted below.
            var template = F("TemplateType", "0", "TemplateName", "签名" + Tag.Substring(10), "TemplateContent", "code ${code}", "Remark", "test");
            try
            {
                Ok(Site.Post("SmsParamConfig", SmsConfig("wrong", "True")));
                Assert.False((bool)Site.Post("SmsTemplateAdd", template)["success"]);
                Ok(Site.Post("SmsParamConfig", SmsConfig("standin", "False")));
                Assert.Equal("短信功能暂时关闭，我们正在努力更新！", (string)Site.Post("SmsTemplateAdd", template)["showMessage"]);
                // 失败的申请留下"已创建"且无模板代码的行
                Assert.Equal("2", Site.Db("select count(*) from smstemplate where TemplateCode='' and TemplateName=@p0", template["TemplateName"]));
            }
            finally
            {
                Ok(Site.Post("SmsParamConfig", SmsConfig("standin", "True")));
            }
        }

        /// <summary>
        /// Adds a template, expects the SMS service to assign a code starting with SMS_, reviews
        /// the template, edits it and deletes it. The edit and the delete are checked in
        /// templates.json, the file the local SMS service writes.
        /// </summary>
        [Fact]
        public void SmsTemplateAddedCheckedEditedAndDeleted()
        {
            Site.Login();
            var name = "验证" + Tag.Substring(10);
            Ok(Site.Post("SmsTemplateAdd", F("TemplateType", "0", "TemplateName", name, "TemplateContent", "您的验证码为${code}", "Remark", "登录")));
            var id = Site.Db("select ID from smstemplate where TemplateName=@p0", name);
            var code = Site.Db("select TemplateCode from smstemplate where ID=@p0", id);
            Assert.StartsWith("SMS_", code);
            // The same id sent twice as a comma list is refused with errorNum 10001. The single id
            // then succeeds, and the list shows the passed-review status.
            Assert.Equal(10001, (int)Site.Post("SmsTemplateCheck", F("id", id + "," + id))["errorNum"]);
            Ok(Site.Post("SmsTemplateCheck", F("id", id)));
            Assert.Contains("审核通过", Ok(Site.Post("SmsTemplateList", F("page", "1")))["content"].ToString());
            Ok(Site.Post("SmsTemplateEdit", F("id", id, "TemplateType", "1", "TemplateName", name, "TemplateContent", "您好${name}", "Remark", "通知")));
            // The edited content must reach the service's templates.json, not only the database.
            Assert.Contains("您好${name}", File.ReadAllText(Path.Combine(StandIns, "sms", "templates.json")));
            Ok(Site.Post("SmsTemplateDelete", F("id", id)));
            // After the delete, the assigned code appears nowhere in templates.json.
            Assert.DoesNotContain(code, File.ReadAllText(Path.Combine(StandIns, "sms", "templates.json")));
        }

        [Fact]
        public void UrlPushIsCountedAndForeignLinksRefused()
        {
            Site.Login();
            // The site domain is unique per run, so the lines counted in urls.txt belong to this
            // test alone.
            var site = "https://s" + Tag + ".example.com";
            // 每个搜索引擎只有一份配置
            var old = Site.Db("select ID from urlsubmitconfig where ConfigMode='Lanravia.BaiduUrlSubmit'");
            // old is empty when no Baidu configuration exists, and then nothing is deleted.
            if (old != "") Ok(Site.Post("UrlSubmitConfigDelete", F("id", old)));
            Ok(Site.Post("UrlSubmitConfigAdd", F("ConfigMode", "Lanravia.BaiduUrlSubmit", "Token", "tok", "SiteDomain", site, "Status", "True")));
            var id = Site.Db("select ID from urlsubmitconfig where SiteDomain=@p0", site);
            // The push page itself must open for this configuration id.
            Assert.Equal(200, (int)Site.Get("/admin/Manager/UrlSubmitConfigPush?id=" + id).StatusCode);
            // A link on another host makes the push fail with errorNum 5005. Nothing from that
            // request is written, which is why exactly two lines are counted below.
            Assert.Equal(5005, (int)Site.Post("UrlSubmitConfigPush", F("id", id, "Action", "False", "Links", site + "/a.html\nhttp://other.example.com/b"))["errorNum"]);
            // The empty line between the two links is skipped. The message reports 2 links, and
            // urls.txt gains two lines for this site.
            var push = Ok(Site.Post("UrlSubmitConfigPush", F("id", id, "Action", "False", "Links", site + "/a.html\r\n\r\n" + site + "/b.html")));
            Assert.StartsWith("成功推送2条链接", (string)push["showMessage"]);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(StandIns, "push", "urls.txt")).Count(m => m.StartsWith(site)));
            Ok(Site.Post("UrlSubmitConfigEdit", F("id", id, "ConfigMode", "Lanravia.BaiduUrlSubmit", "Token", "tok", "SiteDomain", site, "Status", "False")));
            // After the edit sets Status to False, the same configuration refuses pushes with
            // errorNum 5003.
            Assert.Equal(5003, (int)Site.Post("UrlSubmitConfigPush", F("id", id, "Action", "False", "Links", site + "/c.html"))["errorNum"]);
            Ok(Site.Post("UrlSubmitConfigDelete", F("id", id)));
        }

        /// <summary>
        /// Saves the general translation settings, then the Baidu engine parameters. The check
        /// expects exactly one Baidu parameter row, carrying this run's Comment, so saving does not
        /// add a row per run.
        /// </summary>
        [Fact]
        public void TranslateConfigAndEngineParams()
        {
            Site.Login();
            Ok(Site.Post("TranslateConfig", F("Mode", "Baidu", "QPS", "100", "Status", "True")));
            Assert.Equal("100", Site.Db("select QPS from translateconfig"));
            Ok(Site.Post("TranslateParamConfig", F("Mode", "Baidu", "AppId", "standin", "Secret", "standin", "Comment", Tag)));
            Assert.Equal("1 " + Tag, Site.Db("select concat(count(*),' ',max(Comment)) from translateparamconfig where Mode='Baidu'"));
        }

        [Fact]
        public void SimplifiedTraditionalEntryAddEditDelete()
        {
            Site.Login();
            var word = "词" + Tag.Substring(12);
            Ok(Site.Post("SimplifiedAndTraditionalConversionAdd", F("DefaultValue", word, "TranslateLanguage", "Zh_Tw", "TranslateValue", "詞", "SortTime", "2026-01-01 00:00:00")));
            var id = Site.Db("select ID from simplifiedandtraditionalconversion where DefaultValue=@p0", word);
            // The list shows the Zh_Tw entry under its display name 繁体中文.
            Assert.Contains("繁体中文", Ok(Site.Post("SimplifiedAndTraditionalConversionList", F("page", "1")))["content"].ToString());
            // AddIP is read before the edit so the assertion below can show that the edit left it
            // unchanged.
            var addIp = Site.Db("select AddIP from simplifiedandtraditionalconversion where ID=@p0", id);
            // 只取表单里的字段：多传的 AddIP 不改，排序时间按日期读入
            Ok(Site.Post("SimplifiedAndTraditionalConversionEdit", F("id", id, "DefaultValue", word, "TranslateLanguage", "Zh_Tw", "TranslateValue", "詞2", "SortTime", "2026-01-02 03:04:05", "AddIP", "9.9.9.9")));
            Assert.Equal("詞2|2026-01-02 03:04:05|" + addIp, Site.Db("select concat(TranslateValue,'|',SortTime,'|',AddIP) from simplifiedandtraditionalconversion where ID=@p0", id));
            Ok(Site.Post("SimplifiedAndTraditionalConversionDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from simplifiedandtraditionalconversion where ID=@p0", id));
        }

        /// <summary>
        /// LanguageInfoStatus receives only the id and changes the stored status, so a language
        /// saved as True reads 0 afterwards, alongside the edited title.
        /// </summary>
        [Fact]
        public void LanguageAddEditStatusDelete()
        {
            Site.Login();
            var culture = "x" + Tag.Substring(12);
            Ok(Site.Post("LanguageInfoAdd", F("Title", "日本語", "CultureName", culture, "BaiduCultureName", "jp", "YoudaoCultureName", "ja", "Status", "True")));
            var id = Site.Db("select ID from languageinfo where CultureName=@p0", culture);
            Ok(Site.Post("LanguageInfoEdit", F("id", id, "Title", "日本語2", "CultureName", culture, "BaiduCultureName", "jp", "YoudaoCultureName", "ja", "Status", "True")));
            Ok(Site.Post("LanguageInfoStatus", F("id", id)));
            Assert.Equal("日本語2 0", Site.Db("select concat(Title,' ',Status) from languageinfo where ID=@p0", id));
            Ok(Site.Post("LanguageInfoDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from languageinfo where ID=@p0", id));
        }

        [Fact]
        public void LangCommandAddEditDelete()
        {
            Site.Login();
            Ok(Site.Post("LangCommandAdd", F("Command", "Cmd" + Tag, "Title", "命令")));
            var id = Site.Db("select ID from langcommand where Command=@p0", "Cmd" + Tag);
            Ok(Site.Post("LangCommandEdit", F("id", id, "Command", "Cmd" + Tag, "Title", "命令2")));
            // rp 100 asks for up to 100 commands on the first list page, where the edited title is
            // searched for.
            Assert.Contains("命令2", Ok(Site.Post("LangCommandList", F("page", "1", "rp", "100")))["content"].ToString());
            Ok(Site.Post("LangCommandDelete", F("id", id)));
            Assert.Equal("0", Site.Db("select count(*) from langcommand where ID=@p0", id));
        }

        /// <summary>
        /// Flags an HTML pack entry for translation and lets the scheduled TranslateTask process
        /// it. The test then checks that the markup is kept around the translated text and that a
        /// later manual edit overwrites the result.
        /// </summary>
        [Fact]
        public void LangPackEntryIsFlaggedAndTranslatedByTranslateTask()
        {
            Site.Login();
            // Enables translation with mode Baidu and QPS 100 before the task runs.
            Ok(Site.Post("TranslateConfig", F("Mode", "Baidu", "QPS", "100", "Status", "True")));
            Ok(Site.Post("LangCommandAdd", F("Command", "Pack" + Tag, "Title", "包")));
            var command = Site.Db("select ID from langcommand where Command=@p0", "Pack" + Tag);
            // The entry is added with isNeedTranslate False, so only LangPackCollectTranslate can
            // set the flag checked below.
            Ok(Site.Post("LangPackCollectAdd", F("LangCommandId", command, "Code", "html", "DefaultValue", "<p>你好</p>", "TranslateLanguage", "3", "TranslateValue", "<p>你好</p>", "isNeedTranslate", "False", "IsHtml", "True")));
            var id = Site.Db("select ID from langpackcollect where LangCommandId=@p0 and Code='html'", command);
            Ok(Site.Post("LangPackCollectTranslate", F("id", id)));
            Assert.Equal("True", Site.Db("select isNeedTranslate from langpackcollect where ID=@p0", id));
            // Waits until the task has cleared isNeedTranslate for this row.
            TranslateUntil("select count(*) from langpackcollect where isNeedTranslate=0 and ID=@p0", id);
            // The translated text arrives inside the original <p> tags, so only the inner text was
            // sent for translation.
            Assert.Equal("<p>[en] 你好</p>", Site.Db("select TranslateValue from langpackcollect where ID=@p0", id));
            Assert.Contains("[en]", Ok(Site.Post("LangPackCollectList", F("page", "1", "Code", "html")))["content"].ToString());
            Ok(Site.Post("LangPackCollectEdit", F("id", id, "LangCommandId", command, "Code", "html", "DefaultValue", "<p>你好</p>", "TranslateLanguage", "3", "TranslateValue", "<p>Hello</p>", "isNeedTranslate", "False", "IsHtml", "True")));
            Assert.Equal("<p>Hello</p>", Site.Db("select TranslateValue from langpackcollect where ID=@p0", id));
            Ok(Site.Post("LangPackCollectDelete", F("id", id)));
        }

        /// <summary>
        /// With a wrong engine secret the task cannot translate. The row keeps its original text
        /// and its flag, and its LastTime is moved past now, which is the condition TranslateUntil
        /// waits for.
        /// </summary>
        [Fact]
        public void WrongTranslateSecretLeavesTheEntryFlaggedForLater()
        {
            Site.Login();
            Ok(Site.Post("LangCommandAdd", F("Command", "Sign" + Tag, "Title", "签")));
            var command = Site.Db("select ID from langcommand where Command=@p0", "Sign" + Tag);
            Ok(Site.Post("LangPackCollectAdd", F("LangCommandId", command, "Code", "t", "DefaultValue", "你好", "TranslateLanguage", "3", "TranslateValue", "你好", "isNeedTranslate", "True", "IsHtml", "False")));
            var id = Site.Db("select ID from langpackcollect where LangCommandId=@p0 and Code='t'", command);
            try
            {
                Ok(Site.Post("TranslateParamConfig", F("Mode", "Baidu", "AppId", "standin", "Secret", "wrong", "Comment", "")));
                // Done once LastTime lies in the future, meaning the task has put this row off
                // after the failure.
                TranslateUntil("select count(*) from langpackcollect where LastTime>now() and ID=@p0", id);
            }
            finally
            {
                // Restores the working secret even if waiting throws, because the other pack
                // translation test needs it.
                Ok(Site.Post("TranslateParamConfig", F("Mode", "Baidu", "AppId", "standin", "Secret", "standin", "Comment", "")));
            }
            // 失败的行5分钟后再取，原文不变
            Assert.Equal("1 你好", Site.Db("select concat(isNeedTranslate,' ',TranslateValue) from langpackcollect where ID=@p0", id));
        }
    }
}
