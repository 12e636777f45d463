/*
 * GET actions of the admin back office for administrators, operation logs, permission menus,
 * organization structure and roles, plus the signed-in admin's own password and profile pages.
 * Every action takes the same path: look up the site by webId from cache, stop with a 404 result
 * when Check404 rejects it, build a ListModel or AddModel, render a grid or a form through the
 * matching manager and SystemUIHelper, then gather script and CSS text into ScriptCss before
 * returning the shared "List" or "Add" view. Each render call returns the markup together with the
 * scripts that markup needs, and both are used. Edit actions load a record by the "id" value, and
 * add actions for tree data read a parent id from "lid".
 */
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Lanravia.BLL;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 权限
    /// </summary>
    public partial class ManagerController : ManagerDefaultController
    {



        #region 权限管理

        #region 管理员管理

        /// <summary>
        /// 管理员列表
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsAdminList",true,false)]
        [System.ComponentModel.Description("管理员管理")]
        public ActionResult PermissionsAdminList(long webId)
        {
            // The site record drives everything below: its language and translation tables
            // localize the grid, and it is passed into the page model. When Check404 returns
            // false, the action ends here with HttpNotFoundResult and no model or markup is built.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            ListModel model = new ListModel(webInfo, "管理员管理", "", "");
            // The admin grid is localized with five site tables (language, search, buttons, grid,
            // alerts) before rendering. ToHtml returns a pair: Key holds the scripts the generated
            // grid needs and Value holds the HTML placed into Content.
            KeyValuePair<MyDictionary<string, ScriptType>, string> gridhtml = SystemUIHelper.ToHtml(PermissionsAdminManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            model.Content = new HtmlString(gridhtml.Value);
            //加载css、js
            StringBuilder text = new StringBuilder();
            // The in-iframe script for the "main" system URL is appended first, so it comes before
            // every script path added afterwards in ScriptCss.
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The base required script list is combined with the grid's own script entries from
            // gridhtml.Key, and GetScriptPath turns the combined list into text. Dropping the Key
            // here would render grid markup without the scripts it reported needing.
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(gridhtml.Key)));
            model.ScriptCss = new HtmlString(text.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 管理员编辑
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsAdminEdit",true,false)]
        [System.ComponentModel.Description("管理员配置")]
        public ActionResult PermissionsAdminEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            AddModel model = new AddModel(webInfo, "管理员配置", "", "");
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The record id comes from GetHelper.GetLong with a default of 0. When no admin is
            // returned (null), the else branch renders an empty form and a not-found alert instead
            // of failing.
            PermissionsAdmin permissionsadmin = PermissionsAdminManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (permissionsadmin != null)
            {
                // The password is blanked on the loaded object before binding, so the stored
                // password value is never written into the edit form and the field starts empty.
                permissionsadmin.UserPass = "";
                // The form's second argument comes from the admin's role via CheckSystem, and the
                // third is false, where PermissionsAdminAdd passes false and true. The form posts
                // back to "PermissionsAdminEdit".
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetFormValidator("1", permissionsadmin.PermissionsRole.CheckSystem(), false).SetPostFormValidator("PermissionsAdminEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsadmin);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            }
            else
            {
                // A fresh admin object lets the same form still render, so the page keeps its full
                // layout while the alert below reports the missing record.
                permissionsadmin = new PermissionsAdmin();
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetFormValidator("1", permissionsadmin.PermissionsRole.CheckSystem(), false).SetPostFormValidator("PermissionsAdminEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsadmin);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
                // The not-found alert is appended last, after the form's script paths, and the
                // page still returns normally through the "Add" view.
                text.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            // Edit and add pages share the "Add" view; only the model title, the bound object and
            // the post target differ.
            return View("Add", model);
        }

        /// <summary>
        /// 管理员添加
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsAdminAdd",true,false)]
        [System.ComponentModel.Description("添加管理员")]
        public ActionResult PermissionsAdminAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            AddModel model = new AddModel(webInfo, "添加管理员", "", "");
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // A new admin always starts from an empty object; only the profile photo gets a
            // default image path so the form shows a picture from the start.
            PermissionsAdmin permissionsadmin = new PermissionsAdmin();
            permissionsadmin.ProfilePhoto = "/Scripts/images/adminPhoto.png";
            // The role flag is fixed to false here because no role exists yet, and the third
            // argument is true, the opposite of the edit page. The form posts to
            // "PermissionsAdminAdd".
            KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetFormValidator("1", false, true).SetPostFormValidator("PermissionsAdminAdd", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsadmin);
            model.FormItemList = new HtmlString(formhtml.Value);
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns> 
        [HttpGet]
        [PageAdminValidate("EditPass",true,false)]
        [System.ComponentModel.Description("修改密码")]
        public ActionResult EditPass(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            AddModel model = new AddModel(webInfo, "修改密码", "", "");

            StringBuilder scripttext = new StringBuilder();
            scripttext.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The account comes from the signed-in principal rather than from a request id, so
            // this page only ever edits the caller's own password.
            var adminuserinfo = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Both the principal and its UserModel must be present; if either is null, the else
            // branch shows an empty form with a not-found alert.
            if (adminuserinfo != null && adminuserinfo.UserModel != null)
            {
                // Only display fields (email, name, photo, user name) are copied from the
                // signed-in admin into the edit message object. The three password fields are set
                // to empty strings so no password value reaches the form.
                var admin = new PermissionsAdminManager.PermissionsAdminEditMsg()
                {
                    UserPass = "",
                    EqPass = "",
                    YuserPass = "",
                    Email = adminuserinfo.UserModel.Email,
                    Name = adminuserinfo.UserModel.Name,
                    ProfilePhoto = adminuserinfo.UserModel.ProfilePhoto,
                    UserName = adminuserinfo.UserModel.UserName
                };
                // The password form comes from GetEditPass and posts to "EditPass"; its scripts
                // are merged into the base list the same way as on the other pages.
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetEditPass("1").SetPostFormValidator("EditPass", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), admin);
                model.FormItemList = new HtmlString(formhtml.Value);
                scripttext.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            }
            else
            {
                // An empty edit message object keeps the form renderable when no signed-in admin
                // could be read.
                PermissionsAdminManager.PermissionsAdminEditMsg admin = new PermissionsAdminManager.PermissionsAdminEditMsg();
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetEditPass("1").SetPostFormValidator("EditPass", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), admin);
                model.FormItemList = new HtmlString(formhtml.Value);
                scripttext.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
                // The not-found alert follows the form scripts, as on the other edit pages.
                scripttext.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            //加载css、js
            model.ScriptCss = new HtmlString(scripttext.ToString());
            return View("Add", model);
        }
        /// <summary>
        /// 修改资料
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns> 
        [HttpGet]
        [PageAdminValidate("EditMsg",true,false)]
        [System.ComponentModel.Description("修改资料")]
        public ActionResult EditMsg(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            AddModel model = new AddModel(webInfo, "修改资料", "", "");

            StringBuilder scripttext = new StringBuilder();
            scripttext.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // Like EditPass, the profile page works only on the signed-in admin taken from the
            // principal, never on an id from the request.
            var adminuserinfo = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (adminuserinfo != null && adminuserinfo.UserModel != null)
            {
                // The same display fields are copied and the password fields blanked, so this page
                // and EditPass bind identical data and differ only in the form definition.
                var admin = new PermissionsAdminManager.PermissionsAdminEditMsg()
                {
                    UserPass = "",
                    EqPass = "",
                    YuserPass = "",
                    Email = adminuserinfo.UserModel.Email,
                    Name = adminuserinfo.UserModel.Name,
                    ProfilePhoto = adminuserinfo.UserModel.ProfilePhoto,
                    UserName = adminuserinfo.UserModel.UserName
                };
                // The form comes from GetEditMsg instead of GetEditPass and posts to "EditMsg".
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetEditMsg("1").SetPostFormValidator("EditMsg", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), admin);
                model.FormItemList = new HtmlString(formhtml.Value);
                scripttext.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            }
            else
            {
                // Without a principal or its UserModel, an empty object is bound and the alert
                // below is added.
                PermissionsAdminManager.PermissionsAdminEditMsg admin = new PermissionsAdminManager.PermissionsAdminEditMsg();
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsAdminManager.GetEditMsg("1").SetPostFormValidator("EditMsg", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), admin);
                model.FormItemList = new HtmlString(formhtml.Value);
                scripttext.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
                // The not-found alert is appended after the form's script paths.
                scripttext.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            //加载css、js
            model.ScriptCss = new HtmlString(scripttext.ToString());
            return View("Add", model);
        }
        #endregion

        #region 操作日志管理
        /// <summary>
        /// 操作日志列表
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsLogList",true,false)]
        [System.ComponentModel.Description("操作日志管理")]
        public ActionResult PermissionsLogList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            ListModel model = new ListModel(webInfo, "操作日志管理", "", "");

            // The operation log page is list-only; the grid comes from PermissionsLogManager with
            // the same five localization tables as the other lists.
            KeyValuePair<MyDictionary<string, ScriptType>, string> gridhtml = SystemUIHelper.ToHtml(PermissionsLogManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            model.Content = new HtmlString(gridhtml.Value);
            //加载css、js
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The log grid's script needs are merged into the base required list before the paths
            // are written.
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(gridhtml.Key)));
            model.ScriptCss = new HtmlString(text.ToString());
            return View("List", model);
        }
        #endregion

        #region 权限菜单管理
        /// <summary>
        /// 权限菜单列表
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsMenuList",true,false)]
        [System.ComponentModel.Description("权限菜单配置")]
        public ActionResult PermissionsMenuList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            ListModel model = new ListModel(webInfo, "权限菜单配置", "", "");

            // The menu grid comes from PermissionsMenuManager and is rendered and localized the
            // same way as the admin list.
            KeyValuePair<MyDictionary<string, ScriptType>, string> gridhtml = SystemUIHelper.ToHtml(PermissionsMenuManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            model.Content = new HtmlString(gridhtml.Value);
            //加载css、js
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The menu grid's own scripts from gridhtml.Key are combined with the base required
            // list.
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(gridhtml.Key)));
            model.ScriptCss = new HtmlString(text.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 权限菜单编辑
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsMenuEdit",true,false)]
        [System.ComponentModel.Description("权限菜单配置")]
        public ActionResult PermissionsMenuEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            AddModel model = new AddModel(webInfo, "权限菜单配置", "", "");
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The menu is looked up by the "id" value, default 0.
            PermissionsMenu permissionsmenu = PermissionsMenuManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // A menu is only shown when it belongs to the requested site: a record whose WebInfoId
            // differs from webId is treated exactly like a missing one and ends in the empty form
            // with the not-found alert.
            if (permissionsmenu != null && permissionsmenu.WebInfoId == webId)
            {
                // Every backslash in IconCode is replaced with "--" before the object is bound to
                // the form; for example "ab\cd" becomes "ab--cd". The change is made on the loaded
                // object and is what the form displays.
                permissionsmenu.IconCode = permissionsmenu.IconCode.Replace("\\", "--");
                // The form is built for the menu's own WebInfoId, which equals webId after the
                // check above, with the third argument false, as on other edit pages.
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsMenuManager.GetFormValidator(permissionsmenu.WebInfoId, "1", false).SetPostFormValidator("PermissionsMenuEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsmenu);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            }
            else
            {
                permissionsmenu = new PermissionsMenu();
                // A new menu object carries no site id, so webId from the route is passed to build
                // the form instead.
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsMenuManager.GetFormValidator(webId, "1", false).SetPostFormValidator("PermissionsMenuEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsmenu);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
                // The not-found alert is appended after the form scripts.
                text.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }

        /// <summary>
        /// 权限菜单添加
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsMenuAdd",true,false)]
        [System.ComponentModel.Description("权限菜单配置")]
        public ActionResult PermissionsMenuAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            AddModel model = new AddModel(webInfo, "权限菜单配置", "", "");
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The parent id is read from "lid", default 0, so adding without "lid" gives a new
            // menu with ParentId 0.
            long lastid = GetHelper.GetLong("lid", 0);
            PermissionsMenu permissionsmenu = new PermissionsMenu();
            permissionsmenu.ParentId = lastid;
            // The add form uses the requested site id and passes true as the third argument, where
            // the edit page passes false, and it posts to "PermissionsMenuAdd".
            KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsMenuManager.GetFormValidator(webId, "1", true).SetPostFormValidator("PermissionsMenuAdd", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsmenu);
            model.FormItemList = new HtmlString(formhtml.Value);
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }
        #endregion

        #region 组织结构管理
        /// <summary>
        /// 组织结构列表
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsOrganizationList",true,false)]
        [System.ComponentModel.Description("查看组织结构")]
        public ActionResult PermissionsOrganizationList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            ListModel model = new ListModel(webInfo, "查看组织结构", "", "");

            // The organization grid comes from PermissionsOrganizationManager with the same
            // localization tables as the other lists.
            KeyValuePair<MyDictionary<string, ScriptType>, string> gridhtml = SystemUIHelper.ToHtml(PermissionsOrganizationManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            model.Content = new HtmlString(gridhtml.Value);
            //加载css、js
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The organization grid's script needs are merged with the base required list.
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(gridhtml.Key)));
            model.ScriptCss = new HtmlString(text.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 组织结构编辑
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsOrganizationEdit",true,false)]
        [System.ComponentModel.Description("修改组织结构")]
        public ActionResult PermissionsOrganizationEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            AddModel model = new AddModel(webInfo, "修改组织结构", "", "");

            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The organization is loaded by the "id" value, default 0; a null result leads to the
            // empty form plus alert below.
            PermissionsOrganization permissionsorganization = PermissionsOrganizationManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (permissionsorganization != null)
            {
                // The organization form takes only the "1" argument and is the same definition the
                // add page uses; only the post target differs, "PermissionsOrganizationEdit" here.
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsOrganizationManager.GetFormValidator("1").SetPostFormValidator("PermissionsOrganizationEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsorganization);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            }
            else
            {
                // A fresh organization object keeps the form renderable when the record was not
                // found.
                permissionsorganization = new PermissionsOrganization();
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsOrganizationManager.GetFormValidator("1").SetPostFormValidator("PermissionsOrganizationEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsorganization);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
                // The not-found alert is appended last.
                text.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }

        /// <summary>
        /// 组织结构添加
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsOrganizationAdd",true,false)]
        [System.ComponentModel.Description("添加组织结构")]
        public ActionResult PermissionsOrganizationAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            AddModel model = new AddModel(webInfo, "添加组织结构", "", "");

            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The parent id is read from "lid", default 0, and set on the new organization, so a
            // missing "lid" gives a ParentId of 0.
            long lastid = GetHelper.GetLong("lid", 0);
            PermissionsOrganization permissionsorganization = new PermissionsOrganization();
            permissionsorganization.ParentId = lastid;
            // The add form posts to "PermissionsOrganizationAdd" and otherwise matches the edit
            // form.
            KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsOrganizationManager.GetFormValidator("1").SetPostFormValidator("PermissionsOrganizationAdd", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsorganization);
            model.FormItemList = new HtmlString(formhtml.Value);
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }
        #endregion

        #region 角色管理
        /// <summary>
        /// 权限角色列表
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsRoleList",true,false)]
        [System.ComponentModel.Description("角色管理")]
        public ActionResult PermissionsRoleList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            ListModel model = new ListModel(webInfo, "角色管理", "", "");
            // The role grid comes from PermissionsRoleManager and is localized like the other list
            // pages.
            KeyValuePair<MyDictionary<string, ScriptType>, string> gridhtml = SystemUIHelper.ToHtml(PermissionsRoleManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            model.Content = new HtmlString(gridhtml.Value);
            //加载css、js
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The role grid's own scripts are merged into the base required list.
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(gridhtml.Key)));
            model.ScriptCss = new HtmlString(text.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 角色配置编辑
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsRoleEdit",true,false)]
        [System.ComponentModel.Description("角色配置")]
        public ActionResult PermissionsRoleEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            AddModel model = new AddModel(webInfo, "角色配置", "", "");
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The role is loaded by the "id" value, default 0; null leads to the empty form with
            // the alert.
            PermissionsRole permissionsrole = PermissionsRoleManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (permissionsrole != null)
            {
                // The second form argument is true only for the role whose ID is exactly 1:
                // loading id 1 passes true, while id 5 passes false.
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsRoleManager.GetFormValidator("1", permissionsrole.ID == 1).SetPostFormValidator("PermissionsRoleEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsrole);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            }
            else
            {
                permissionsrole = new PermissionsRole();
                // A missing role renders the form with false as the second argument, the same as a
                // role other than ID 1.
                KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsRoleManager.GetFormValidator("1", false).SetPostFormValidator("PermissionsRoleEdit", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsrole);
                model.FormItemList = new HtmlString(formhtml.Value);
                text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
                // The not-found alert is appended after the form's script paths.
                text.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }

        /// <summary>
        /// 角色配置添加
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("PermissionsRoleAdd",true,false)]
        [System.ComponentModel.Description("添加角色")]
        public ActionResult PermissionsRoleAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();

            AddModel model = new AddModel(webInfo, "添加角色", "", "");
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            PermissionsRole permissionsrole = new PermissionsRole();
            // A new role always gets false as the second argument, so the ID 1 case can only arise
            // on the edit page.
            KeyValuePair<MyDictionary<string, ScriptType>, string> formhtml = SystemUIHelper.ToSetHtml(PermissionsRoleManager.GetFormValidator("1", false).SetPostFormValidator("PermissionsRoleAdd", "", "", "", false, "", "", true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate), permissionsrole);
            model.FormItemList = new HtmlString(formhtml.Value);
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formhtml.Key)));
            //加载css、js
            model.ScriptCss = new HtmlString(text.ToString());
            return View("Add", model);
        }
        #endregion
        #endregion

    }
}
