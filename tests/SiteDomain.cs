using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Lanravia.Controllers;

namespace Lanravia.Tests
{
    /// <summary>
    /// The site's own code run in an application domain hosted by ASP.NET as the web server hosts it (Web.config, bin/),
    /// for what a test can only reach in-process: the captcha code held in the session.
    /// </summary>
    public class SiteDomain : MarshalByRefObject
    {
        private static SiteDomain instance;

        public static SiteDomain Instance
        {
            get
            {
                // 各测试类并行取用：只建一次站点副本
                lock (typeof(SiteDomain))
                if (instance == null)
                {
                    // 站点副本：Web.config 与 bin/（含本测试程序集），由 ASP.NET 的 ApplicationHost 承载
                    string site = Environment.GetEnvironmentVariable("SITE_DIR") ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
                    string copy = Path.Combine(Path.GetTempPath(), "lanravia-tests-site");
                    Directory.CreateDirectory(Path.Combine(copy, "bin"));
                    File.Copy(Path.Combine(site, "Web.config"), Path.Combine(copy, "Web.config"), true);
                    foreach (var file in Directory.GetFiles(Path.Combine(site, "bin"), "*.dll"))
                        File.Copy(file, Path.Combine(copy, "bin", Path.GetFileName(file)), true);
                    File.Copy(typeof(SiteDomain).Assembly.Location, Path.Combine(copy, "bin", Path.GetFileName(typeof(SiteDomain).Assembly.Location)), true);
                    instance = (SiteDomain)ApplicationHost.CreateApplicationHost(typeof(SiteDomain), "/", copy);
                }
                return instance;
            }
        }

        /// <summary>一个带会话的请求上下文</summary>
        private static HttpContext NewContext()
        {
            var context = new HttpContext(new SimpleWorkerRequest("admin/ApiManager/Login", "", new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return context;
        }

        /// <summary>验证码图片 + 登录接口：返回 (成功, 跳转地址或消息, 登录 Cookie)</summary>
        public string[] Login(string userName, string userPass, bool rightCode)
        {
            var context = NewContext();
            // 验证码绘图经 fontconfig，并发会使测试进程崩溃
            lock (typeof(SiteDomain)) new PublicController().ValidateCode("adminlogin_checkCode");
            var code = VerificationCodeHelper.GetCode("adminlogin_checkCodecode");
            var result = new ApiManagerController().Login(1, new ApiManagerController.LoginModel { userName = userName, userPass = userPass, adminlogin_checkCode = rightCode ? code : "#" + code });
            var cookie = context.Response.Cookies["T_AdminLogin_Cookies"];
            return new[] { result.success.ToString(), result.errorNum.ToString(), Convert.ToString(result.content?.GetType().GetProperty("location")?.GetValue(result.content)), cookie?.Value };
        }
    }
}
