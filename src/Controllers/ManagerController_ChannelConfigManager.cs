/*
 * Renders the admin pages for channel settings, channel types and channel type parameters, each
 * with a list page, an edit page and an add page. Every action first resolves the site from webId
 * and returns a 404 result when Check404 rejects it. It then fills either a ListModel with grid
 * HTML or an AddModel with form HTML. Scripts are assembled in a fixed order: the iframe script
 * built from the site's "main" URL, then the shared required script list merged with whatever the
 * grid or form reported. Edit pages load the row named by the id query value; when no usable row
 * comes back they still render the form over a blank model and append an alert that goes back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lanravia.Models;
using System.Collections.Generic;
using Lanravia.BLL;
using Lanravia.Enum;
using System.Text;

namespace Lanravia.Controllers
{
    public partial class ManagerController
    {
        /// <summary>
        /// Lists the channel settings of the site. The grid is built from webId and translated with
        /// the site's search, button, grid and alert texts before it is turned into HTML.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "ChannelConfigList", ShowLog = true, HasValidate = false)]
        [Description("栏目设置列表")]
        public ActionResult ChannelConfigList(long webId)
        {
            // The site record drives everything that follows: language, translation tables and the
            // system URL all come from it.
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            // When Check404 reports false the action stops here with a 404, and no model or script
            // is built.
            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new ListModel(webinfo, "栏目设置列表", "", "");

            // ToHtml yields a pair: Value holds the grid markup placed in Content, and Key holds
            // the script names the grid needs, which are used below.
            var tagGrid = ChannelConfigManager.GetGrid(webId).SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(tagGrid.Value);

            var strScript = new StringBuilder();
            // The iframe script is appended first, so it precedes the script include tags in
            // ScriptCss. It is built from the site's "main" system URL.
            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The grid's own scripts are merged into the shared required list by
            // Lanravia_AddRangeOrCover before the include tags are generated, so one set of tags
            // serves both.
            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(tagGrid.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            // The view is named relatively, so it is found through MVC's view lookup for this
            // controller; the JobSchedule pages reach the List view by full path instead.
            return View("List", model);
        }
        
        /// <summary>
        /// Shows the edit form for one channel setting, chosen by the id query value.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "ChannelConfigEdit", ShowLog = true, HasValidate = false)]
        [Description("栏目设置配置")]
        public ActionResult ChannelConfigEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "栏目设置配置", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            // When the id query value is absent, the default 0 is passed to GetModelbyId like any
            // other id.
            var rowId = GetHelper.GetLong("id", 0);
            // The row is accepted only when it exists and its WebInfoChannelTypeId, converted to a
            // string, is a key in the dictionary returned for this site. For example, an id of 12
            // must match the key "12"; a row whose channel type is not in that dictionary falls
            // into the not-found branch.
            var viewmodel = ChannelConfigManager.GetModelbyId(rowId);

            // 只能修改本站栏目类型（或默认栏目类型）下的字段
            if (viewmodel != null && ChannelConfigManager.GetWebInfoChannelType(webId).ContainsKey(viewmodel.WebInfoChannelTypeId.ToString()))
            {
                //表单验证绑定
                var editFormValidator = ChannelConfigManager.GetFormValidator(webId, "1");

                //post默认值验证，或者分支方法绑定
                editFormValidator.SetPostFormValidator("ChannelConfigEdit");

                //绑定多语言
                editFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);

                // ToSetHtml fills the form fields from the loaded row. Its Value is the markup and
                // its Key is the list of scripts the form needs.
                var dicFormValidator = SystemUIHelper.ToSetHtml(editFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));
            }
            else
            {
                // A blank ChannelConfig keeps the form renderable with empty fields, so the page
                // still loads beneath the alert added below.
                viewmodel = new ChannelConfig();

                //表单验证绑定
                var notfoundFormValidator = ChannelConfigManager.GetFormValidator(webId, "1");

                //post默认值验证，或者分支方法绑定
                notfoundFormValidator.SetPostFormValidator("ChannelConfigEdit");

                //绑定多语言
                notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
                var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

                // Appended after the include tags, this alert is the only sign on the page that
                // the id did not resolve to a usable row.
                strScript.Append(ScriptHelper.GetJqueryScript(
                    "Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            // ScriptCss is set once, after both branches, so it carries the not-found alert
            // whenever that branch ran.
            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }

        /// <summary>
        /// Renders an empty channel setting form. No id is read, and no check is made beyond the
        /// 404 test on the site.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "ChannelConfigAdd", ShowLog = true, HasValidate = false)]
        [Description("添加栏目设置")]
        public ActionResult ChannelConfigAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "添加栏目设置", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));



            // A new ChannelConfig supplies the empty field values for the form.
            var viewmodel = new ChannelConfig();


            //表单验证绑定
            var notfoundFormValidator = ChannelConfigManager.GetFormValidator(webId, "1");

            //post默认值验证，或者分支方法绑定
            notfoundFormValidator.SetPostFormValidator("ChannelConfigAdd");

            //绑定多语言
            notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
            // The validator is built as on the edit page and differs only in the name passed to
            // SetPostFormValidator.
            var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

            model.FormItemList = new HtmlString(dicFormValidator.Value);

            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }

        /// <summary>
        /// Lists channel types. Unlike the other grids here, GetGrid takes no webId, so this call
        /// does not scope the list by site.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "WebInfoChannelTypeList", ShowLog = true, HasValidate = false)]
        [Description("栏目类型设置")]
        public ActionResult WebInfoChannelTypeList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new ListModel(webinfo, "栏目类型设置", "", "");

            var tagGrid = WebInfoChannelTypeManager.GetGrid().SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(tagGrid.Value);

            var strScript = new StringBuilder();
            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(tagGrid.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("List", model);
        }

        /// <summary>
        /// Shows the edit form for one channel type. The row is accepted only when its
        /// TargetWebInfoId equals the id GetRealChannelTypeWebId returns for this site.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "WebInfoChannelTypeEdit", ShowLog = true, HasValidate = false)]
        [Description("栏目类型配置")]
        public ActionResult WebInfoChannelTypeEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "栏目类型配置", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            var rowId = GetHelper.GetLong("id", 0);
            // For example, if GetRealChannelTypeWebId(5) returns 1, a row with TargetWebInfoId 1
            // is editable from site 5. A row with TargetWebInfoId 5 takes the not-found branch.
            var viewmodel = WebInfoChannelTypeManager.GetModelbyId(rowId);

            if (viewmodel != null && viewmodel.TargetWebInfoId == WebInfoManager.GetRealChannelTypeWebId(webId))
            {
                // These four flags are forced to false on the loaded row before rendering, so the
                // edit form always shows them as false whatever the stored values are.
                viewmodel.IsSetSystemMenu = false;
                viewmodel.IsSetArticleParam = false;
                viewmodel.IsSetArticleAbout = false;
                viewmodel.IsStandAloneChannel = false;
                //表单验证绑定
                var editFormValidator = WebInfoChannelTypeManager.GetFormValidator(webId, "1");

                //post默认值验证，或者分支方法绑定
                editFormValidator.SetPostFormValidator("WebInfoChannelTypeEdit");

                //绑定多语言
                editFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);

                var dicFormValidator = SystemUIHelper.ToSetHtml(editFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));
            }
            else
            {
                // Uses the same blank-form fallback as the channel setting edit page; rows of a
                // non-matching site land here too.
                viewmodel = new WebInfoChannelType();

                //表单验证绑定
                var notfoundFormValidator = WebInfoChannelTypeManager.GetFormValidator(webId, "1");

                //post默认值验证，或者分支方法绑定
                notfoundFormValidator.SetPostFormValidator("WebInfoChannelTypeEdit");

                //绑定多语言
                notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
                var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

                strScript.Append(ScriptHelper.GetJqueryScript(
                    "Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }

        /// <summary>
        /// Renders an empty channel type form for a new entry, with no id or site check.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "WebInfoChannelTypeAdd", ShowLog = true, HasValidate = false)]
        [Description("添加栏目类型")]
        public ActionResult WebInfoChannelTypeAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "添加栏目类型", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));



            var viewmodel = new WebInfoChannelType();


            //表单验证绑定
            var notfoundFormValidator = WebInfoChannelTypeManager.GetFormValidator(webId, "1");

            //post默认值验证，或者分支方法绑定
            notfoundFormValidator.SetPostFormValidator("WebInfoChannelTypeAdd");

            //绑定多语言
            notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
            var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

            model.FormItemList = new HtmlString(dicFormValidator.Value);

            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }

        /// <summary>
        /// Lists channel type parameters, with the grid built from webId.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "WebInfoChannelTypeListList", ShowLog = true, HasValidate = false)]
        [Description("栏目类型参数设置")]
        public ActionResult WebInfoChannelTypeListList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new ListModel(webinfo, "栏目类型参数设置", "", "");

            var tagGrid = WebInfoChannelTypeListManager.GetGrid(webId).SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(tagGrid.Value);

            var strScript = new StringBuilder();
            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(tagGrid.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("List", model);
        }

        /// <summary>
        /// Shows the edit form for one channel type parameter.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "WebInfoChannelTypeListEdit", ShowLog = true, HasValidate = false)]
        [Description("栏目类型参数配置")]
        public ActionResult WebInfoChannelTypeListEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "栏目类型参数配置", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            var rowId = GetHelper.GetLong("id", 0);
            // The site scoping is handed to the lookup itself: the real channel type site id goes
            // in with the row id, and only a null result leads to the not-found branch.
            var viewmodel = WebInfoChannelTypeListManager.GetModelbyId(rowId, WebInfoManager.GetRealChannelTypeWebId(webId));

            if (viewmodel != null)
            {
                //表单验证绑定
                var editFormValidator = WebInfoChannelTypeListManager.GetFormValidator(webId, "1");

                //post默认值验证，或者分支方法绑定
                editFormValidator.SetPostFormValidator("WebInfoChannelTypeListEdit");

                //绑定多语言
                editFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);

                var dicFormValidator = SystemUIHelper.ToSetHtml(editFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));
            }
            else
            {
                // A blank WebInfoChannelTypeList keeps the form renderable beneath the alert.
                viewmodel = new WebInfoChannelTypeList();

                //表单验证绑定
                var notfoundFormValidator = WebInfoChannelTypeListManager.GetFormValidator(webId, "1");

                //post默认值验证，或者分支方法绑定
                notfoundFormValidator.SetPostFormValidator("WebInfoChannelTypeListEdit");

                //绑定多语言
                notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
                var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

                strScript.Append(ScriptHelper.GetJqueryScript(
                    "Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }

        /// <summary>
        /// Renders an empty channel type parameter form, optionally tied to a parent channel type.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "WebInfoChannelTypeListAdd", ShowLog = true, HasValidate = false)]
        [Description("添加栏目类型参数")]
        public ActionResult WebInfoChannelTypeListAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "添加栏目类型参数", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));



            var viewmodel = new WebInfoChannelTypeList();
            // The lid query value preselects the parent channel type. For example, ?lid=8 sets
            // WebInfoChannelTypeId to 8, and an absent lid leaves the default 0.
            viewmodel.WebInfoChannelTypeId = GetHelper.GetLong("lid", 0);

            //表单验证绑定
            var notfoundFormValidator = WebInfoChannelTypeListManager.GetFormValidator(webId, "1");

            //post默认值验证，或者分支方法绑定
            notfoundFormValidator.SetPostFormValidator("WebInfoChannelTypeListAdd");

            //绑定多语言
            notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
            // The form is filled from this prefilled model, so it opens with WebInfoChannelTypeId
            // already set.
            var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

            model.FormItemList = new HtmlString(dicFormValidator.Value);

            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }
    }
}
