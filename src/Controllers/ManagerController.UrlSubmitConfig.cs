/*
 * Handles the admin pages for search-engine URL submission settings: an edit form, an add form,
 * and a push form for one configuration. Each action resolves the site from webId and returns 404
 * when Check404 rejects it, then builds an AddModel whose form markup and script list come from
 * UrlSubmitConfigManager validators through SystemUIHelper. Edit and push both read an id from the
 * query string and fall back to a blank form with an error alert when no usable configuration is
 * found; push also requires the configuration's Status flag to be set.
 */
using Lanravia;
using Lanravia.BLL;
using Lanravia.Controllers;
using Lanravia.Models;
using System;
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
        /// 编辑搜索收录配置
        /// </summary>
        [HttpGet]
        [PageAdminValidate("UrlSubmitConfigEdit", true, false)]
        [Description("编辑搜索收录配置")]
        public ActionResult UrlSubmitConfigEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "编辑搜索收录配置");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // id defaults to 0 when missing from the query string; a null lookup takes the
            // not-found branch.
            UrlSubmitConfig model = UrlSubmitConfigManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model != null)
            {
                // The loaded configuration is bound so its saved settings appear in the form,
                // which posts to UrlSubmitConfigEdit.
                var origHtml = SystemUIHelper.ToSetHtml(UrlSubmitConfigManager.GetFormValidator().SetPostFormValidator("UrlSubmitConfigEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(origHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            }
            else
            {
                // A blank configuration still renders the form and its includes before the
                // not-found alert is appended.
                model = new UrlSubmitConfig();
                var otherHtml = SystemUIHelper.ToSetHtml(UrlSubmitConfigManager.GetFormValidator().SetPostFormValidator("UrlSubmitConfigEdit").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(otherHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(otherHtml.Key)));
                strScriptCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
		/// <summary>
        /// 添加搜索收录配置
        /// </summary>
        [HttpGet]
        [PageAdminValidate("UrlSubmitConfigAdd", true, false)]
        [Description("添加搜索收录配置")]
        public ActionResult UrlSubmitConfigAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "添加搜索收录配置");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            int lid = GetHelper.GetInt("lid", 0);
            UrlSubmitConfig model = new UrlSubmitConfig();
            // The add form is built from a default UrlSubmitConfig and posts to
            // UrlSubmitConfigAdd.
            var origHtml = SystemUIHelper.ToSetHtml(UrlSubmitConfigManager.GetFormValidator().SetPostFormValidator("UrlSubmitConfigAdd").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            addModel.FormItemList = new HtmlString(origHtml.Value);
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
		/// <summary>
        /// 推送搜索收录
        /// </summary>
        [HttpGet]
        [PageAdminValidate("UrlSubmitConfigPush", true, false)]
        [Description("推送搜索收录")]
        public ActionResult UrlSubmitConfigPush(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var addModel = new AddModel(webInfo, "推送搜索收录");
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(addModel.GetSysUrl("main")));
            // The id is kept in a local because it is used twice: for the lookup and as the ID of
            // the push model.
            long id = GetHelper.GetLong("id", 0);
            UrlSubmitConfig model = UrlSubmitConfigManager.GetModelbyId(id);
            // Both conditions must hold: a record with id 7 whose Status is false goes to the else
            // branch and shows the same alert as a missing id.
            if (model != null && model.Status)
            {
                // The push form is bound to a separate UrlSubmitPush model rather than the
                // configuration; it carries the configuration id and starts with Action set to
                // null.
                UrlSubmitPush pushModel = new UrlSubmitPush();
                pushModel.ID = id;
                pushModel.Action = null;
                // GetPushFormValidator supplies the push form's fields, and the form posts to
                // UrlSubmitConfigPush.
                var origHtml = SystemUIHelper.ToSetHtml(UrlSubmitConfigManager.GetPushFormValidator().SetPostFormValidator("UrlSubmitConfigPush").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), pushModel);
                addModel.FormItemList = new HtmlString(origHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(origHtml.Key)));
            }
            else
            {
                // The fallback still uses the push validator, bound to an empty UrlSubmitConfig,
                // so the page keeps its layout and scripts.
                model = new UrlSubmitConfig();
                var otherHtml = SystemUIHelper.ToSetHtml(UrlSubmitConfigManager.GetPushFormValidator().SetPostFormValidator("UrlSubmitConfigPush").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                addModel.FormItemList = new HtmlString(otherHtml.Value);
                strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(otherHtml.Key)));
                // This alert names the search-engine configuration, unlike the edit page's
                // message, and is appended last, after the includes.
                strScriptCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该搜索引擎配置信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            addModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            return View("Add", addModel);
        }
    }
}
