/*
 * Renders the list page for search-indexing submit settings: it looks up the site by webId from
 * cache, returns 404 when Check404 rejects it, fills a ListModel with UrlSubmitConfigManager's
 * localized grid, and merges that grid's scripts into ScriptCss before returning the "List" view.
 */
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 站长工具
    /// </summary>
    public partial class ManagerController : ManagerDefaultController
    {
        #region 搜索收录配置
        /// <summary>
        /// 搜索收录配置列表
        /// </summary>
        /// <param name="webId">站点id</param>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("UrlSubmitConfigList",true,false)]
        [System.ComponentModel.Description("搜索收录配置列表")]
        public ActionResult UrlSubmitConfigList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            // The page title is kept in one variable and passed into the list model.
            var title = "搜索收录配置列表";
            ListModel model = new ListModel(webInfo, title, "", "");

            // The grid is localized with the site's five translation tables, and its reported
            // scripts are kept for the merge below.
            KeyValuePair<MyDictionary<string, ScriptType>, string> gridhtml = SystemUIHelper.ToHtml(UrlSubmitConfigManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            model.Content = new HtmlString(gridhtml.Value);
            //加载css、js
            StringBuilder text = new StringBuilder();
            text.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            // The base required scripts are combined with the grid's own scripts from
            // gridhtml.Key.
            text.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(gridhtml.Key)));
            model.ScriptCss = new HtmlString(text.ToString());
            return View("List", model);
        }
        #endregion

    }
}
