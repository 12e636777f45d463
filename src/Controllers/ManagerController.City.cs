/*
 * Serves the admin pages for city records: a grid list, an edit form and an add form, all shown
 * inside the management iframe. Each action resolves the site from webId and returns 404 when
 * WebInfoManager.Check404 rejects it, then fills a ListModel or AddModel with HTML from
 * SystemUIHelper. Script tags are collected in a StringBuilder in a fixed order: iframe script,
 * required includes, then any alert. Unlike the area forms, no province-to-city dropdown script is
 * attached here.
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
        /// 城市列表
        /// </summary>
        [HttpGet]
        [PageAdminValidate("CityList", true, false)]
        [Description("城市列表")]
        public ActionResult CityList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var listModel = new ListModel(webInfo, "城市列表");
            // SetLanguage passes the site's language and its search, button, grid and alert
            // translations so the grid text matches the site; grid.Key lists extra scripts and
            // grid.Value is the markup.
            var grid = SystemUIHelper.ToHtml(CityManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            listModel.Content = new HtmlString(grid.Value);
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(listModel.GetSysUrl("main")));
            // Lanravia_AddRangeOrCover merges the grid's scripts into the base list from
            // GetRequiredScriptList(true) before GetScriptPath turns the list into include tags.
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(grid.Key )));
            listModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("List", listModel);
        }
		/// <summary>
        /// 编辑城市
        /// </summary>
        [HttpGet]
        [PageAdminValidate("CityEdit", true, false)]
        [Description("编辑城市")]
        public ActionResult CityEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "编辑城市");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // id defaults to 0 when not in the query string; a null result from GetModelbyId takes
            // the not-found branch.
            Lanravia.Models.City model = CityManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                // The form is built from the loaded city so its fields show current values, and
                // SetPostFormValidator names CityEdit as the post target.
                var origHtml = SystemUIHelper.ToSetHtml(CityManager.GetFormValidator().SetPostFormValidator("CityEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(origHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            }
            else
            {
                // For an unknown id the page still gets a blank city form and its scripts, and the
                // alert script is appended last so it comes after those includes.
                model = new Lanravia.Models.City();
                var otherHtml = SystemUIHelper.ToSetHtml(CityManager.GetFormValidator().SetPostFormValidator("CityEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(otherHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(otherHtml.Key)));
                strScriptCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
		/// <summary>
        /// 添加城市
        /// </summary>
        [HttpGet]
        [PageAdminValidate("CityAdd", true, false)]
        [Description("添加城市")]
        public ActionResult CityAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "添加城市");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // lid presets provinceId on the new city, e.g. ?lid=12 yields a form with province 12;
            // without lid the value is 0.
            int lid = GetHelper.GetInt("lid", 0);
            Lanravia.Models.City model = new Lanravia.Models.City();
            model.provinceId = lid;
            var origHtml = SystemUIHelper.ToSetHtml(CityManager.GetFormValidator().SetPostFormValidator("CityAdd").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            addModel.FormItemList = new HtmlString(origHtml.Value);
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
    }
}
