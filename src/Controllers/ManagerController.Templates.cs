/*
 * Renders the back-office list and form pages of one site for email logs, email templates, content
 * templates, Razor view templates, SMS settings, SMS templates and language-pack commands. Each
 * action loads the site by webId through WebInfoManager and returns a 404 when Check404 rejects
 * it. It then asks the matching manager for a grid on list pages or a form validator on add and
 * edit pages. The builders return a pair: Value holds the HTML markup and Key the script list that
 * markup needs. The markup goes into Content or FormItemList, and the scripts go into ScriptCss
 * after the iframe script. List actions share the "List" view and form actions share the "Add"
 * view.
 */
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Lanravia.BLL;
using Lanravia.Models;

namespace Lanravia.Controllers
{
    /// <summary>
    /// Manager控制器类继承ManagerDefaultController
    /// </summary>
    public partial class ManagerController : ManagerDefaultController
    {
        /// <summary>
        /// 邮件日志列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("EmailLogList", true, false)]
        [Description("邮件日志列表")]
        public ActionResult EmailLogList(long webId)
        {
            // The site record is taken from the cache by webId. Every later step reads its
            // language and translation settings, so the 404 check below has to run before any of
            // them.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            // When Check404 returns false the action ends here with a 404 result, so no grid, form
            // or script is built for a rejected site.
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }

            // The first string is the page title shown in the list view. The two empty strings are
            // passed to ListModel unchanged.
            ListModel model = new ListModel(webInfo, "邮件日志列表", "", "");

