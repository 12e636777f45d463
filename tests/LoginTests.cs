/*
 * Covers the login flow. A wrong captcha or password gives errorNum 1002. SiteDomain.Login returns
 * an array holding "True", then the error code, then the shell URL. After logout the country list
 * answers 1004500, and Site.Relogin restores the session for later tests.
 */
using System.Collections.Generic;
using Xunit;

namespace Lanravia.Tests
{
    public class LoginTests
    {
        [Fact]
        public void WrongCaptchaIsRefused()
        {
            // The captcha image is fetched first, so a code exists under adminlogin_checkCode for
            // #### to be checked against.
            Assert.Equal(200, (int)Site.Get("/Handler/ValidateCode?name=adminlogin_checkCode").StatusCode);
            var answer = Site.Post("Login", new Dictionary<string, string> { { "userName", "admin" }, { "userPass", "Admin@123" }, { "adminlogin_checkCode", "####" } });
            Assert.Equal(1002, (int)answer["errorNum"]);
        }

        [Fact]
        public void CaptchaAndPasswordGiveTheShell()
        {
            var answer = SiteDomain.Instance.Login("admin", "Admin@123", true);
            Assert.Equal("True", answer[0]);
            Assert.Equal("/admin/Manager/main", answer[2]);
            Assert.Equal("1002", SiteDomain.Instance.Login("admin", "wrong", true)[1]);
        }

        [Fact]
        public void ShellListsTheSeededMenuAndLogoutEndsTheLogin()
        {
            Site.Login();
            var main = Site.Get("/admin/Manager/Main").Content.ReadAsStringAsync().Result;
            Assert.Contains("/admin/Manager/CountryList", main);
            Assert.Contains("/admin/Manager/JobScheduleList", main);
            Assert.Equal(200, (int)Site.Get("/admin/Manager/LoginOut").StatusCode);
            Assert.Equal(1004500, (int)Site.Post("CountryList", new Dictionary<string, string> { { "page", "1" } })["errorNum"]);
            Site.Relogin();
        }
    }
}
