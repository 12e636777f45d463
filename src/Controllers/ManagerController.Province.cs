/*
 * Serves the admin pages for province/municipality records: a grid list, an edit form and an add
 * form, each rendered in the management iframe. Each action resolves the site from webId and
 * returns 404 when Check404 rejects it, then fills a page model with markup and script names
 * produced by SystemUIHelper from ProvinceManager. Scripts are gathered in order: iframe script
 * first, merged required includes next, and on a failed edit lookup an error alert last. The add
 * form takes no query values.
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
        /// 省/直辖市列表
        /// </summary>
        [HttpGet]
        [PageAdminValidate("ProvinceList", true, false)]
        [Description("省/直辖市列表")]
        public ActionResult ProvinceList(long webId)
        {
            // Every later step reads from webInfo, so the 404 check must come before any model is
            // built.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var listModel = new ListModel(webInfo, "省/直辖市列表");
            // The grid is localized with the site's language and list translations; ToHtml returns
            // the markup in Value and the grid's extra script names in Key.
            var grid = SystemUIHelper.ToHtml(ProvinceManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            listModel.Content = new HtmlString(grid.Value);
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(listModel.GetSysUrl("main")));
            // The grid's scripts are merged into the base list from GetRequiredScriptList(true),
            // and GetScriptPath renders the merged list as include tags.
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(grid.Key )));
            listModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("List", listModel);
        }
		/// <summary>
        /// 编辑省/直辖市
        /// </summary>
        [HttpGet]
        [PageAdminValidate("ProvinceEdit", true, false)]
        [Description("编辑省/直辖市")]
        public ActionResult ProvinceEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "编辑省/直辖市");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // id falls back to 0 when absent from the query string; a null lookup goes to the else
            // branch.
            Lanravia.Models.Province model = ProvinceManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                // The loaded province is bound so the form shows its saved values, and the form is
                // tagged to post to ProvinceEdit.
                var origHtml = SystemUIHelper.ToSetHtml(ProvinceManager.GetFormValidator().SetPostFormValidator("ProvinceEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(origHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            }
            else
            {
                // With no matching record a blank Province is rendered so the page keeps its form
                // and includes, and the alert appended after them reports the miss.
                model = new Lanravia.Models.Province();
                var otherHtml = SystemUIHelper.ToSetHtml(ProvinceManager.GetFormValidator().SetPostFormValidator("ProvinceEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(otherHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(otherHtml.Key)));
                strScriptCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
		/// <summary>
        /// 添加省/直辖市
        /// </summary>
        [HttpGet]
        [PageAdminValidate("ProvinceAdd", true, false)]
        [Description("添加省/直辖市")]
        public ActionResult ProvinceAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "添加省/直辖市");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // The add form is built from a default Province with no preset values.
            Lanravia.Models.Province model = new Lanravia.Models.Province();
            var origHtml = SystemUIHelper.ToSetHtml(ProvinceManager.GetFormValidator().SetPostFormValidator("ProvinceAdd").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            addModel.FormItemList = new HtmlString(origHtml.Value);
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
    }
}
