/*
 * Shows the scheduled-task operation log as a single grid page inside the management iframe. The
 * site is resolved from webId and a 404 result is returned when Check404 rejects it; the grid's
 * markup and its script list come from JobOperateLogManager through SystemUIHelper.
 */
using Lanravia;
using Lanravia.Controllers;
using Lanravia.BLL;
using Lanravia.Models;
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
        /// 定时任务日志管理
        /// </summary>
        [HttpGet]
        [PageAdminValidate("JobOperateLogList", true, false)]
        [Description("定时任务日志管理")]
        public ActionResult JobOperateLogList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo))
                return new HttpNotFoundResult();
            var listModel = new ListModel(webInfo, "定时任务日志管理");
            var grid = SystemUIHelper.ToHtml(JobOperateLogManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            listModel.Content = new HtmlString(grid.Value);
            StringBuilder strScriptCss = new StringBuilder();
            strScriptCss.Append(ScriptHelper.GetInIframeScript(listModel.GetSysUrl("main")));
            strScriptCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(grid.Key)));
            listModel.ScriptCss = new HtmlString(strScriptCss.ToString());
            // The view is named by its full path, which skips the usual lookup by controller and
            // view name.
            return View("~/Views/Manager/List.cshtml", listModel);
        }
    }
}