            // The grid is localised with the site's language and its search, button, grid and
            // alert translations, then turned into markup. dic.Value is the HTML and dic.Key is
            // the list of scripts that HTML depends on.
            var dic = EmailLogManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate).ToHtml();
            // HtmlString lets the Razor view write the grid markup without HTML-encoding it, so
            // the tags arrive as markup and not as text.
            model.Content = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            // The iframe script is built from the site's main system URL and appended first, so it
            // comes before the grid's script tags in ScriptCss.
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            // The grid's own script list is combined with the system's required scripts through
            // Lanravia_AddRangeOrCover before the tags are generated. One block of script tags
            // then covers both lists.
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            // Every list action in this controller fills Content and ScriptCss the same way and
            // hands them to this shared List view.
            return View("List", model);
        }

        /// <summary>
        /// 邮件模板列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("EmailTemplateList", true, false)]
        [Description("邮件模板列表")]
        public ActionResult EmailTemplateList(long webId)
        {
            // Follows the same steps as EmailLogList, but takes the grid from
            // EmailTemplateManager.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }

            ListModel model = new ListModel(webInfo, "邮件模板列表", "", "");

            var dic = EmailTemplateManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 编辑邮件模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("EmailTemplateEdit", true, false)]
        [Description("编辑邮件模板")]
        public ActionResult EmailTemplateEdit(long webId)
        {
            // Form pages use AddModel rather than ListModel. The result is written to FormItemList
            // instead of Content.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "编辑邮件模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            // The iframe script is appended before the record lookup, so it comes first whether or
            // not the record is found.
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));

            // The record id comes from the request's "id" value, with 0 as the fallback. The
            // branch below depends only on whether GetModelbyId returns null.
            EmailTemplate modelEdit = EmailTemplateManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (modelEdit != null)
            {
                // The validator chain builds the form. GetFormValidator("1") starts it,
                // SetPostFormValidator receives this action's name with the listed flags,
                // SetLanguage applies the site's add/edit translations, and ToSetHtml fills the
                // fields from the loaded record.
                var dic = EmailTemplateManager.GetFormValidator("1").SetPostFormValidator("EmailTemplateEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            }
            else
            {
                // A new, empty EmailTemplate is passed to the same chain, so the page still gets
                // its form markup and the scripts that markup needs.
                modelEdit = new EmailTemplate();
                var dic = EmailTemplateManager.GetFormValidator("1").SetPostFormValidator("EmailTemplateEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
                // The jQuery call to Alert with the not-found message is appended after the form's
                // scripts, so it runs on a page whose form and scripts are already set up.
                sbCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            model.ScriptCss = new HtmlString(sbCss.ToString());
            // Edit and add pages share the Add view. Only the title, FormItemList and ScriptCss
            // differ between them.
            return View("Add", model);


        }

        /// <summary>
        /// 添加邮件模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("EmailTemplateAdd", true, false)]
        [Description("添加邮件模板")]
        public ActionResult EmailTemplateAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "添加邮件模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            // The iframe script is appended first, as on the edit page, so it comes before the
            // form's scripts.
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            int dataListId = GetHelper.GetInt("lid", 0);
            EmailTemplate modelAdd = new EmailTemplate();
            // The add form is filled from a new EmailTemplate, so every field opens with that
            // type's default value. No lookup and no not-found alert happen on this page.
            var dic = EmailTemplateManager.GetFormValidator("1").SetPostFormValidator("EmailTemplateAdd", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelAdd);
            model.FormItemList = new HtmlString(dic.Value);
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// 内容模板列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("KindTemplateList", true, false)]
        [Description("内容模板列表")]
        public ActionResult KindTemplateList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }

            ListModel model = new ListModel(webInfo, "内容模板列表", "", "");

            // Same list flow as the email pages, with the grid taken from KindTemplateManager.
            var dic = KindTemplateManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 编辑内容模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("KindTemplateEdit", true, false)]
        [Description("编辑内容模板")]
        public ActionResult KindTemplateEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "编辑内容模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));

            // Same lookup-or-empty pattern as EmailTemplateEdit, using KindTemplateManager and the
            // request's "id" value.
            KindTemplate modelEdit = KindTemplateManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (modelEdit != null)
            {
                // The form is filled from the loaded content template. Its script list joins the
                // required scripts just as on the list pages.
                var dic = KindTemplateManager.GetFormValidator("1").SetPostFormValidator("KindTemplateEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            }
            else
            {
                // Not-found case: an empty KindTemplate keeps the form markup on the page, and the
                // alert appended below reports the missing record.
                modelEdit = new KindTemplate();
                var dic = KindTemplateManager.GetFormValidator("1").SetPostFormValidator("KindTemplateEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
                // The not-found alert is appended last, after the form's script tags.
                sbCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// 添加内容模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("KindTemplateAdd", true, false)]
        [Description("添加内容模板")]
        public ActionResult KindTemplateAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "添加内容模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            int dataListId = GetHelper.GetInt("lid", 0);
            KindTemplate modelAdd = new KindTemplate();
            // Builds an empty content-template form from a new KindTemplate with the
            // "KindTemplateAdd" action name.
            var dic = KindTemplateManager.GetFormValidator("1").SetPostFormValidator("KindTemplateAdd", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelAdd);
            model.FormItemList = new HtmlString(dic.Value);
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// Razor模板列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("RazorCshtmlList", true, false)]
        [Description("Razor模板列表")]
        public ActionResult RazorCshtmlList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }

            ListModel model = new ListModel(webInfo, "Razor模板列表", "", "");

            // Same list flow, with the grid taken from RazorCshtmlManager.
            var dic = RazorCshtmlManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 编辑Razor模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("RazorCshtmlEdit", true, false)]
        [Description("编辑Razor模板")]
        public ActionResult RazorCshtmlEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "编辑Razor模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            

            // The Razor template record is looked up by the request's "id" value. Its Html is
            // loaded from disk further below and is not taken from the lookup alone.
            RazorCshtml modelEdit = RazorCshtmlManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // The record is used only when it exists and its WebInfoId equals the requested webId.
            // A record that belongs to another site takes the not-found branch, just like a
            // missing one.
            if (modelEdit != null && modelEdit.WebInfoId == webId)
            {
                // The folder is "~/Views/" followed by the site's WebPath, or "~/Views/default/"
                // when WebPath is null, empty or whitespace. For example, WebPath "   " gives
                // "~/Views/default/".
                string path = "~/Views/" + (string.IsNullOrWhiteSpace(webInfo.WebPath) ? "default/" : webInfo.WebPath);
                string filename = modelEdit.Name;
                // The extension check ignores case. A Name of "Index" becomes "Index.cshtml",
                // while "Home.CSHTML" is left as it is.
                if (!filename.ToLower().EndsWith(".cshtml")) { filename += ".cshtml"; }
                // Html is filled from the view file before the form is built, so the editor shows
                // the file's current text.
                modelEdit.Html = FileHelper.ReadFile(path, filename);
                // The second GetFormValidator argument is false here and true on the add page, so
                // the same manager builds differently configured forms for editing and adding.
                var dic = RazorCshtmlManager.GetFormValidator("1",false).SetPostFormValidator("RazorCshtmlEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            }
            else
            {
                // Not-found case: an empty RazorCshtml is passed so the form still renders, and
                // the alert is appended after the form's scripts.
                modelEdit = new RazorCshtml();
                var dic = RazorCshtmlManager.GetFormValidator("1",false).SetPostFormValidator("RazorCshtmlEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
                sbCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            // This script is appended in both branches. When the #webinfoId select changes to a
            // non-empty option, the page reloads with the record's ID and the chosen value as
            // webinfoId. For example, ID 7 and option 2 give ?id=7&webinfoId=2. In the not-found
            // branch the ID comes from the new, empty RazorCshtml.
            sbCss.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#webinfoId", "change", "if($(this).find(\"option:selected\").val()!=''){window.location.href=\"?id=" + modelEdit.ID + "&webinfoId=\"+$(this).find(\"option:selected\").val();}", false, 0)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// 添加Razor模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("RazorCshtmlAdd", true, false)]
        [Description("添加Razor模板")]
        public ActionResult RazorCshtmlAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "添加Razor模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));          

            RazorCshtml modelAdd =new RazorCshtml();
            // The new record is assigned to the requested site before the form is built, so the
            // form opens with WebInfoId already set to webId.
            modelAdd.WebInfoId = webId;
                // Passes true as the second GetFormValidator argument, where the edit page passes
                // false.
                var dic = RazorCshtmlManager.GetFormValidator("1",true).SetPostFormValidator("RazorCshtmlAdd", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelAdd);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));           
            
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        

        /// <summary>
        /// 短信配置
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("SmsParamConfig", true, false)]
        [Description("短信配置")]
        public ActionResult SmsParamConfig(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "短信配置", "", "");
            // GetModelbyId is called without an id, so this page edits the single settings record
            // the manager returns rather than an entry picked from a list.
            SmsParamConfig modelEdit = SmsParamConfigManager.GetModelbyId();
            // When no settings exist yet, an empty SmsParamConfig is used. The form then renders
            // with blank fields and, unlike the edit pages, shows no not-found alert.
            if (modelEdit==null)
            {
                modelEdit = new SmsParamConfig();
            }
            // The form is built before the StringBuilder is created. The iframe script is still
            // appended ahead of the form's scripts below, so the tag order matches the other
            // pages.
            var dic = SmsParamConfigManager.GetFormValidator("1").SetPostFormValidator("SmsParamConfig", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
            model.FormItemList = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);
        }

        /// <summary>
        /// 短信模板列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("SmsTemplateList", true, false)]
        [Description("短信模板列表")]
        public ActionResult SmsTemplateList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }

            ListModel model = new ListModel(webInfo, "短信模板列表", "", "");

            // Same list flow, with the grid taken from SmsTemplateManager.
            var dic = SmsTemplateManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 编辑短信模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("SmsTemplateEdit", true, false)]
        [Description("编辑短信模板")]
        public ActionResult SmsTemplateEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "编辑短信模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));

            // Same lookup-or-empty pattern as the other edit pages, using SmsTemplateManager and
            // the request's "id" value.
            SmsTemplate modelEdit = SmsTemplateManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (modelEdit != null)
            {
                var dic = SmsTemplateManager.GetFormValidator("1").SetPostFormValidator("SmsTemplateEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            }
            else
            {
                // Not-found case: an empty SmsTemplate keeps the form markup, and the alert
                // appended after it reports the missing record.
                modelEdit = new SmsTemplate();
                var dic = SmsTemplateManager.GetFormValidator("1").SetPostFormValidator("SmsTemplateEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
                sbCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// 添加短信模板
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("SmsTemplateAdd", true, false)]
        [Description("添加短信模板")]
        public ActionResult SmsTemplateAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "添加短信模板", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            int dataListId = GetHelper.GetInt("lid", 0);
            SmsTemplate modelAdd = new SmsTemplate();
            // Builds an empty SMS template form from a new SmsTemplate with the "SmsTemplateAdd"
            // action name.
            var dic = SmsTemplateManager.GetFormValidator("1").SetPostFormValidator("SmsTemplateAdd", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelAdd);
            model.FormItemList = new HtmlString(dic.Value);
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// 语言包命令列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("LangCommandList", true, false)]
        [Description("语言包命令列表")]
        public ActionResult LangCommandList(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }

            ListModel model = new ListModel(webInfo, "语言包命令列表", "", "");

            // Same list flow, with the grid taken from LangCommandManager.
            var dic = LangCommandManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate).ToHtml();
            model.Content = new HtmlString(dic.Value);
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("List", model);
        }

        /// <summary>
        /// 编辑语言包命令
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("LangCommandEdit", true, false)]
        [Description("编辑语言包命令")]
        public ActionResult LangCommandEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "编辑语言包命令", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));

            // Same lookup-or-empty pattern as the other edit pages, using LangCommandManager and
            // the request's "id" value.
            LangCommand modelEdit = LangCommandManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (modelEdit != null)
            {
                var dic = LangCommandManager.GetFormValidator("1").SetPostFormValidator("LangCommandEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            }
            else
            {
                // Not-found case: an empty LangCommand keeps the form on the page, and the
                // not-found alert follows the form's scripts.
                modelEdit = new LangCommand();
                var dic = LangCommandManager.GetFormValidator("1").SetPostFormValidator("LangCommandEdit", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelEdit);
                model.FormItemList = new HtmlString(dic.Value);
                sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
                sbCss.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + System.Environment.NewLine);
            }
            model.ScriptCss = new HtmlString(sbCss.ToString());
            return View("Add", model);


        }

        /// <summary>
        /// 添加语言包命令
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [PageAdminValidate("LangCommandAdd", true, false)]
        [Description("添加语言包命令")]
        public ActionResult LangCommandAdd(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true)) { return new HttpNotFoundResult(); }
            AddModel model = new AddModel(webInfo, "添加语言包命令", "", "");
            StringBuilder sbCss = new StringBuilder();
            sbCss.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl(LinkType.main)));
            LangCommand modelAdd = new LangCommand();
            // Builds an empty language-command form from a new LangCommand with the
            // "LangCommandAdd" action name. This action reads nothing from the request besides
            // webId.
            var dic = LangCommandManager.GetFormValidator("1").SetPostFormValidator("LangCommandAdd", "", "", "", false, "", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(modelAdd);
            model.FormItemList = new HtmlString(dic.Value);
            sbCss.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(dic.Key)));
            model.ScriptCss = new HtmlString(sbCss.ToString());
            // Renders through the shared Add view, like every other form page in this controller.
            return View("Add", model);


        }

    }
}
