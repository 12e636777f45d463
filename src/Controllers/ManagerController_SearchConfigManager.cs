/*
 * Renders the single search settings form, filled from the record GetModelbyAsc returns or from a
 * blank SearchConfig when it returns null. The same page therefore serves first setup and later
 * changes. No id is read from the query, and the validator is bound under the SearchConfig name.
 */
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lanravia.Models;
using Lanravia.BLL;
using Lanravia.Enum;
using System.Text;

namespace Lanravia.Controllers
{
    public partial class ManagerController
    {
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "SearchConfig", ShowLog = true, HasValidate = false)]
        [Description("搜索配置")]
        public ActionResult SearchConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "搜索配置", "", "");

            var viewmodel = SearchConfigManager.GetModelbyAsc();
            // A null result gives an empty form rather than a null model handed to ToSetHtml.
            if (viewmodel == null)
            {
                viewmodel = new SearchConfig();
            }

            //表单验证绑定
            var addFormValidator = SearchConfigManager.GetFormValidator("1");

            //post默认值验证，或者分支方法绑定
            addFormValidator.SetPostFormValidator("SearchConfig");

            //绑定多语言
            addFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);

            var dicFormValidator = SystemUIHelper.ToSetHtml(addFormValidator, viewmodel);

            model.FormItemList = new HtmlString(dicFormValidator.Value);

            StringBuilder strScript = new StringBuilder();

            // The iframe script precedes the merged include list, as on the other pages.
            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(dicFormValidator.Key)));
            model.ScriptCss = new HtmlString(strScript.ToString());

            return View("Add", model);
        }

    }
}
