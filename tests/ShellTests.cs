/*
 * These tests drive the started site's admin shell over HTTP: the main page and menus, the
 * dashboard, profile and password edits, adding, editing and deleting sites, and the Web.config,
 * font, search and session settings. Saving a site or the configuration rewrites Web.config and
 * restarts the site. For this reason WaitFor polls until a route answers, and the Restarted
 * fixture waits for the login page again once the class has finished. Every test shares one site,
 * one database and the single login from Site. So tests that change rows, files or the stored
 * password put the old values back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;
using static Lanravia.Tests.Site;

namespace Lanravia.Tests
{
    /// <summary>
    /// xUnit creates one Restarted for the whole class and disposes it after the last test, so the
    /// wait happens once and not after every test.
    /// </summary>
    public class ShellTests : IClassFixture<ShellTests.Restarted>
    {
        /// <summary>保存站点与配置会改写 Web.config，站点随后重启：本类的测试结束后等它回来</summary>
        public class Restarted : IDisposable
        {
            public void Dispose()
            {
                // The pause lets the restart begin, so WaitFor does not get a 200 at once from the
                // site before it goes down.
                Thread.Sleep(3000);
                WaitFor("/admin/Manager/Login", 200);
            }
        }

        /// <summary>
        /// Uses SITE_DIR when it is set. Otherwise it uses the folder four levels above the test
        /// output directory, the same rule SiteDomain uses to find the site it copies.
        /// </summary>
        internal static readonly string SiteDir = Environment.GetEnvironmentVariable("SITE_DIR") ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>网站信息表单（开关按页面的做法全部提交）</summary>
        internal static Dictionary<string, string> SiteForm(params string[] kv)
        {
            // Every switch is sent the way the page sends it, because a missing key would not stay
            // at its stored value. Pairs given in kv then overwrite these defaults or add new
            // keys. For example, SiteForm("id", "2") keeps all of these and adds id.
            var form = F("Name", "后台管理系统", "YuMing", "", "Logo", "/logo.png", "MobileLogo", "/logo.png", "smtpName", "admin", "Title", "后台管理系统", "Theme", "default",
                "DefaultTextLanguage", "0", "Language", "0", "status", "true", "MainTranslate", "false", "MainMenuTranslate", "false", "ListSearchTranslate", "false",
                "ListButtonTranslate", "false", "ListGridTranslate", "false", "AddEditTranslate", "false", "AlertTranslate", "false");
            foreach (var item in F(kv)) form[item.Key] = item.Value;
            return form;
        }

        /// <summary>等到地址答出该状态码（站点重启后路由才生效）</summary>
        internal static bool WaitFor(string path, int status)
        {
            // Gives up after 120 tries with a one-second pause between them, which is about two
            // minutes plus request time. It returns false and does not throw, so callers must
            // assert on the result.
            for (int i = 0; i < 120; i++)
            {
                // A refused connection while the site restarts counts as a miss, just like a wrong
                // status code.
                try { if ((int)Site.Get(path).StatusCode == status) return true; } catch (Exception) { }
                Thread.Sleep(1000);
            }
            return false;
        }

        [Fact]
        public void ShellSwitchesUiClearsCacheAndUnlocks()
        {
            Site.Login();
            var main = Site.Get("/admin/Manager/Main").Content.ReadAsStringAsync().Result;
            Assert.Contains("/api/admin/ApiManager/SetSystemUI", main);
            // A UI type the site knows answers 1001, and an unknown type name answers 1000.
            Assert.Equal(1001, (int)Site.Post("SetSystemUI", F("UiType", "Lanravia.LayUIContext"))["errorNum"]);
            Assert.Equal(1000, (int)Site.Post("SetSystemUI", F("UiType", "Lanravia.NoSuchUI"))["errorNum"]);
            Assert.Equal(1001, (int)Site.Post("ClearCache")["errorNum"]);
            // The unlock password has to match the logged-in admin's password. A wrong one answers
            // 1002.
            Assert.True((bool)Site.Post("UnLock", F("userPass", "Admin@123"))["success"]);
            Assert.Equal(1002, (int)Site.Post("UnLock", F("userPass", "wrong"))["errorNum"]);
        }

        [Fact]
        public void LeftMenuGroupHeadersOpenNoPage()
        {
            Site.Login();
            var main = Site.Get("/admin/Manager/Main").Content.ReadAsStringAsync().Result;
            // Captures the href of each top-level menu item, marked by data-parent="0". Every such
            // header must only expand its group and never navigate to a page.
            var headers = System.Text.RegularExpressions.Regex.Matches(main, "data-parent=\"0\"><a href=\"([^\"]*)\"");
            Assert.NotEmpty(headers);
            foreach (System.Text.RegularExpressions.Match header in headers)
            {
                Assert.Equal("javascript:void(0);", header.Groups[1].Value);
            }
        }

        [Fact]
        public void DashboardShowsServerInfoWhateverTheActionCase()
        {
            Site.Login();
            var right = Site.Get("/admin/Manager/Right");
            Assert.Equal(200, (int)right.StatusCode);
            // The dashboard must show the server information text. The second request uses a
            // lower-case action name to show that routing does not depend on case.
            Assert.Contains("Mono", right.Content.ReadAsStringAsync().Result);
            Assert.Equal(200, (int)Site.Get("/admin/Manager/right").StatusCode);
        }

        [Fact]
        public void EditMsgNeedsTheOldPassword()
        {
            Site.Login();
            // UserPass and EqPass are left empty, so only the profile fields are changed.
            // YuserPass still has to be the current password.
            var form = F("UserName", "admin", "Name", "管理员壳", "Email", "admin@example.com", "ProfilePhoto", "/photo.png", "YuserPass", "wrong", "UserPass", "", "EqPass", "");
            // With a wrong old password the answer is 2003 and the name stays as it was.
            Assert.Equal(2003, (int)Site.Post("EditMsg", form)["errorNum"]);
            form["YuserPass"] = "Admin@123";
            var answer = Site.Post("EditMsg", form);
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            Assert.Equal("管理员壳", Site.Db("select Name from permissionsadmin where UserName='admin'"));
            // Puts the usual name back so later tests and runs see the same admin row.
            form["Name"] = "管理员";
            Assert.True((bool)Site.Post("EditMsg", form)["success"]);
        }

        [Fact]
        public void ComponentCheckRefusesWhatMonoCannotCreateAndActivateAnswers()
        {
            Site.Login();
            // A ProgID the runtime cannot create answers 1001. An empty name answers 1002.
            Assert.Equal(1001, (int)Site.Post("CheckComponents", F("name", "Scripting.FileSystemObject"))["errorNum"]);
            Assert.Equal(1002, (int)Site.Post("CheckComponents", F("name", ""))["errorNum"]);
            var activate = Newtonsoft.Json.Linq.JObject.Parse(Site.Get("/activate/activate").Content.ReadAsStringAsync().Result);
            Assert.Equal(1000, (int)Ok(activate)["errorNum"]);
        }

        [Fact]
        public void AddSiteRefusesBadDomainsAndPaths()
        {
            Site.Login();
            // A valid base form for copying only the menus of site 1, which each case below breaks
            // in one field.
            var form = SiteForm("CopyWebType", "仅菜单", "CopyWebInfoId", "1", "WebPath", "shellbad", "SysPath", "shellbad");
            form["YuMing"] = "a.com/b";
            // A YuMing containing a path part is refused with 10001.
            Assert.Equal(10001, (int)Site.Post("WebInfosAdd", form)["errorNum"]);
            form["YuMing"] = "";
            form["WebPath"] = "Manager";
            // A WebPath of "Manager" answers 10005, and "default" answers 10001.
            Assert.Equal(10005, (int)Site.Post("WebInfosAdd", form)["errorNum"]);
            form["WebPath"] = "default";
            Assert.Equal(10001, (int)Site.Post("WebInfosAdd", form)["errorNum"]);
            // The stored SysPath ends with a slash, so the check looks for 'shellbad/' to prove
            // that none of the three posts added a site.
            Assert.Equal("0", Site.Db("select count(*) from webinfo where SysPath='shellbad/'"));
        }

        [Fact]
        public void CurrentSiteEditsOnlyItself()
        {
            Site.Login();
            // This login may only edit its own site, id 1. Editing site 2 returns the permission
            // message.
            Assert.Equal("您没有权限进行该操作！", (string)Site.Post("WebInfoEdit", SiteForm("id", "2", "seoKeywords", "shell"))["showMessage"]);
            var answer = Site.Post("WebInfoEdit", SiteForm("id", "1", "seoKeywords", "shell"));
            Assert.True((bool)answer["success"], (string)answer["showMessage"]);
            Assert.Equal("shell", Site.Db("select seoKeywords from webinfo where ID=1"));
            // Saving site 1 writes the theme stylesheet named after its id.
            Assert.True(File.Exists(Path.Combine(SiteDir, "Content/manager/theme/theme_1.less")));
        }

        [Fact]
        public void WebConfigMovesTheUploadedFavicon()
        {
            Site.Login();
            // IPRedirectMode is empty on the first post so that its empty check is the first
            // failure reported.
            var form = F("Title", "后台管理系统", "Favicon", "", "IPRedirectMode", "", "DefaultPage", "index.html", "LangFrom", "False", "IsCheckIFrame", "False",
                "HttpsDomain", "", "CustomUrlRedirectMode", "None", "isDeBug", "False", "ShowTipsTime", "3", "IsJobLogMysql", "False");
            Assert.Equal("IPRedirectMode_onempty", (string)Site.Post("WebConfig", form)["errorCode"]);
            Directory.CreateDirectory(Path.Combine(SiteDir, "upload"));
            File.WriteAllText(Path.Combine(SiteDir, "upload/shell.ico"), "icon");
            form["IPRedirectMode"] = "Lanravia.DefaultIPRedirectRouter";
            // The favicon is given as a file already inside the upload folder.
            form["Favicon"] = "/upload/shell.ico";
            try
            {
                var answer = Site.Post("WebConfig", form);
                Assert.True((bool)answer["success"], (string)answer["showMessage"]);
                // Saving moves the uploaded file to favicon.ico in the site root, stores
                // "/favicon.ico", and removes the file from the upload folder.
                Assert.Equal("/favicon.ico", Site.Db("select Favicon from webconfig"));
                Assert.Equal("icon", File.ReadAllText(Path.Combine(SiteDir, "favicon.ico")));
                Assert.False(File.Exists(Path.Combine(SiteDir, "upload/shell.ico")));
            }
            finally
            {
                // Clears the setting and deletes both paths. File.Delete does not throw for a
                // missing file, so this works whether or not the move happened.
                form["Favicon"] = "";
                Site.Post("WebConfig", form);
                File.Delete(Path.Combine(SiteDir, "favicon.ico"));
                File.Delete(Path.Combine(SiteDir, "upload/shell.ico"));
            }
        }

        [Fact]
        public void FontConfigWritesFontCss()
        {
            Site.Login();
            // Only the WOFF2 and TTF paths are filled, so src must list exactly those two, in that
            // order.
            var form = F("FontName", "ShellFont", "FontWOFFPath", "", "FontWOFF2Path", "/f.woff2", "FontSVGPath", "", "FontTTFPath", "/f.ttf", "FontEOTPath", "", "BodyFontFamily", "ShellFont");
            Assert.True((bool)Site.Post("FontParamConfig", form)["success"]);
            var css = File.ReadAllText(Path.Combine(SiteDir, "Content/fonts/font.css"));
            Assert.Contains("font-family: 'ShellFont';", css);
            Assert.Contains("src:url('/f.woff2') format('woff2'),url('/f.ttf') format('truetype');", css);
            // Once the name, the paths and the body font are all empty, font.css must contain no
            // @font-face block at all.
            foreach (var key in new[] { "FontName", "FontWOFF2Path", "FontTTFPath", "BodyFontFamily" }) form[key] = "";
            Assert.True((bool)Site.Post("FontParamConfig", form)["success"]);
            Assert.DoesNotContain("@font-face", File.ReadAllText(Path.Combine(SiteDir, "Content/fonts/font.css")));
        }

        [Fact]
        public void SearchConfigSaves()
        {
            Site.Login();
            Assert.True((bool)Site.Post("SearchConfig", F("IsRecord", "false", "DefaultStatus", "true", "MinCount", "5"))["success"]);
            // IsRecord false is stored as 0, so concatenating it with MinCount gives "0 5".
            Assert.Equal("0 5", Site.Db("select concat(IsRecord,' ',MinCount) from searchconfig"));
            // Puts back IsRecord true and MinCount 0.
            Assert.True((bool)Site.Post("SearchConfig", F("IsRecord", "true", "DefaultStatus", "true", "MinCount", "0"))["success"]);
        }

        [Fact]
        public void AddedSiteGetsCopiesMenusAndRoutesUntilDeleted()
        {
            Site.Login();
            // Probe files in Views/default and Content/default show that adding a site copies the
            // default theme folders under the new WebPath.
            string views = Path.Combine(SiteDir, "Views"), content = Path.Combine(SiteDir, "Content");
            Directory.CreateDirectory(Path.Combine(views, "default"));
            Directory.CreateDirectory(Path.Combine(content, "default/css"));
            File.WriteAllText(Path.Combine(views, "default/ShellProbe.cshtml"), "probe");
            File.WriteAllText(Path.Combine(content, "default/css/shell.css"), "probe");
            try
            {
                var add = Site.Post("WebInfosAdd", SiteForm("CopyWebType", "复制内容", "CopyWebInfoId", "1", "Name", "壳站点", "WebPath", "shelltest", "SysPath", "shellsys"));
                Assert.True((bool)add["success"], (string)add["showMessage"]);
                // WebPath is stored with a trailing slash, so the lookup uses 'shelltest/'.
                var id = Site.Db("select ID from webinfo where WebPath='shelltest/'");
                Assert.True(File.Exists(Path.Combine(views, "shelltest/ShellProbe.cshtml")));
                Assert.True(File.Exists(Path.Combine(content, "shelltest/css/shell.css")));
                Assert.NotEqual("0", Site.Db("select count(*) from permissionsmenu where WebInfoId=@p0", id));
                // 添加后站点重启（改 Web.config 的时间），新网站的后台路由随之注册
                Assert.True(WaitFor("/shellsys/Manager/Right", 200));
                // 新网站的管理员同样能添加、修改
                Assert.Equal(200, (int)Site.Get("/shellsys/Manager/CountryAdd").StatusCode);
                Assert.Equal(200, (int)Site.Get("/shellsys/Manager/WebInfosEdit?id=" + id).StatusCode);
                Assert.Contains("壳站点", Site.Post("WebInfosList", F("page", "1"))["content"].ToString());
                Assert.True((bool)Site.Post("WebInfosEdit", SiteForm("id", id, "Name", "壳站点2", "Theme", "#123456"))["success"]);
                Assert.Equal("壳站点2", Site.Db("select Name from webinfo where ID=@p0", id));
                // Site 1 cannot be deleted and answers 3001.
                Assert.Equal(3001, (int)Site.Post("WebInfosDelete", F("id", "1"))["errorNum"]);
                // Deleting the new site removes its Views folder and its menu rows.
                Assert.True((bool)Site.Post("WebInfosDelete", F("id", id))["success"]);
                Assert.False(Directory.Exists(Path.Combine(views, "shelltest")));
                Assert.Equal("0", Site.Db("select count(*) from permissionsmenu where WebInfoId=@p0", id));
                // 删除后站点同样重启：等它重新答出登录页
                Thread.Sleep(3000);
                Assert.True(WaitFor("/admin/Manager/Login", 200));
                // Once the site is back after the restart, the new site's admin route no longer
                // exists.
                Assert.Equal(404, (int)Site.Get("/shellsys/Manager/Right").StatusCode);
            }
            finally
            {
                // Removes only the probe folders. The copied site's folders are removed by the
                // delete above.
                Directory.Delete(Path.Combine(views, "default"), true);
                Directory.Delete(Path.Combine(content, "default"), true);
            }
        }

        [Fact]
        public void EditPassChangesTheStoredPassword()
        {
            Site.Login();
            // A wrong old password answers 2003 and leaves the stored value unchanged.
            Assert.Equal(2003, (int)Site.Post("EditPass", F("YuserPass", "wrong", "UserPass", "Admin@1234", "EqPass", "Admin@1234"))["errorNum"]);
            // Keeps the stored password value so the finally block can write it back directly.
            var old = Site.Db("select UserPass from permissionsadmin where UserName='admin'");
            try
            {
                Assert.True((bool)Site.Post("EditPass", F("YuserPass", "Admin@123", "UserPass", "Admin@1234", "EqPass", "Admin@1234"))["success"]);
                Assert.NotEqual(old, Site.Db("select UserPass from permissionsadmin where UserName='admin'"));
                // 登录 Cookie 带着旧密码，改密后失效
                Assert.Equal(1004500, (int)Site.Post("WebInfosList", F("page", "1"))["errorNum"]);
            }
            finally
            {
                // Writing the old value straight into the row makes the existing cookie valid
                // again, as the request after the block shows.
                Site.Db("update permissionsadmin set UserPass=@p0 where UserName='admin'", old);
            }
            Assert.True((bool)Site.Post("WebInfosList", F("page", "1"))["success"]);
        }

        [Fact]
        public void SessionConfigNeedsSessionOrCookieAndSingleLoginEndsLogins()
        {
            Site.Login();
            // The form turns off both session and cookie login, which the site refuses.
            var form = F("IsSession", "false", "SessionInfoExpires", "30", "IsCookies", "false", "CookieInfoExpires", "1440", "IsSecure", "false",
                "IsAdminSigle", "false", "IsUserSigle", "false", "UserLoginUrl", "/admin/Manager/Login");
            Assert.False((bool)Site.Post("SessionCookieConfig", form)["success"]);
            form["IsSession"] = form["IsCookies"] = "true";
            Assert.True((bool)Site.Post("SessionCookieConfig", form)["success"]);
            // The stored expiry is still 30 because only the switches changed.
            Assert.Equal("30", Site.Db("select SessionInfoExpires from sessioncookieconfig"));
            // Turning on IsAdminSigle ends the current login on save. The expiry is changed as
            // well so this save writes a different row.
            form["IsAdminSigle"] = "true";
            form["SessionInfoExpires"] = "20";
            Assert.True((bool)Site.Post("SessionCookieConfig", form)["success"]);
            try
            {
                // 开启管理员单点登录时清掉已有登录
                Assert.Equal(1004500, (int)Site.Post("WebInfosList", F("page", "1"))["errorNum"]);
            }
            finally
            {
                // 站点会话里还存着旧登录（会话先于 Cookie 检查）：换个会话再登录
                Site.Cookies.Add(new Uri(Site.Url), new System.Net.Cookie("ASP.NET_SessionId", "none", "/"));
                // Relogin clears the login flag and gets a fresh cookie. Single login is then
                // switched off again with that new login.
                Site.Relogin();
                form["IsAdminSigle"] = "false";
                Assert.True((bool)Site.Post("SessionCookieConfig", form)["success"]);
            }
        }
    }
}
