/*
 * Admin GET actions that render list and add/edit pages for cloud storage files, cloud storage
 * monitors, client-id bans and IP bans, plus the view models for the login, main and right-hand
 * pages. Each action loads the site by webId and returns 404 when WebInfoManager.Check404 rejects
 * it. It then builds either a grid, shown with the shared "List" view, or a form, shown with the
 * shared "Add" view, through the entity's manager class. Script and CSS markup is added in a fixed
 * order: the iframe script, then the script paths the grid or form asks for, then any
 * page-specific jQuery. The two ban editors also hide the unblock-time field while the ban type is
 * Forever.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Lanravia.BLL;
using System.Collections.Generic;
using System.Linq;
using Lanravia.Models;
using Lanravia.Enum;
using System.Text;
using MyDictionary = System.Collections.Generic.Dictionary<string, Lanravia.Enum.ScriptType>;
using System.ComponentModel;
namespace Lanravia.Controllers
{
    /// <summary>
    /// 后台管理
    /// </summary>
    public partial class ManagerController : ManagerDefaultController
    {
		/// <summary>
        /// 编辑云存储文件
        /// </summary> 
		/// <returns></returns>
        [HttpGet]
        [PageAdminValidate("OssStorageEdit", true, false)]
        [Description("编辑云存储文件")]
        public ActionResult OssStorageEdit(long webId)
        {
            // Site settings come from the cache by webId; the language and translation tables used
            // below are read from this object.
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            // When Check404 returns false for the site, nothing else is built and the request ends
            // as 404 Not Found.
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "编辑云存储文件");
            StringBuilder jscriptcss = new StringBuilder();
            // The iframe script is built from this site's system "main" URL and is appended first,
            // so it comes before every other script added later.
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // The record id is read from the "id" value, not from a parameter; a missing id falls
            // back to 0, and a null result takes the not-found branch.
            var model = OssStorageManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                // Validator "1" is given OssStorageEdit as its post target and localized to the
                // site; ToSetHtml returns a pair whose Value is the form HTML filled from the
                // model and whose Key lists the scripts that form needs.
                var kv = SystemUIHelper.ToSetHtml(OssStorageManager.GetFormValidator("1").SetPostFormValidator("OssStorageEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                // The form's own scripts are merged into the standard required list with
                // Lanravia_AddRangeOrCover, and GetScriptPath turns the result into the markup
                // appended here.
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            }
            else
            {
                // With no stored record, an empty OssStorage still drives the form, so the page
                // keeps its layout and only the alert below tells the user the record was missing.
                model = new OssStorage();
                var kv = SystemUIHelper.ToSetHtml(OssStorageManager.GetFormValidator("1").SetPostFormValidator("OssStorageEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
                // The not-found alert is appended after the form scripts; the trailing newline
                // keeps it apart from any script text added later.
                jscriptcss.Append(ScriptHelper.GetJqueryScript(@"Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            // ScriptCss is wrapped in HtmlString so the view writes it without HTML encoding.
            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
            // The shared "Add" view renders both add and edit pages; only the model contents
            // differ.
            return View("Add", ModelAdd);
        }
		/// <summary>
        /// 云存储监控列表
        /// </summary> 
		/// <returns></returns>
        [HttpGet]
        [PageAdminValidate("OssStorageMonitorList", true, false)]
        [Description("云存储监控列表")]
        public ActionResult OssStorageMonitorList(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            // List pages use ListModel instead of AddModel, and the grid markup goes into Content
            // rather than FormItemList.
            var ModelList = new ListModel(w, "云存储监控列表");

         // The grid is localized with the site's language and its search, button, grid and alert
         // translation tables; kv.Value is the grid markup and kv.Key the scripts the grid needs.
         var kv = SystemUIHelper.ToHtml(OssStorageMonitorManager.GetGrid().SetLanguage(w.Language, w.ListSearchTranslate, w.ListButtonTranslate, w.ListGridTranslate, w.AlertTranslate));

            ModelList.Content = new HtmlString(kv.Value);

            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelList.GetSysUrl("main")));
            jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            ModelList.ScriptCss = new HtmlString(jscriptcss.ToString());
            // Monitor lists and storage pages share the generic "List" view; only the grid
            // differs.
            return View("List", ModelList);
        }
		/// <summary>
        /// 编辑云存储监控
        /// </summary> 
		/// <returns></returns>
        [HttpGet]
        [PageAdminValidate("OssStorageMonitorEdit", true, false)]
        [Description("编辑云存储监控")]
        public ActionResult OssStorageMonitorEdit(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "编辑云存储监控");
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // Same lookup as the storage editor: the id comes from the "id" value, defaults to 0,
            // and a null result means the record was not found.
            var model = OssStorageMonitorManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                var kv = SystemUIHelper.ToSetHtml(OssStorageMonitorManager.GetFormValidator("1").SetPostFormValidator("OssStorageMonitorEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            }
            else
            {
                // With no record found, a blank OssStorageMonitor fills the form and the not-found
                // alert is appended after its scripts.
                model = new OssStorageMonitor();
                var kv = SystemUIHelper.ToSetHtml(OssStorageMonitorManager.GetFormValidator("1").SetPostFormValidator("OssStorageMonitorEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
                jscriptcss.Append(ScriptHelper.GetJqueryScript(@"Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
           
            // Both branches end here, so the view is rendered even when the record is missing.
            return View("Add", ModelAdd);
        }
		/// <summary>
        /// 添加云存储监控
        /// </summary> 
		/// <returns></returns>
        [HttpGet]
        [PageAdminValidate("OssStorageMonitorAdd", true, false)]
        [Description("添加云存储监控")]
        public ActionResult OssStorageMonitorAdd(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "添加云存储监控");
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // Add always starts from a new OssStorageMonitor, so it reads no id and has no
            // not-found branch.
            var model = new OssStorageMonitor();
            // The only difference from the edit form setup is the post target name,
            // OssStorageMonitorAdd.
            var kv = SystemUIHelper.ToSetHtml(OssStorageMonitorManager.GetFormValidator("1").SetPostFormValidator("OssStorageMonitorAdd").SetLanguage(w.Language, w.AddEditTranslate), model);
            ModelAdd.FormItemList = new HtmlString(kv.Value);
            jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("Add", ModelAdd);
        }
        /// <summary>
        /// 客户端安全管理
        /// </summary> 
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PageClientIdSecurityList", true, false)]
        [Description("客户端安全管理")]
        public ActionResult PageClientIdSecurityList(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }
            // Client-id bans follow the same list pattern as the storage pages, with
            // PageClientIdSecurityManager supplying the grid.
            var ModelList = new ListModel(w, "客户端安全管理");
            var kv = SystemUIHelper.ToHtml(PageClientIdSecurityManager.GetGrid().SetLanguage(w.Language, w.ListSearchTranslate, w.ListButtonTranslate, w.ListGridTranslate, w.AlertTranslate));
            ModelList.Content = new HtmlString(kv.Value);
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelList.GetSysUrl("main")));
            jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            ModelList.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("List", ModelList);
        }
        /// <summary>
        /// 客户端安全管理
        /// </summary> 
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PageClientIdSecurityEdit", true, false)]
        [Description("客户端安全管理")]
        public ActionResult PageClientIdSecurityEdit(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "客户端安全管理");
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // A null lookup result, such as for id 0, leads to the blank form with the not-found
            // alert.
            var model = PageClientIdSecurityManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                var kv = SystemUIHelper.ToSetHtml(PageClientIdSecurityManager.GetFormValidator("1").SetPostFormValidator("PageClientIdSecurityEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            }
            else
            {
                // The empty PageClientIdSecurity also gets the ban-type handler added after this
                // branch.
                model = new PageClientIdSecurity();
                var kv = SystemUIHelper.ToSetHtml(PageClientIdSecurityManager.GetFormValidator("1").SetPostFormValidator("PageClientIdSecurityEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
                jscriptcss.Append(ScriptHelper.GetJqueryScript(@"Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            // Binds a change handler on #banType: if the selected value equals the name of
            // BanType.Forever, #deblockingTime_liparent is hidden, otherwise shown. The trailing
            // $('#banType').change() runs it once at load, so the field's first visibility matches
            // the loaded ban type. With Forever selected the unblock-time row starts hidden; any
            // other type shows it. This runs after both branches, so the blank not-found form gets
            // it too.
            jscriptcss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#banType", "change", "if($(this).find(\"option:selected\").val()=='" + BanType.Forever.ToString() + "'){" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').hide();" + System.Environment.NewLine
                            + "}else{" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').show();" + System.Environment.NewLine
                             + "}" + System.Environment.NewLine) + ";$('#banType').change();" + System.Environment.NewLine));

            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("Add", ModelAdd);
        }
        /// <summary>
        /// 客户端安全管理
        /// </summary> 
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PageClientIdSecurityAdd", true, false)]
        [Description("客户端安全管理")]
        public ActionResult PageClientIdSecurityAdd(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "客户端安全管理");
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // New records start empty; the ban-type toggle below sets the unblock-time row from
            // whatever option the form first shows selected.
            var model = new PageClientIdSecurity();
            var kv = SystemUIHelper.ToSetHtml(PageClientIdSecurityManager.GetFormValidator("1").SetPostFormValidator("PageClientIdSecurityAdd").SetLanguage(w.Language, w.AddEditTranslate), model);
            ModelAdd.FormItemList = new HtmlString(kv.Value);
            jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            // Same Forever toggle as the edit page, appended after the form scripts so jQuery and
            // the form markup are set up before it binds.
            jscriptcss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#banType", "change", "if($(this).find(\"option:selected\").val()=='" + BanType.Forever.ToString() + "'){" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').hide();" + System.Environment.NewLine
                            + "}else{" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').show();" + System.Environment.NewLine
                             + "}" + System.Environment.NewLine) + ";$('#banType').change();" + System.Environment.NewLine));

            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("Add", ModelAdd);
        }
        /// <summary>
        /// IP安全管理
        /// </summary> 
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PageIpSecurityList", true, false)]
        [Description("IP安全管理")]
        public ActionResult PageIpSecurityList(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }
            var ModelList = new ListModel(w, "IP安全管理");
            // IP bans use the same grid pattern, with PageIpSecurityManager supplying the grid.
            var kv = SystemUIHelper.ToHtml(PageIpSecurityManager.GetGrid().SetLanguage(w.Language, w.ListSearchTranslate, w.ListButtonTranslate, w.ListGridTranslate, w.AlertTranslate));
            ModelList.Content = new HtmlString(kv.Value);
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelList.GetSysUrl("main")));
            jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            ModelList.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("List", ModelList);
        }
        /// <summary>
        /// IP安全管理
        /// </summary> 
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PageIpSecurityEdit", true, false)]
        [Description("IP安全管理")]
        public ActionResult PageIpSecurityEdit(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "IP安全管理");
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // Missing or unknown ids give a null model and the blank not-found form.
            var model = PageIpSecurityManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                var kv = SystemUIHelper.ToSetHtml(PageIpSecurityManager.GetFormValidator("1").SetPostFormValidator("PageIpSecurityEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            }
            else
            {
                model = new PageIpSecurity();
                var kv = SystemUIHelper.ToSetHtml(PageIpSecurityManager.GetFormValidator("1").SetPostFormValidator("PageIpSecurityEdit").SetLanguage(w.Language, w.AddEditTranslate), model);
                ModelAdd.FormItemList = new HtmlString(kv.Value);
                jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
                jscriptcss.Append(ScriptHelper.GetJqueryScript(@"Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            // Same ban-type toggle as the client-id editor: Forever hides
            // #deblockingTime_liparent, and the initial change() call sets its starting state.
            jscriptcss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#banType", "change", "if($(this).find(\"option:selected\").val()=='" + BanType.Forever.ToString() + "'){" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').hide();" + System.Environment.NewLine
                            + "}else{" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').show();" + System.Environment.NewLine
                             + "}" + System.Environment.NewLine) + ";$('#banType').change();" + System.Environment.NewLine));
            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("Add", ModelAdd);
        }
        /// <summary>
        /// IP安全管理
        /// </summary> 
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PageIpSecurityAdd", true, false)]
        [Description("IP安全管理")]
        public ActionResult PageIpSecurityAdd(long webId)
        {
            WebInfo w = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(w))
            {
                return HttpNotFound();
            }

            var ModelAdd = new AddModel(w, "IP安全管理");
            StringBuilder jscriptcss = new StringBuilder();
            jscriptcss.Append(ScriptHelper.GetInIframeScript(ModelAdd.GetSysUrl("main")));
            // Add always starts from a new PageIpSecurity, with post target PageIpSecurityAdd.
            var model = new PageIpSecurity();
            var kv = SystemUIHelper.ToSetHtml(PageIpSecurityManager.GetFormValidator("1").SetPostFormValidator("PageIpSecurityAdd").SetLanguage(w.Language, w.AddEditTranslate), model);
            ModelAdd.FormItemList = new HtmlString(kv.Value);
            jscriptcss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(kv.Key)));
            // The toggle comes after the form scripts, as on the other ban pages.
            jscriptcss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#banType", "change", "if($(this).find(\"option:selected\").val()=='" + BanType.Forever.ToString() + "'){" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').hide();" + System.Environment.NewLine
                            + "}else{" + System.Environment.NewLine
                            + "$('#deblockingTime_liparent').show();" + System.Environment.NewLine
                             + "}" + System.Environment.NewLine) + ";$('#banType').change();" + System.Environment.NewLine));
            ModelAdd.ScriptCss = new HtmlString(jscriptcss.ToString());
            return View("Add", ModelAdd);
        }
	}

    public partial class ManagerController :ManagerDefaultController
    {
      /// <summary>
      /// View model for the login page; both constructors only pass their arguments to PublicModel,
      /// and FormHtml holds the login form markup as a string.
      /// </summary>
      public class LoginModel:PublicModel
        {
            public LoginModel(WebInfo w):base(w)
            {
                
            }

            public LoginModel(WebInfo w, string title, string key = "", string des = "")
                : base(w, title, key, des)
            {

            }
            public string FormHtml
            {
                set;get;
            }
        }
        /// <summary>
        /// View model for the main frame: user display fields, the left menu items, HtmlString
        /// blocks for the UI and the skin, and the current site.
        /// </summary>
        public class MainModel:PublicModel
        {
            public MainModel(WebInfo w):base(w)
            {
                
            }

            public MainModel(WebInfo w, string title, string key = "", string des = "")
                : base(w, title, key, des)
            {

            }
            public string Name
            {
                get;set;
            }
            public string ProfilePhoto
            {
                get;set;
            }
            /// <summary>
            /// 权限控制
            /// </summary>
            public string PermissionsRoleName
            {
                get;set;
            }
            /// <summary>
            /// Menu entries for the left panel, as a list of PermissionsMenuItem objects.
            /// </summary>
            public IList<PermissionsMenuItem> LeftContent
            {
                set;get;
            }
      
      
            /// <summary>
            /// The HtmlString properties are written unencoded by the view, unlike the plain string
            /// properties above.
            /// </summary>
            public HtmlString UIContent
            {
                set;get;
            }
            public HtmlString SkinContent 
            {
                set;get;
            }
            public WebInfo CurrentWebInfo
            {
                set;get;
            }
        }
        /// <summary>
        /// View model for the right-hand pane, with the welcome text, the user name and the role
        /// name.
        /// </summary>
        public class RightModel:PublicModel
        {
            public RightModel(WebInfo w):base(w)
            {
                
            }

            public RightModel(WebInfo w, string title, string key = "", string des = "")
                : base(w, title, key, des)
            {

            }
			public string Welcome
            {
                get;set;
            }
            public string Name
            {
                get;set;
            }
            public string PermissionsRoleName
            {
                get;set;
            }
        }
    }
}
