/*
 * Serves the scheduled job admin pages: a list, an edit form and an add form, each guarded by the
 * same 404 check on the site. The edit and add forms get a client script that shows or hides form
 * rows as the JobType and TriggerType selections change, so only rows matching the chosen kinds
 * are visible. Views are addressed by their full path under ~/Views/Manager.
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
        /// Lists scheduled jobs. GetGrid takes no webId, so this call does not scope the grid by
        /// site.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "JobScheduleList", ShowLog = true, HasValidate = false)]
        [Description("定时任务管理")]
        public ActionResult JobScheduleList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new ListModel(webinfo, "定时任务管理", "", "");

            var tagGrid = JobScheduleManager.GetGrid().SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(tagGrid.Value);

            var strScript = new StringBuilder();
            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));
            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(tagGrid.Key)));

            model.ScriptCss = new HtmlString(strScript.ToString());

            // The full path reaches the same List view that the relatively named actions use.
            return View("~/Views/Manager/List.cshtml", model);
        }

        /// <summary>
        /// Shows the edit form for one job chosen by the id query value. Only a null lookup
        /// triggers the fallback; the loaded row is not compared with the site.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "JobScheduleEdit", ShowLog = true, HasValidate = false)]
        [Description("定时任务配置")]
        public ActionResult JobScheduleEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "定时任务配置", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            var rowId = GetHelper.GetLong("id", 0);
            var viewmodel = JobScheduleManager.GetModelbyId(rowId);

            // A found row builds its validator with false as the second argument, while the blank
            // fallback below and the add page pass true. Keep this pairing in mind when changing
            // either path.
            if (viewmodel != null)
            {
                //表单验证绑定
                var editFormValidator = JobScheduleManager.GetFormValidator("1", false);

                //post默认值验证，或者分支方法绑定
                editFormValidator.SetPostFormValidator("JobScheduleEdit");

                //绑定多语言
                editFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);

                var dicFormValidator = SystemUIHelper.ToSetHtml(editFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                    .Lanravia_AddRangeOrCover(dicFormValidator.Key)));
            }
            else
            {
                // The blank JobSchedule lets the form render beneath the not-found alert.
                viewmodel = new JobSchedule();

                //表单验证绑定
                var notfoundFormValidator = JobScheduleManager.GetFormValidator("1", true);

                //post默认值验证，或者分支方法绑定
                notfoundFormValidator.SetPostFormValidator("JobScheduleEdit");

                //绑定多语言
                notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
                var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

                model.FormItemList = new HtmlString(dicFormValidator.Value);

                strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                    .Lanravia_AddRangeOrCover(dicFormValidator.Key)));

                strScript.Append(ScriptHelper.GetJqueryScript(
                    "Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            // These bindings are appended on both branches, after any alert. On a JobType change,
            // the JobHttpType row is hidden when the selected value equals JobType.Function's name
            // and shown otherwise. On a TriggerType change, choosing TriggerType.Simple's name
            // shows IntervalSecond and hides Cron, and any other value does the reverse. Values
            // are compared with enum names from ToString, so the option values must carry names;
            // for example, selecting Simple hides #Cron_liparent.
            strScript.Append(ScriptHelper.GetJqueryScript(
                //JobType 下拉选项切换时
                (ScriptHelper.GetBindScript("#JobType", "change",
                    "if($(this).find('option:selected').val()=='" + JobType.Function.ToString() + "'){" +
                    "$('#JobHttpType_liparent').hide();" + Environment.NewLine + "}else{" +
                    "$('#JobHttpType_liparent').show();" + Environment.NewLine + "}", true, 0)
                    +
                ScriptHelper.GetBindScript("#TriggerType", "change",
                    "if($(this).find('option:selected').val()=='" + TriggerType.Simple.ToString() + "'){" +
                    "$('#Cron_liparent').hide();$('#IntervalSecond_liparent').show();" + Environment.NewLine + "}else{" +
                    "$('#IntervalSecond_liparent').hide();$('#Cron_liparent').show();" + Environment.NewLine + "}", true,
                    0)
                )));

            model.ScriptCss = new HtmlString(strScript.ToString());



            // Uses the same Add view as the other edit pages, reached by full path.
            return View("~/Views/Manager/Add.cshtml", model);
        }

        /// <summary>
        /// Renders an empty job form with the same validator flag as the edit fallback.
        /// </summary>
        [HttpGet]
        [PageAdminValidate(RoleActionAlias = "JobScheduleAdd", ShowLog = true, HasValidate = false)]
        [Description("添加定时任务")]
        public ActionResult JobScheduleAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webinfo, true))
            {
                return new HttpNotFoundResult();
            }

            var model = new AddModel(webinfo, "添加定时任务", "", "");

            StringBuilder strScript = new StringBuilder();

            strScript.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));



            var viewmodel = new JobSchedule();

            //表单验证绑定
            var notfoundFormValidator = JobScheduleManager.GetFormValidator("1", true);

            //post默认值验证，或者分支方法绑定
            notfoundFormValidator.SetPostFormValidator("JobScheduleAdd");

            //绑定多语言
            notfoundFormValidator.SetLanguage(webinfo.Language, webinfo.AddEditTranslate);
            var dicFormValidator = SystemUIHelper.ToSetHtml(notfoundFormValidator, viewmodel);

            model.FormItemList = new HtmlString(dicFormValidator.Value);

            strScript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(dicFormValidator.Key)));

            // These bindings are identical to the edit page's, so change both together to keep the
            // add and edit forms behaving the same way.
            strScript.Append(ScriptHelper.GetJqueryScript(
                //JobType 下拉选项切换时
                (ScriptHelper.GetBindScript("#JobType", "change",
                    "if($(this).find('option:selected').val()=='" + JobType.Function.ToString() + "'){" +
                    "$('#JobHttpType_liparent').hide();" + Environment.NewLine + "}else{" +
                    "$('#JobHttpType_liparent').show();" + Environment.NewLine + "}", true, 0)
                    +
                ScriptHelper.GetBindScript("#TriggerType", "change",
                    "if($(this).find('option:selected').val()=='" + TriggerType.Simple.ToString() + "'){" +
                    "$('#Cron_liparent').hide();$('#IntervalSecond_liparent').show();" + Environment.NewLine + "}else{" +
                    "$('#IntervalSecond_liparent').hide();$('#Cron_liparent').show();" + Environment.NewLine + "}", true,
                    0)
                )));

            model.ScriptCss = new HtmlString(strScript.ToString());
            return View("~/Views/Manager/Add.cshtml", model);
        }

    }
}
