/*
 * Serves the search keyword admin pages: a list whose grid is built from webId, an edit form
 * chosen by the id query value, and an add form whose owning site can be set from the query. Each
 * action first returns a 404 result when Check404 rejects the site. The edit page falls back to a
 * blank form with a keyword-not-found alert when the id loads no row.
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
        /// Lists keywords, with the grid built from webId and translated with the site's text
        /// tables.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "SearchKeysList", ShowLog = true, HasValidate = false)]
        [Description("搜索词管理列表")]
        public ActionResult SearchKeysList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new ListModel(webinfo, "搜索词管理列表", "", "");

            var tagGrid = SearchKeysManager.GetGrid(webId).SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(tagGrid.Value);

            var strScript = new StringBuilder();
            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(tagGrid.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("~/Views/Manager/List.cshtml", model);
        }
        
        /// <summary>
        /// Edits one keyword by the id query value. Only a null lookup triggers the fallback; the
        /// loaded row's WebInfoId is not compared with webId.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "SearchKeysEdit", ShowLog = true, HasValidate = false)]
        [Description("编辑搜索词管理")]
        public ActionResult SearchKeysEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "编辑搜索词管理", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            var rowId = GetHelper.GetLong("id", 0);
            var viewmodel = SearchKeysManager.GetModelbyId(rowId);

            if (viewmodel != null)
            {
                //表单验证绑定
                var editFormValidator = SearchKeysManager.GetFormValidator("1");

                //post默认值验证，或者分支方法绑定
                editFormValidator.SetPostFormValidator("SearchKeysEdit");

                //绑定多语言
                editFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);

                // The form fields are filled from the loaded keyword row.
                var dicFormValidator = SystemUIHelper.ToSetHtml(editFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));
            }
            else
            {
                // An empty SearchKeys keeps the form renderable while the alert reports the
                // missing keyword.
                viewmodel = new SearchKeys();

                //表单验证绑定
                var notfoundFormValidator = SearchKeysManager.GetFormValidator("1");

                //post默认值验证，或者分支方法绑定
                notfoundFormValidator.SetPostFormValidator("SearchKeysEdit");

                //绑定多语言
                notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
                var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

                strScript.Append(ScriptHelper.GetJqueryScript(
                    "Alert('未找到该搜索词！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("~/Views/Manager/Add.cshtml", model);
        }

        /// <summary>
        /// Renders an empty keyword form whose WebInfoId defaults to the current site.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "SearchKeysAdd", ShowLog = true, HasValidate = false)]
        [Description("添加搜索词管理")]
        public ActionResult SearchKeysAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "添加搜索词管理", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            // The lid query value can name a different site as owner of the new keyword.
            var affWebId = GetHelper.GetLong("lid", 0);

            var viewmodel = new SearchKeys();
            viewmodel.WebInfoId = webId;

            // Only a positive lid replaces the default. With webId 3, ?lid=7 gives WebInfoId 7,
            // while a missing lid (0) or a negative one leaves 3.
            if (affWebId > 0)
            {
                viewmodel.WebInfoId = affWebId;
            }

            AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            //表单验证绑定
            var notfoundFormValidator = SearchKeysManager.GetFormValidator("1");

            //post默认值验证，或者分支方法绑定
            notfoundFormValidator.SetPostFormValidator("SearchKeysAdd");

            //绑定多语言
            notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
            // The form is filled from this model, so it opens with the chosen WebInfoId.
            var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

            model.FormItemList = new HtmlString(dicFormValidator.Value);

            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(dicFormValidator.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("~/Views/Manager/Add.cshtml", model);
        }

    }
}
