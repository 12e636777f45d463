/*
 * Admin-only API actions for a management back end: paged, filtered lists of data-import, SQL
 * backup/restore and upload logs, inserts and deletes on those logs, and updates to several
 * configuration records (email, file upload, font, session/cookie, translation, upload). Each
 * write action follows one shape: fetch the current admin principal, bind posted form fields into
 * a new model through a manager-supplied validator array, call the manager, write a permissions
 * log entry whose text says success or failure, then return the manager's result after
 * SetCurrentPostLang. List actions read page and rp, compose a LINQ expression from optional
 * filters in a bound body model, and pass it with sort keys to the manager's GetAllList, which
 * also reports the total match count. Delete actions read a comma-separated id list and stop early
 * with code 10000 when it is empty. Actions share no fields; everything comes from the request and
 * the static helpers and managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Lanravia.BLL;
using Lanravia.Models;
using Lanravia.Enum;
using Lanravia.PermissionsLogType;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Web.Http;
using System.Net.Http;
using Quartz;
using System.Web.Http.Controllers;

namespace Lanravia.Controllers
{
    /// <summary>
    /// API接口
    /// </summary>
    public partial class ApiManagerController : MyApiController
    {
        #region 添加导入数据信息
        /// <summary>
        /// 获取数据导入列表
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("DataImportLogList")]
        [Description("获取数据导入列表")]
        public ResultModel DataImportLogList(long webId, [System.Web.Http.FromBody] GetDataImportLogListModel model)
        {
            // The name passed here has no "API" suffix, unlike the insert, update and delete
            // actions below.
            ResultModel result = new ResultModel("DataImportLogList");
            // page and rp are read from posted values through PostHelper, not from the bound body
            // model, so clients send them as separate fields.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            // Paging is clamped before the query: page -3 becomes 1; rp 0 or 5000 becomes 20; rp
            // 100 stays 100. When rp is absent the default is 23, which lies inside the range and
            // is kept.
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long recordCount = 0;
            // Starting from an always-true predicate lets each optional filter be ANDed on without
            // a special first case; with no filters set, every DataImportLog row matches.
            Expression<Func<DataImportLog, bool>> condition = MyExtensions.True<DataImportLog>();
            // Title filters by substring, and a title that is only whitespace is treated as
            // absent.
            if (!string.IsNullOrWhiteSpace(model.Title)) { condition = condition.And(li => li.Title.Contains(model.Title)); }
            // This check uses IsNullOrEmpty, so a whitespace-only TableModel still applies and
            // demands an exact match against that whitespace string.
            if (!string.IsNullOrEmpty(model.TableModel))
            {
                condition = condition.And(li => li.TableModel == model.TableModel);
            }
            // MinTime is inclusive and MaxTime exclusive, a half-open range. A MinTime of midnight
            // and a MaxTime of the next midnight cover exactly one day with no overlap between
            // consecutive days.
            if (model.MinTime != null) { condition = condition.And(li => li.AddTime >= model.MinTime); }
            if (model.MaxTime != null) { condition = condition.And(li => li.AddTime < model.MaxTime); }
            // Sort keys are AddTime and then ID, each paired with the flag true; recordCount comes
            // back as the total number of matches for the pager, not the size of this page.
            IList<DataImportLog> list = BLL.DataImportLogManager.GetAllList(rp, page, out recordCount, new Dictionary<Expression<Func<DataImportLog, object>>, bool>() { { m => m.AddTime, true }, { m => m.ID, true } }, condition);
            // ToResultJson combines the grid definition, current page, total count and page rows
            // into the content; code 0 marks success.
            result.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(BLL.DataImportLogManager.GetGrid(), page, recordCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 导入数据信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("DataImportLogAdd")]
        [Description("导入数据信息")]
        public ResultModel DataImportLogAdd(long webId)
        {
            ResultModel result = new ResultModel("DataImportLogAddAPI");
            // The principal supplies only the ID, UserName and Name written into the permissions
            // log below.
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            DataImportLog model = new DataImportLog();
            // The restore validator array decides which posted fields are copied into the new
            // model; properties it does not list keep their constructor values.
            UI.GetPostValue(model, DataImportLogManager.GetRestoreFormValidator("1").formValidatorArray);
            // The log text is built before the insert, so both the success and the failure entries
            // record the submitted Title.
            string log = "导入数据信息[ID:" + model.Title + "]";
            // The manager's result replaces the one created above, so success, showMessage and
            // content now come from Insert.
            result = Lanravia.BLL.DataImportLogManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(DataImportLogLogType.DataImportLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                // Only on success is content overwritten with the string "location"; on failure
                // the manager's content is left as returned.
                result.content = "location";
            }
            else
            {
                // The failure entry appends the manager's showMessage, so the log records why the
                // insert was rejected.
                PermissionsLogManager.Insert(DataImportLogLogType.DataImportLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 删除数据导入信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("DataImportLogDelete")]
        [Description("删除数据导入信息")]
        public ResultModel DataImportLogDelete(long webId)
        {
            ResultModel result = new ResultModel("DataImportLogDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // The posted "id" value is split on commas into longs, e.g. "3,7,12" gives [3, 7, 12].
            List<long> id = PostHelper.GetLongList("id", ',');
            // A missing or empty id list returns code 10000 at once; no manager call is made and
            // no permissions log is written.
            if (id == null || id.Count == 0) { result.Set(false, 10000L, "请选择要操作的信息", null, false); return result.SetCurrentPostLang(); }
            // The ids are serialized as JSON for the log, so the example above is recorded as
            // [3,7,12].
            string log = "删除数据导入参数信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";
            result = Lanravia.BLL.DataImportLogManager.DeleteList(id);
            if (result.success)
            {
                PermissionsLogManager.Insert(DataImportLogLogType.DataImportLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                // Content is cleared on success rather than set to "location".
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(DataImportLogLogType.DataImportLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion

        #region 邮箱配置

        /// <summary>
        /// 编辑邮箱配置
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("EmailConfig")]
        [Description("编辑邮箱配置")]
        public ResultModel EmailConfig(long webId)
        {
            // Email, file-upload, font, session/cookie and translation settings, and the upload
            // config further down, all use this same update sequence; only the model type, manager
            // and log type change.
            ResultModel result = new ResultModel("EmailConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "修改邮箱配置";
            EmailParamConfig model = new EmailParamConfig();
            // Unlike the data-import insert, binding uses GetFormValidator rather than a restore
            // or backup variant.
            UI.GetPostValue(model, EmailParamConfigManager.GetFormValidator("1").formValidatorArray);
            // Update receives a fresh model holding only the posted fields the validator lists; no
            // existing record is loaded first.
            result = EmailParamConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(EmailParamConfigLogType.EmailParamConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                // On success content becomes "location", matching the data-import insert.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(EmailParamConfigLogType.EmailParamConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        #endregion

        #region 上传文件配置


        /// <summary>
        /// 编辑上传参数
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("FileUploadConfig")]
        [Description("编辑上传参数")]
        public ResultModel FileUploadConfig(long webId)
        {
            ResultModel result = new ResultModel("FileUploadConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "编辑上传参数";
            FileUploadConfig model = new FileUploadConfig();
            // The field list comes from FileUploadConfigManager; this record is separate from the
            // UploadConfig edited later in the class.
            UI.GetPostValue(model, FileUploadConfigManager.GetFormValidator("1").formValidatorArray);
            result = FileUploadConfigManager.Update(model);
            if (result.success)
            {
                // Each configuration action logs under its own log type, so entries can be told
                // apart by area.
                PermissionsLogManager.Insert(FileUploadConfigLogType.FileUploadConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(FileUploadConfigLogType.FileUploadConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion


        #region 字体处理

        /// <summary>
        /// 编辑字体配置
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("FontParamConfig")]
        [Description("编辑字体配置")]
        public ResultModel FontParamConfig(long webId)
        {
            ResultModel result = new ResultModel("FontParamConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "修改字体配置";
            FontParamConfig model = new FontParamConfig();
            // Binding follows the same pattern: a new FontParamConfig filled from posted fields
            // named by the validator.
            UI.GetPostValue(model, FontParamConfigManager.GetFormValidator("1").formValidatorArray);
            result = FontParamConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(FontParamConfigLogType.FontParamConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                // On failure the log records the manager's showMessage and result.content is left
                // unchanged.
                PermissionsLogManager.Insert(FontParamConfigLogType.FontParamConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        #endregion

        #region Session / cookie 配置

        /// <summary>
        /// 编辑会话配置
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("SessionCookieConfig")]
        [Description("编辑会话配置")]
        public ResultModel SessionCookieConfig(long webId)
        {
            ResultModel result = new ResultModel("SessionCookieConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "修改会话配置";
            SessionCookieConfig model = new SessionCookieConfig();
            // Session and cookie settings bind through their own manager's validator list.
            UI.GetPostValue(model, SessionCookieConfigManager.GetFormValidator("1").formValidatorArray);
            result = SessionCookieConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(SessionCookieConfigLogType.SessionCookieConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(SessionCookieConfigLogType.SessionCookieConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            // The language step runs on both the success and the failure result.
            return result.SetCurrentPostLang();
        }

        #endregion

        #region 数据库脚本操作
        #region 添加数据库备份信息
        /// <summary>
        /// 获取数据库备份/还原列表
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("SqlBackupLogList")]
        [Description("获取数据库备份/还原列表")]
        public ResultModel SqlBackupLogList(long webId, [System.Web.Http.FromBody] GetSqlBackupLogListModel model)
        {
            // The backup/restore list uses the same paging clamp, half-open time range and
            // AddTime-then-ID sort keys as the data-import list.
            ResultModel result = new ResultModel("SqlBackupLogList");
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long recordCount = 0;
            Expression<Func<SqlBackupLog, bool>> condition = MyExtensions.True<SqlBackupLog>();
            if (!string.IsNullOrWhiteSpace(model.Title)) { condition = condition.And(li => li.Title.Contains(model.Title)); }
            // SqlBackupType is nullable here; when supplied it must match exactly, so manual
            // backups and manual restores can be listed separately.
            if (model.SqlBackupType != null) { condition = condition.And(li => li.SqlBackupType == model.SqlBackupType); }
            if (model.MinTime != null) { condition = condition.And(li => li.AddTime >= model.MinTime); }
            if (model.MaxTime != null) { condition = condition.And(li => li.AddTime < model.MaxTime); }
            IList<SqlBackupLog> list = BLL.SqlBackupLogManager.GetAllList(rp, page, out recordCount, new Dictionary<Expression<Func<SqlBackupLog, object>>, bool>() { { m => m.AddTime, true }, { m => m.ID, true } }, condition);
            result.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(BLL.SqlBackupLogManager.GetGrid(), page, recordCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 导入数据库脚本信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("SqlBackupLogEdit")]
        [Description("导入数据库脚本信息")]
        public ResultModel SqlBackupLogEdit(long webId)
        {
            ResultModel result = new ResultModel("SqlBackupLogEditAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            SqlBackupLog model = new SqlBackupLog();
            // Binding uses the restore validator, which can differ from the backup validator used
            // by SqlBackupLogAdd.
            UI.GetPostValue(model, SqlBackupLogManager.GetRestoreFormValidator("1").formValidatorArray);
            // The type is set after binding, so any posted SqlBackupType value is overwritten and
            // this action always records 手动还原.
            model.SqlBackupType = SqlBackupType.手动还原;
            string log = "导入数据库脚本信息[ID:" + model.Title + "]";
            // This action inserts a new log row through Insert; nothing is updated despite the
            // action name.
            result = Lanravia.BLL.SqlBackupLogManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(SqlBackupLogLogType.SqlBackupLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(SqlBackupLogLogType.SqlBackupLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 添加数据库备份信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("SqlBackupLogAdd")]
        [Description("添加数据库备份信息")]
        public ResultModel SqlBackupLogAdd(long webId)
        {
            ResultModel result = new ResultModel("SqlBackupLogAddAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            SqlBackupLog model = new SqlBackupLog();
            // The backup validator lists the fields a backup request may post.
            UI.GetPostValue(model, SqlBackupLogManager.GetBackUpFormValidator("1").formValidatorArray);
            // As with the restore action, the type is forced after binding, here to 手动备份.
            model.SqlBackupType = SqlBackupType.手动备份;
            // The log label wraps the Title in brackets without the "ID:" prefix used by the
            // restore action.
            string log = "添加数据库备份信息[" + model.Title + "]";
            result = Lanravia.BLL.SqlBackupLogManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(SqlBackupLogLogType.SqlBackupLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(SqlBackupLogLogType.SqlBackupLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 删除数据库备份信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("SqlBackupLogDelete")]
        [Description("删除数据库备份信息")]
        public ResultModel SqlBackupLogDelete(long webId)
        {
            ResultModel result = new ResultModel("SqlBackupLogDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> id = PostHelper.GetLongList("id", ',');
            // An empty selection returns the same code 10000 response as the data-import delete.
            if (id == null || id.Count == 0) { result.Set(false, 10000L, "请选择要操作的信息", null, false); return result.SetCurrentPostLang(); }
            string log = "删除数据库备份参数信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";
            // DeleteList receives every parsed id in one call; the success or failure logged below
            // covers the whole batch.
            result = Lanravia.BLL.SqlBackupLogManager.DeleteList(id);
            if (result.success)
            {
                PermissionsLogManager.Insert(SqlBackupLogLogType.SqlBackupLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(SqlBackupLogLogType.SqlBackupLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }



        #endregion

        #endregion

        #region 翻译代码处理

        /// <summary>
        /// 编辑翻译配置
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("TranslateConfig")]
        [Description("编辑翻译配置")]
        public ResultModel TranslateConfig(long webId)
        {
            ResultModel result = new ResultModel("TranslateConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "修改翻译配置";
            TranslateConfig model = new TranslateConfig();
            UI.GetPostValue(model, TranslateConfigManager.GetFormValidator("1").formValidatorArray);
            // The translation configuration and translation parameters are separate records with
            // separate managers and log types.
            result = TranslateConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(TranslateConfigLogType.TranslateConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(TranslateConfigLogType.TranslateConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 编辑翻译参数
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("TranslateParamConfig")]
        [Description("编辑翻译参数")]
        public ResultModel TranslateParamConfig(long webId)
        {
            ResultModel result = new ResultModel("TranslateParamConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "编辑翻译参数";
            TranslateParamConfig model = new TranslateParamConfig();
            // The validator list from TranslateParamConfigManager controls which posted fields
            // reach this model.
            UI.GetPostValue(model, TranslateParamConfigManager.GetFormValidator("1").formValidatorArray);
            result = TranslateParamConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(TranslateParamConfigLogType.TranslateParamConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(TranslateParamConfigLogType.TranslateParamConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }


        #endregion

        #region 上传文件处理

        #region 添加上传配置
        /// <summary>
        /// 编辑上传配置
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("UploadConfig")]
        [Description("编辑上传配置")]
        public ResultModel UploadConfig(long webId)
        {
            ResultModel result = new ResultModel("UploadConfigAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            string log = "修改上传配置";
            UploadConfig model = new UploadConfig();
            // Upload configuration follows the same shape; the validator array limits which posted
            // fields are copied.
            UI.GetPostValue(model, UploadConfigManager.GetFormValidator("1").formValidatorArray);
            result = UploadConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(UploadConfigLogType.UploadConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                // Content "location" is set only when Update succeeds.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(UploadConfigLogType.UploadConfig, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        #endregion

        #region 上传日志相关操作

        #region 添加上传日志信息
        /// <summary>
        /// 获取上传日志列表
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("UploadFileLogList")]
        [Description("获取上传日志列表")]
        public ResultModel UploadFileLogList(long webId, [System.Web.Http.FromBody] GetUploadFileLogListModel model)
        {
            ResultModel result = new ResultModel("UploadFileLogList");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // This list is bound to both GET and POST and reads page and rp through RequestHelper
            // instead of PostHelper; the same clamp applies: rp outside 1 to 2000 falls back to
            // 20.
            int page = RequestHelper.GetInt("page", 1);
            int rp = RequestHelper.GetInt("rp", 23);
            if (page < 1) { page = 1; }
            if (rp < 1 || rp > 2000) { rp = 20; }
            long recordCount = 0;
            // The query starts from OrganizationControlScope.可查看数据, so each optional filter below
            // narrows that scope and none can widen it.
            Expression<Func<UploadFileLog, bool>> condition = MyExtensions.True<UploadFileLog>().And(OrganizationControlScope.可查看数据);
            // A missing body is replaced with an empty model, so the property checks below read
            // default values instead of dereferencing null.
            if (model == null) { model = new GetUploadFileLogListModel(); }
            // Only a positive PermissionsAdminId filters by admin; 0 or a negative value leaves
            // all admins in the result.
            if (model.PermissionsAdminId > 0) { condition = condition.And(li => li.AdminId == model.PermissionsAdminId); }
            // The name, file-name and path filters all use substring matching and are skipped when
            // the value is blank or only whitespace.
            if (!string.IsNullOrWhiteSpace(model.AdminName)) { condition = condition.And(li => li.AdminName.Contains(model.AdminName)); }
            if (!string.IsNullOrWhiteSpace(model.Name)) { condition = condition.And(li => li.Name.Contains(model.Name)); }
            if (!string.IsNullOrWhiteSpace(model.OldFileName)) { condition = condition.And(li => li.OldFileName.Contains(model.OldFileName)); }
            if (!string.IsNullOrWhiteSpace(model.FilePath)) { condition = condition.And(li => li.FilePath.Contains(model.FilePath)); }
            // UploadMode is applied only when it is a key of UploadHelper.GetUploadList(); an
            // unknown mode is ignored, so the result is not narrowed to nothing.
            if (!string.IsNullOrWhiteSpace(model.UploadMode) && UploadHelper.GetUploadList().ContainsKey(model.UploadMode)) { condition = condition.And(li => li.UploadMode == model.UploadMode); }
            if (model.UploadType != null) { condition = condition.And(li => li.UploadType == model.UploadType); }
            // The time range is half-open here too: AddTime >= MinTime and AddTime < MaxTime.
            if (model.MinTime != null) { condition = condition.And(li => li.AddTime >= model.MinTime); }
            if (model.MaxTime != null) { condition = condition.And(li => li.AddTime < model.MaxTime); }
            // This overload takes a single sort key, ID with the flag true, rather than the
            // AddTime-then-ID dictionary used by the other lists.
            IList<UploadFileLog> list = BLL.UploadFileLogManager.GetAllList(rp, page, out recordCount, m => m.ID, true, condition);
            result.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(BLL.UploadFileLogManager.GetGrid(), page, recordCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 删除上传日志信息
        /// </summary>
        [System.Web.Http.HttpPost]
        [ApiAdminValidate("UploadFileLogDelete")]
        [Description("删除上传日志信息")]
        public ResultModel UploadFileLogDeleteLog(long webId)
        {
            ResultModel result = new ResultModel("UploadFileLogDeleteLogAPI");
            AuthorizeIdentity<PermissionsAdmin> authorize = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Ids are parsed from the posted comma-separated "id" value; an empty result returns
            // code 10000 before any deletion.
            List<long> id = PostHelper.GetLongList("id", ',');
            if (id == null || id.Count == 0) { result.Set(false, 10000L, "请选择要操作的信息", null, false); return result.SetCurrentPostLang(); }
            string log = "删除上传日志信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";
            // This action calls DeleteListLog rather than the DeleteList used by the other delete
            // actions.
            result = Lanravia.BLL.UploadFileLogManager.DeleteListLog(id);
            if (result.success)
            {
                PermissionsLogManager.Insert(UploadFileLogLogType.UploadFileLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, "成功" + log);
                // Content is cleared on success, as in the other delete actions.
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(UploadFileLogLogType.UploadFileLog, authorize.UserModel.ID, authorize.UserModel.UserName, authorize.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion

        #endregion

        #endregion
    }
}
