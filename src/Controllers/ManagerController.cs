/*
 * Serves the GET pages of an admin area: the list grids, the settings forms and the backup and
 * import screens. Each action loads the site record for webId from a cache and returns 404 when
 * Check404 rejects it. Otherwise it builds either a ListModel for the "List" view or an AddModel
 * for the "Add" view. Grids come from a manager's GetGrid, and forms from ToSetHtml over a form
 * validator and a stored or newly created model. Script tags are gathered in a StringBuilder, and
 * the two download actions return the stored file instead of a view when it exists.
 */
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 栏目管理
    /// </summary>
    public partial class ManagerController : ManagerDefaultController
    {
        #region DataImportLogList 数据导入管理
        /// <summary>
        /// DataImportLogList 数据导入管理
        /// </summary>
        [PageAdminValidate("DataImportLogList")]
        [Description("数据导入管理")]
        [HttpGet]
        public ActionResult DataImportLogList(long webId)
        {
            // Only the record returned for webId, after passing Check404, reaches the model
            // constructor below. When the check fails, the action returns a 404 result and builds
            // nothing else.
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            // ListModel carries the site record and the page title; its Content receives the grid
            // markup below.
            var mo = new ManagerDefaultController.ListModel(webinfo, "数据导入管理");
            // SetLanguage passes the site's language and four translation sets: search, button,
            // grid and alert text. ToHtml returns a pair: Value is the markup, and Key holds extra
            // script entries that are combined with the required script list further down.
            var html = SystemUIHelper.ToHtml(DataImportLogManager.GetGrid().SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate));
            // The markup is wrapped in HtmlString so the view writes it out without encoding it
            // again.
            mo.Content = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            // The iframe script gets the "main" system URL and is appended before the script path
            // tags, so it comes first in ScriptCss.
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            // GetRequiredScriptList(true) gives the base list, and the grid's html.Key entries are
            // folded into it by Lanravia_AddRangeOrCover. GetScriptPath then turns the combined
            // list into script tags, so html must already be rendered when this runs.
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("List", mo);
        }
        #endregion

        #region DataImportLogAdd 数据库还原管理
        /// <summary>
        /// DataImportLog 数据库还原
        /// </summary>
        [PageAdminValidate("DataImportLogAdd")]
        [Description("数据库还原管理")]
        [HttpGet]
        public ActionResult DataImportLogAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            // AddModel is the form-page model; FormItemList and ScriptCss are filled below and
            // read by the "Add" view.
            var mo = new ManagerDefaultController.AddModel(webinfo, "数据库还原管理");
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            // The new DataImportLog is never saved here; it only supplies the initial values
            // ToSetHtml writes into the form.
            var datamodel = new DataImportLog();
            // 1200 matches the existing note: 20 minutes × 60 seconds = 1200 seconds, shown as the
            // default in the form's Time field.
            datamodel.Time = 1200;//20分钟
            // The restore validator defines the fields, SetPostFormValidator receives the action
            // name "DataImportLogAdd", and ToSetHtml fills the fields from datamodel. As in the
            // grid pages, Key carries the extra scripts the form needs.
            var html = SystemUIHelper.ToSetHtml(DataImportLogManager.GetRestoreFormValidator("1").SetPostFormValidator("DataImportLogAdd").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), datamodel);
            mo.FormItemList = new HtmlString(html.Value);
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region DataImportLogView 获取数据导入
        /// <summary>
        /// 2 获取数据导入
        /// </summary>
        /// <returns></returns>
        [PageAdminValidate("DataImportLogList")]
        [Description("数据导入")]
        [HttpGet]
        public ActionResult DataImportLogView(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "数据导入管理");
            StringBuilder script = new StringBuilder();
            // Only the base required scripts are loaded and no iframe script is added. The page's
            // sole output is an alert script, or on success no page at all.
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)));
            // The record id comes from the "id" request value with 0 as the fallback, not from
            // webId; webId only selects the site whose settings dress the page.
            var model = DataImportLogManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model == null)
            {
                // The alert script carries the message and the "main" system URL into the
                // client-side Alert call, and the view then renders with no form items.
                script.Append(ScriptHelper.GetJqueryScript("Alert('" + "未找到该信息！" + "',3,'" + mo.GetSysUrl("main") + "',false,'error',true);") + Environment.NewLine);
            }
            else
            {
                // The file is checked before streaming, so a record whose file is gone shows a
                // message instead of a failed download.
                if (!FileHelper.IsExist(model.FilePath))
                {
                    script.Append(ScriptHelper.GetJqueryScript("Alert('" + "文件已删除！" + "',3,'" + mo.GetSysUrl("main") + "',false,'error',true);") + Environment.NewLine);
                }
                else
                {
                    // Returns the file result straight away, skipping the view. The download name
                    // is the file name taken from the stored path, and the generic octet-stream
                    // type makes it a plain binary download.
                    return PrintHelper.dieFile(model.FilePath, FileHelper.GetFileName(model.FilePath), "application/octet-stream");
                }
            }
            // Reached only after one of the two failure branches has appended its alert.
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region EmailConfig 邮箱配置
        /// <summary>
        /// EmailConfig 邮箱配置
        /// </summary>
        [PageAdminValidate("EmailConfig")]
        [Description("邮箱配置")]
        [HttpGet]
        public ActionResult EmailConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "邮箱配置");
            // GetModelbyAsc returns the single stored record used for this form. When there is
            // none, a blank EmailParamConfig is used, so the form still renders with empty fields
            // and saving can create the first record.
            var model = EmailParamConfigManager.GetModelbyAsc();
            if (model == null)
            {
                model = new EmailParamConfig();
            }
            // Same form pipeline as the other settings pages: validator, post target
            // "EmailConfig", site language and translations, then values taken from model.
            var html = SystemUIHelper.ToSetHtml(EmailParamConfigManager.GetFormValidator("1").SetPostFormValidator("EmailConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region FileUploadConfig 上传参数设置列表
        /// <summary>
        /// FileUploadConfig 上传参数设置
        /// </summary>
        [PageAdminValidate("FileUploadConfig")]
        [Description("上传参数设置")]
        [HttpGet]
        public ActionResult FileUploadConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "上传参数设置");
            // The mode to edit comes from the "m" request value, which the change handler set up
            // below writes.
            string mode = GetHelper.Get("m");
            // A blank m, or one that is not a key of the upload mode dictionary, falls back to
            // UploadHelper.GetCurrent. For example, ?m=abc with no "abc" key loads the current
            // mode's config rather than an unknown one.
            if (string.IsNullOrWhiteSpace(mode) || !UploadConfigManager.GetModeDictionary().ContainsKey(mode))
            {
                mode = UploadHelper.GetCurrent();
            }
            // Each upload mode has its own config record, looked up by the chosen mode.
            var model = FileUploadConfigManager.GetModelbyMode(mode);
            if (model == null)
            {
                // When no record exists for the mode, a new one is used with UploadMode preset, so
                // the form shows the mode being edited.
                model = new FileUploadConfig();
                model.UploadMode = mode;
            }
            var html = SystemUIHelper.ToSetHtml(FileUploadConfigManager.GetFormValidator("1").SetPostFormValidator("FileUploadConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            // Binds the change event of #UploadMode so that picking another option reloads the
            // page with ?m= set to the URL-encoded value. The relative URL keeps the path but
            // replaces the whole query string. Switching modes re-runs this action and loads that
            // mode's record; nothing is saved on change.
            script.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#UploadMode", "change", "var url = \"?m=\" + encodeURIComponent($(this).find(\"option:selected\").val());" + Environment.NewLine + "window.location.href = url; ", false)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region FontParamConfig 字体配置
        /// <summary>
        /// FontParamConfig 字体配置
        /// </summary>
        [PageAdminValidate("FontParamConfig")]
        [Description("字体配置")]
        [HttpGet]
        public ActionResult FontParamConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "字体配置");
            // As in the other settings forms, a missing stored record is replaced by a blank
            // FontParamConfig so the form still renders.
            var model = FontParamConfigManager.GetModelbyAsc();
            if (model == null)
            {
                model = new FontParamConfig();
            }
            // The validator's fields are filled from model, and the form is tied to the
            // "FontParamConfig" action name.
            var html = SystemUIHelper.ToSetHtml(FontParamConfigManager.GetFormValidator("1").SetPostFormValidator("FontParamConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region SessionCookieConfig 会话配置
        /// <summary>
        /// SessionCookieConfig 会话配置
        /// </summary>
        [PageAdminValidate("SessionCookieConfig")]
        [Description("会话配置")]
        [HttpGet]
        public ActionResult SessionCookieConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "会话配置");
            // A missing session and cookie record gives a blank SessionCookieConfig, so the form
            // shows empty or default values.
            var model = SessionCookieConfigManager.GetModelbyAsc();
            if (model == null)
            {
                model = new SessionCookieConfig();
            }
            // Same pipeline as the other settings forms, with "SessionCookieConfig" as the post
            // validator name.
            var html = SystemUIHelper.ToSetHtml(SessionCookieConfigManager.GetFormValidator("1").SetPostFormValidator("SessionCookieConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region SqlBackupLogList 数据库备份管理
        /// <summary>
        /// SqlBackupLogList 数据库备份管理
        /// </summary>
        [PageAdminValidate("SqlBackupLogList")]
        [Description("数据库备份管理")]
        [HttpGet]
        public ActionResult SqlBackupLogList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.ListModel(webinfo, "数据库备份管理");
            // Backup history grid, built with the same language and translation sets as the other
            // grids.
            var html = SystemUIHelper.ToHtml(SqlBackupLogManager.GetGrid().SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate));
            mo.Content = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("List", mo);
        }
        #endregion

        #region SqlBackupLogEdit 数据库还原管理
        /// <summary>
        /// SqlBackupLog 数据库还原
        /// </summary>
        [PageAdminValidate("SqlBackupLogEdit")]
        [Description("数据库还原管理")]
        [HttpGet]
        public ActionResult SqlBackupLogEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "数据库还原管理");
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            // The new SqlBackupLog is never saved here; it only seeds the restore form's initial
            // values.
            var datamodel = new SqlBackupLog();
            // 1200 seconds = 20 minutes, the preset value of the Time field.
            datamodel.Time = 1200;//20分钟
            // Uses the restore validator, the same kind DataImportLogAdd uses, with
            // "SqlBackupLogEdit" as the post validator name.
            var html = SystemUIHelper.ToSetHtml(SqlBackupLogManager.GetRestoreFormValidator("1").SetPostFormValidator("SqlBackupLogEdit").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), datamodel);
            mo.FormItemList = new HtmlString(html.Value);
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region SqlBackupLogView 获取数据库备份
        /// <summary>
        /// 2 获取数据库备份
        /// </summary>
        /// <returns></returns>
        [PageAdminValidate("SqlBackupLogList")]
        [Description("获取数据库备份")]
        [HttpGet]
        public ActionResult SqlBackupLogView(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "数据库备份/还原管理");
            StringBuilder script = new StringBuilder();
            // Like DataImportLogView, only the base scripts are loaded, because the page shows
            // nothing but an alert when no download happens.
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)));
            // The backup record id comes from the "id" request value with 0 as the fallback.
            var model = SqlBackupLogManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (model == null)
            {
                script.Append(ScriptHelper.GetJqueryScript("Alert('" + "未找到该信息！" + "',3,'" + mo.GetSysUrl("main") + "',false,'error',true);") + Environment.NewLine);
            }
            else
            {
                // For records whose type is 手动备份 or the enum's zero value, a status other than
                // 操作成功 blocks the download even if a file exists. Records of any other type skip
                // the status check and go straight to the file check. Example: a 手动备份 record with
                // a failed status gets this alert.
                if ((model.SqlBackupType == SqlBackupType.手动备份 || model.SqlBackupType == default(SqlBackupType)) && model.Status != SqlBackupStatus.操作成功)
                {
                    script.Append(ScriptHelper.GetJqueryScript("Alert('" + "该次操作未成功备份数据库！" + "',3,'" + mo.GetSysUrl("main") + "',false,'error',true);") + Environment.NewLine);
                }
                else if (!FileHelper.IsExist(model.FilePath))
                {
                    script.Append(ScriptHelper.GetJqueryScript("Alert('" + "文件已删除！" + "',3,'" + mo.GetSysUrl("main") + "',false,'error',true);") + Environment.NewLine);
                }
                else
                {
                    // Returns the backup file as an octet-stream download named after the stored
                    // file, skipping the view.
                    return PrintHelper.dieFile(model.FilePath, FileHelper.GetFileName(model.FilePath), "application/octet-stream");
                }
            }
            // Reached only when one of the three alert branches ran.
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region SqlBackupLogAdd 数据库备份管理
        /// <summary>
        /// SqlBackupLog 数据库备份
        /// </summary>
        [PageAdminValidate("SqlBackupLogAdd")]
        [Description("数据库备份管理")]
        [HttpGet]
        public ActionResult SqlBackupLogAdd(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "数据库备份管理");
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            // The seed record for the backup form; it differs from the restore forms by also
            // presetting MaxSqlLength.
            var datamodel = new SqlBackupLog();
            // 1200 seconds = 20 minutes default for Time.
            datamodel.Time = 1200;//20分钟
            // 512000 is the initial MaxSqlLength shown in the form; the existing note labels it
            // 512kb.
            datamodel.MaxSqlLength = 512000;//512kb
            // GetBackUpFormValidator supplies the backup fields, in contrast to the restore
            // validator of SqlBackupLogEdit.
            var html = SystemUIHelper.ToSetHtml(SqlBackupLogManager.GetBackUpFormValidator("1").SetPostFormValidator("SqlBackupLogAdd").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), datamodel);
            mo.FormItemList = new HtmlString(html.Value);
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region TranslateConfig 翻译配置
        /// <summary>
        /// TranslateConfig 翻译配置
        /// </summary>
        [PageAdminValidate("TranslateConfig")]
        [Description("翻译配置")]
        [HttpGet]
        public ActionResult TranslateConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "翻译配置");
            // A missing translation record gives a blank TranslateConfig so the form still
            // renders.
            var model = TranslateConfigManager.GetModelbyAsc();
            if (model == null)
            {
                model = new TranslateConfig();
            }
            // Same form pipeline, posting under the "TranslateConfig" validator name.
            var html = SystemUIHelper.ToSetHtml(TranslateConfigManager.GetFormValidator("1").SetPostFormValidator("TranslateConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region TranslateParamConfig 翻译参数设置列表
        /// <summary>
        /// TranslateParamConfig 翻译参数设置
        /// </summary>
        [PageAdminValidate("TranslateParamConfig")]
        [Description("翻译参数设置")]
        [HttpGet]
        public ActionResult TranslateParamConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "翻译参数设置");
            // Mode comes from the "m" request value that the #Mode change handler below writes.
            string mode = GetHelper.Get("m");
            // Only a blank m falls back to TranslateHelper.GetCurrent. Unlike FileUploadConfig
            // there is no dictionary check here, so any non-blank value is passed to
            // GetModelbyMode as given.
            if (string.IsNullOrWhiteSpace(mode))
            {
                mode = TranslateHelper.GetCurrent();
            }
            // One parameter record per translation mode, looked up by the chosen mode.
            var model = TranslateParamConfigManager.GetModelbyMode(mode);
            if (model == null)
            {
                // When the translation mode dictionary has entries, the same lookup by mode is
                // made again.
                if (TranslateConfigManager.GetModeDictionary().Count > 0)
                {
                    model = TranslateParamConfigManager.GetModelbyMode(mode);
                }
                // If the record is still missing, or the dictionary was empty, a new record with
                // Mode preset is shown, so the form reflects the requested mode.
                if (model == null)
                {
                    model = new TranslateParamConfig();
                    model.Mode = mode;
                }
            }
            var html = SystemUIHelper.ToSetHtml(TranslateParamConfigManager.GetFormValidator("1").SetPostFormValidator("TranslateParamConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            // Changing #Mode reloads the page with ?m= set to the URL-encoded selection, replacing
            // the query string, so the chosen mode's parameters are loaded without saving.
            script.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#Mode", "change", "window.location.href = \"?m=\" + encodeURIComponent($(this).find(\"option:selected\").val());" + Environment.NewLine)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region UploadConfig 上传配置
        /// <summary>
        /// UploadConfig 上传配置
        /// </summary>
        [PageAdminValidate("UploadConfig")]
        [Description("上传配置")]
        [HttpGet]
        public ActionResult UploadConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "上传配置");
            // A missing upload record gives a blank UploadConfig; this form holds the general
            // upload settings, separate from the per-mode records of FileUploadConfig.
            var model = UploadConfigManager.GetModelbyAsc();
            if (model == null)
            {
                model = new UploadConfig();
            }
            // Same pipeline as the other settings forms, posting under "UploadConfig".
            var html = SystemUIHelper.ToSetHtml(UploadConfigManager.GetFormValidator("1").SetPostFormValidator("UploadConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region UploadFileLogList 上传日志管理
        /// <summary>
        /// UploadFileLogList 上传日志管理
        /// </summary>
        [PageAdminValidate("UploadFileLogList")]
        [Description("上传日志管理")]
        [HttpGet]
        public ActionResult UploadFileLogList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.ListModel(webinfo, "上传日志管理");
            // Upload log grid, built the same way as the other list pages.
            var html = SystemUIHelper.ToHtml(UploadFileLogManager.GetGrid().SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate));
            mo.Content = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("List", mo);
        }
        #endregion

        #region WebConfig 系统配置
        /// <summary>
        /// WebConfig 系统配置
        /// </summary>
        [PageAdminValidate("WebConfig")]
        [Description("系统配置")]
        [HttpGet]
        public ActionResult WebConfig(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "系统配置");
            // A missing system record gives a blank WebConfig so the form still renders.
            var model = WebConfigManager.GetModelbyAsc();
            if (model == null)
            {
                model = new WebConfig();
            }
            // The form is filled from model and tied to the "WebConfig" post validator name.
            var html = SystemUIHelper.ToSetHtml(WebConfigManager.GetFormValidator("1").SetPostFormValidator("WebConfig").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
            mo.FormItemList = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion

        #region WebInfosList 网站信息管理列表
        /// <summary>
        /// WebInfosList 网站信息管理
        /// </summary>
        [PageAdminValidate("WebInfosList")]
        [Description("网站信息设置")]
        [HttpGet]
        public ActionResult WebInfosList(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.ListModel(webinfo, "网站信息设置");
            // Lists site records through WebInfoManager's grid. webinfo here only supplies the
            // language and translations of the page.
            var html = SystemUIHelper.ToHtml(WebInfoManager.GetGrid().SetLanguage(webinfo.Language, webinfo.ListSearchTranslate, webinfo.ListButtonTranslate, webinfo.ListGridTranslate, webinfo.AlertTranslate));
            mo.Content = new HtmlString(html.Value);
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("List", mo);
        }
        #endregion

        #region WebInfosEdit 编辑网站信息
        /// <summary>
        /// WebInfosEdit 编辑
        /// </summary>
        [PageAdminValidate("WebInfosEdit")]
        [Description("网站目录配置")]
        [HttpGet]
        public ActionResult WebInfosEdit(long webId)
        {
            var webinfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webinfo))
            {
                return new HttpNotFoundResult();
            }
            var mo = new ManagerDefaultController.AddModel(webinfo, "网站目录配置");
            StringBuilder script = new StringBuilder();
            script.Append(ScriptHelper.GetInIframeScript(mo.GetSysUrl("main")));
            // The record to edit comes from the "id" request value, not from webId. webId picks
            // the site whose language and translations dress the page, while id picks the site
            // being edited.
            var model = WebInfoManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // With a record found, the update form is filled from it and its scripts are added.
            if (model != null)
            {
                var html = SystemUIHelper.ToSetHtml(WebInfoManager.GetUpdateFormValidator("1").SetPostFormValidator("WebInfosEdit").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
                mo.FormItemList = new HtmlString(html.Value);
                script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
            }
            else
            {
                // With no record found, a blank WebInfo still renders the form, so the page and
                // its scripts load normally before the alert below runs.
                model = new WebInfo();
                var html = SystemUIHelper.ToSetHtml(WebInfoManager.GetUpdateFormValidator("1").SetPostFormValidator("WebInfosEdit").SetLanguage(webinfo.Language, webinfo.AddEditTranslate), model);
                mo.FormItemList = new HtmlString(html.Value);
                script.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(html.Key)));
                // Unlike the download pages, the alert passes 'back' instead of the "main" system
                // URL.
                script.Append(ScriptHelper.GetJqueryScript("Alert('" + "未找到该信息！" + "',3,'back',false,'error',true);") + Environment.NewLine);
            }
            // Both branches end here, so ScriptCss always holds the iframe script and the form
            // scripts, plus the alert when no record was found.
            mo.ScriptCss = new HtmlString(script.ToString());
            return View("Add", mo);
        }
        #endregion
    }
}
