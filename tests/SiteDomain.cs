/*
 * This class builds a copy of the site in the temp folder once per test process: Web.config, the
 * bin DLLs, the fonts and this test assembly. ASP.NET's ApplicationHost then hosts that copy, and
 * the SiteDomain it returns is a proxy whose methods run inside the site's own domain. Each call
 * first builds a new HttpContext with an in-process session, so site code that reads
 * HttpContext.Current or Session finds a request. Login uses that session to draw the captcha,
 * read its code back and pass it to the API login. Results come back as plain strings or
 * serializable values across the domain boundary.
 */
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
                // 只建一次站点副本
                lock (typeof(SiteDomain))
                if (instance == null)
                {
                    // 站点副本：Web.config 与 bin/（含本测试程序集），由 ASP.NET 的 ApplicationHost 承载
                    string site = Environment.GetEnvironmentVariable("SITE_DIR") ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
                    // The copy folder is named after the last segment of the site path.
                    // TrimEnd('/') stops a trailing slash from producing an empty name, so
                    // ".../lanravia/" gives "lanravia-tests-lanravia".
                    string copy = Path.Combine(Path.GetTempPath(), "lanravia-tests-" + Path.GetFileName(site.TrimEnd('/')));
                    Directory.CreateDirectory(Path.Combine(copy, "bin"));
                    // Files are overwritten, so a second run refreshes a copy left over from an
                    // earlier run.
                    File.Copy(Path.Combine(site, "Web.config"), Path.Combine(copy, "Web.config"), true);
                    foreach (var file in Directory.GetFiles(Path.Combine(site, "bin"), "*.dll"))
                        File.Copy(file, Path.Combine(copy, "bin", Path.GetFileName(file)), true);
                    Directory.CreateDirectory(Path.Combine(copy, "Content", "fonts"));
                    // Only the .TTF files in Content/fonts are copied.
                    foreach (var file in Directory.GetFiles(Path.Combine(site, "Content", "fonts"), "*.TTF"))
                        File.Copy(file, Path.Combine(copy, "Content", "fonts", Path.GetFileName(file)), true);
                    // 站点按 Lanravia*.dll 扫描类型，本测试程序集也在其中：连同它引用的 xunit 一起复制
                    foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "xunit*.dll"))
                        File.Copy(file, Path.Combine(copy, "bin", Path.GetFileName(file)), true);
                    // CreateApplicationHost loads SiteDomain inside the new domain, so the
                    // assembly that declares it must be in the copy's bin folder.
                    File.Copy(typeof(SiteDomain).Assembly.Location, Path.Combine(copy, "bin", Path.GetFileName(typeof(SiteDomain).Assembly.Location)), true);
                    instance = (SiteDomain)ApplicationHost.CreateApplicationHost(typeof(SiteDomain), "/", copy);
                }
                return instance;
            }
        }

        /// <summary>一个带会话的请求上下文</summary>
        private static HttpContext NewContext()
        {
            // The worker request names an API page with an empty query and writes its output to a
            // StringWriter that nothing reads.
            var context = new HttpContext(new SimpleWorkerRequest("admin/ApiManager/Login", "", new StringWriter()));
            // A fresh, empty, writable in-process session with a 20-minute timeout, so nothing
            // stored in one call is seen by the next.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return context;
        }

        /// <summary>在站点的应用程序域里运行一段站点代码（静态 lambda，结果须可序列化），每次用新的数据上下文</summary>
        public object Run(Func<string, object> code, string arg = null)
        {
            // The context is built before the code runs so that HttpContext.Current is set while
            // it runs.
            NewContext();
            return code(arg);
        }

        /// <summary>验证码图片 + 登录接口：返回 (成功, 跳转地址或消息, 登录 Cookie)</summary>
        public string[] Login(string userName, string userPass, bool rightCode)
        {
            var context = NewContext();
            // 验证码绘图经 fontconfig，并发会使测试进程崩溃
            lock (typeof(SiteDomain)) new PublicController().ValidateCode("adminlogin_checkCode");
            var code = VerificationCodeHelper.GetCode("adminlogin_checkCodecode");
            // When rightCode is false, a "#" in front of the real code makes the captcha check
            // fail.
            var result = new ApiManagerController().Login(1, new ApiManagerController.LoginModel { userName = userName, userPass = userPass, adminlogin_checkCode = rightCode ? code : "#" + code });
            var cookie = context.Response.Cookies["T_AdminLogin_Cookies"];
            // The location is read by reflection because content's type is not known here. If it
            // is missing, Convert.ToString gives "", and the cookie value is null when the login
            // set none.
            return new[] { result.success.ToString(), result.errorNum.ToString(), Convert.ToString(result.content?.GetType().GetProperty("location")?.GetValue(result.content)), cookie?.Value };
        }
    }
}
