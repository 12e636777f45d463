/*
 * Builds the admin dashboard page for one site. It loads the site by id and returns 404 when the
 * check fails, then fills a RightModel and the ViewBag with welcome text, server facts, client
 * browser and IP details, and two timings. A Right view under the current UI folder is used when
 * that file exists; otherwise the default "Right" view is rendered.
 */
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Mvc;
namespace Lanravia.Controllers
{

    public partial class ManagerController : ManagerDefaultController
    {
        [HttpGet]
        [PageAdminValidate]
        [Description("后台首页")]
        public ActionResult Right(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            // Stops before any config or model work, so a missing or rejected site gets a plain
            // 404.
            if (WebInfoManager.Check404(webInfo) == false)
            {
                return new HttpNotFoundResult();
            }
            WebConfig webConfig = WebConfigManager.GetConfigByCache();
            RightModel model = new RightModel(webInfo, webConfig.Title);

            StringBuilder css = new StringBuilder();
            css.Append(ScriptHelper.GetInIframeScript(CommonMvc.GetItemSysWebUrl("Manager", "main")));
            // The stylesheet URL ends with the ticks of the config's LastTime, so the URL changes
            // whenever that time changes and browsers fetch a fresh copy instead of a cached one.
            css.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddOrCover("/content/manager/" + SystemUIHelper.GetUIFolder() + "/css/right.css?t=" + webConfig.LastTime.Ticks.ToString(), ScriptType.css)));
            model.ScriptCss = new HtmlString(css.ToString());
            #region 欢迎信息
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // With no signed-in principal or user model, Welcome stays unset; otherwise the
            // localized text is followed by the user's ExTime and ExIp.
            if (admin != null && admin.UserModel != null)
            {
                model.Welcome = LangHelper.GetLang(webInfo.Language, "Manager_Right_UI", "welcomeText", "欢迎登录！上次登录：", webInfo.MainTranslate) + admin.UserModel.ExTime.ToString("yyyy-MM-dd HH:mm:ss") + "  " + admin.UserModel.ExIp;
            }
            #endregion
            var test = TimeHelper.Now;


            #region 赋值服务相关
            ViewBag.ServerName = SystemUtils.GetMachineName();
            // IsShowIPAddress also controls the client address lookup below; when it is off, a
            // loopback placeholder is shown instead of the real server IP.
            if (webConfig.IsShowIPAddress)
            {
                ViewBag.ServerIp = IPAddressHelper.GetServiceIP().Item1;
            }
            else
            {
                ViewBag.ServerIp = "127.0.0.1";
            }
            ViewBag.Server_Domain_Name = IPUrlHelper.GetServiceHost();
            ViewBag.Https = Request.IsSecureConnection ? "HTTPS" : "HTTP";
            // Joins all four parts of the runtime version as Major.Minor.Build.Revision.
            ViewBag.ServerNet = System.Environment.Version.Major + "." + System.Environment.Version.Minor + "." + System.Environment.Version.Build + "." + System.Environment.Version.Revision;
            ViewBag.ServerMs = SystemUtils.GetOSVersion().ToString();
            ViewBag.RuntimeFramework = SystemUtils.GetNETFrameworkVersion().ToString();
            ViewBag.UsedMemory = NumberHelper.GetSizeDisplayName(SystemUtils.GetUsedMemoryBytes());
            ViewBag.ServerLan = System.Globalization.CultureInfo.InstalledUICulture.EnglishName;
            ViewBag.ServerCurrentPath = IPUrlHelper.GetCurrentPage();
            #endregion


            #region 赋值客户端相关
            ViewBag.ClientTime = new HtmlString(ScriptHelper.GetScriptTime());
            ViewBag.ClientUrl = IPUrlHelper.GetUrl();
            var Browser = new Lanravia.UserAgent.UserAgent(Request.UserAgent);
            ViewBag.ClientName = Browser.Browser.Name;
            ViewBag.ClientVersion = Browser.Browser.Version;
            ViewBag.ClientMajor = Browser.Browser.Major.ToString();
            ViewBag.ClientOSName = Browser.OS.Name;
            ViewBag.ClientOSVersion = Browser.OS.Version;

            ViewBag.ClientIP = IPUrlHelper.GetIP();
            if (webConfig.IsShowIPAddress)
                ViewBag.ClientIPAddress = IPAddressHelper.GetAddressFromIp(ViewBag.ClientIP);
            else
                ViewBag.ClientIPAddress = "";
            #endregion
            var test1 = TimeHelper.Now;
            // Elapsed milliseconds between the two marks, shown on the page as the runtime.
            ViewBag.runtime = TimeHelper.DateDiffMilliseconds(test1, test).ToString();

            #region 测试性能
            var test2 = TimeHelper.Now;
            int result = 0;

            // Fixed busy loop of ten million additions; its elapsed time, stored as testl1000,
            // gives a rough CPU speed figure.
            for (int i = 1; i <= 10000000; i++)
            {
                result = result + i;
            }
            DateTime time322 = TimeHelper.Now;
            ViewBag.testl1000 = (time322 - test2).TotalMilliseconds.ToString();
            ViewBag.ServerTime = TimeHelper.FormatTime(TimeHelper.Now);
            #endregion

            // The {0} slot takes the UI folder name, so a themed view replaces the default one
            // only when its file exists.
            string pagePath = "~/Views/Manager/{0}/Right.cshtml";
            if (FileHelper.IsExist(string.Format(pagePath, SystemUIHelper.GetUIFolder())))
            {
                return View(string.Format(pagePath, SystemUIHelper.GetUIFolder()), model);
            }
            return View("Right", model);
        }

    }
}
