/*
 * Provides the admin list, edit and add pages for country/region records in the management iframe.
 * Every action resolves the site from webId, stops with a 404 result when Check404 fails, and then
 * fills a page model with HTML and script tags that SystemUIHelper produces from CountryManager's
 * grid or form validator. The edit page falls back to an empty form plus an error alert when the
 * id matches no record, and the add page starts from a blank Country with no query values applied.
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
        /// 国家/地区列表
        /// </summary>
        [HttpGet]
        [PageAdminValidate("CountryList", true, false)]
        [Description("国家/地区列表")]
        public ActionResult CountryList(long webId)
        {
            // The site is looked up by webId and checked before use; when Check404 rejects it
            // nothing else in the action runs.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var listModel = new ListModel(webInfo, "国家/地区列表");
            // The grid definition comes from CountryManager and is localized before rendering;
            // ToHtml yields markup in Value and the grid's own script names in Key.
            var grid = SystemUIHelper.ToHtml(CountryManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            listModel.Content = new HtmlString(grid.Value);
            StringBuilder strScriptCss = new StringBuilder();
            // The "main" system URL is passed to the iframe script, which goes in ahead of the
            // library includes.
            strScriptCss.Append(ScriptHelper.GetInIframeScript(listModel.GetSysUrl("main")));
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(grid.Key )));
            listModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("List", listModel);
        }
		/// <summary>
        /// 编辑国家/地区
        /// </summary>
        [HttpGet]
        [PageAdminValidate("CountryEdit", true, false)]
        [Description("编辑国家/地区")]
        public ActionResult CountryEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "编辑国家/地区");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // A missing id yields the 0 default, and any id with no matching record takes the else
            // branch.
            Lanravia.Models.Country model = CountryManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                // Binding the loaded record fills the form with its current values, and the form
                // is marked to post to CountryEdit.
                var origHtml = SystemUIHelper.ToSetHtml(CountryManager.GetFormValidator().SetPostFormValidator("CountryEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(origHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            }
            else
            {
                // Falling back to a new Country keeps the form and its includes on the page, so
                // only the appended alert reports that the record was not found.
                model = new Lanravia.Models.Country();
                var otherHtml = SystemUIHelper.ToSetHtml(CountryManager.GetFormValidator().SetPostFormValidator("CountryEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(otherHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(otherHtml.Key)));
                strScriptCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
		/// <summary>
        /// 添加国家/地区
        /// </summary>
        [HttpGet]
        [PageAdminValidate("CountryAdd", true, false)]
        [Description("添加国家/地区")]
        public ActionResult CountryAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "添加国家/地区");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // No query value is read here, so the add form starts from a default Country.
            Lanravia.Models.Country model = new Lanravia.Models.Country();
            var origHtml = SystemUIHelper.ToSetHtml(CountryManager.GetFormValidator().SetPostFormValidator("CountryAdd").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            addModel.FormItemList = new HtmlString(origHtml.Value);
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
    }
}
