/*
 * Renders the admin pages for county/district records: a searchable grid, an edit form and an add
 * form, each shown inside the management iframe. Every action first resolves the site from webId
 * through WebInfoManager and returns a 404 result when Check404 rejects it. It then builds a page
 * model, fills it with HTML from SystemUIHelper and collects the page's script tags in one
 * StringBuilder. The edit and add forms also wire the province dropdown to reload the city
 * dropdown from /api/web/getcityselect.
 */
using Lanravia;
using Lanravia.BLL;
using Lanravia.Controllers;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
namespace Lanravia.Controllers
{
    public partial class ManagerController : ManagerDefaultController
    {
		/// <summary>
        /// 县/区列表
        /// </summary>
        [HttpGet]
        [PageAdminValidate("AreaList", true, false)]
        [Description("县/区列表")]
        public ActionResult AreaList(long webId)
        {
            // Check404 decides whether the site is usable; a false result ends the request with
            // 404 before any model or script is built.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var listModel = new ListModel(webInfo, "县/区列表");
            // ToHtml returns a pair: Value is the grid markup and Key is the list of scripts the
            // grid needs, which is merged into the base required list below.
            var grid = SystemUIHelper.ToHtml(AreaManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            listModel.Content = new HtmlString(grid.Value);
            StringBuilder strScriptCss = new StringBuilder();
            // The iframe script is appended first, ahead of all library includes, and receives the
            // system URL of the "main" frame.
            strScriptCss.Append(ScriptHelper.GetInIframeScript(listModel.GetSysUrl("main")));
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(grid.Key)));
            listModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("List", listModel);
        }
		/// <summary>
        /// 编辑县/区
        /// </summary>
        [HttpGet]
        [PageAdminValidate("AreaEdit", true, false)]
        [Description("编辑县/区")]
        public ActionResult AreaEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "编辑县/区");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // id comes from the query string with 0 as its default; a lookup that returns null
            // takes the else branch.
            Area model = AreaManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                // The stored provinceId is handed to the validator so the form is built around the
                // record's own province, and SetPostFormValidator tags the form with the AreaEdit
                // action name.
                var origHtml = SystemUIHelper.ToSetHtml(AreaManager.GetFormValidator("1", model.provinceId).SetPostFormValidator("AreaEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(origHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            }
            else
            {
                // A missing record still renders a form, bound to an empty Area, so the page
                // layout and scripts are present before the not-found alert is appended.
                model = new Area();
                var otherHtml = SystemUIHelper.ToSetHtml(AreaManager.GetFormValidator("1", model.provinceId).SetPostFormValidator("AreaEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(otherHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(otherHtml.Key)));
                strScriptCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            // On each province change, bindselect refills #cityId from the city-select API,
            // sending the new provinceId and the currently chosen cityId, then calls renderForm.
            // Edit does not fire the change on load, so the initial city options are the ones the
            // validator built.
            strScriptCss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#provinceId", "change",
"bindselect(\"#cityId\",\"/api/web/getcityselect\",{\"provinceId\":$(this).find(\"option:selected\").val(),\"cityId\":$(\"#cityId\").find(\"option:selected\").val()},function(){renderForm();});", false)));
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
		/// <summary>
        /// 添加县/区
        /// </summary>
        [HttpGet]
        [PageAdminValidate("AreaAdd", true, false)]
        [Description("添加县/区")]
        public ActionResult AreaAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "添加县/区");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // lid from the query string preselects the province; for example ?lid=5 sets
            // provinceId to 5, which the validator receives, and 0 is used when lid is absent.
            int lid = GetHelper.GetInt("lid", 0);
            Area model = new Area();
            model.provinceId = lid;
            var origHtml = SystemUIHelper.ToSetHtml(AreaManager.GetFormValidator("1", model.provinceId).SetPostFormValidator("AreaAdd").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            addModel.FormItemList = new HtmlString(origHtml.Value);
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            // Unlike AreaEdit, the handler is fired once right after binding with
            // $('#provinceId').change(), so the city list for the preselected province is
            // requested as the page starts.
            strScriptCss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#provinceId", "change",
"bindselect(\"#cityId\",\"/api/web/getcityselect\",{\"provinceId\":$(this).find(\"option:selected\").val(),\"cityId\":$(\"#cityId\").find(\"option:selected\").val()},function(){renderForm();});", false) + "$('#provinceId').change();" + Environment.NewLine));
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
    }
}
