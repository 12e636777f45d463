/*
 * Admin HTTP POST endpoints on ApiManagerController that manage email logs, email templates, kind
 * templates, Razor templates, SMS templates and the SMS parameter configuration. Each list action
 * starts from an always-true expression predicate, narrows it by an optional posted title (and by
 * webId for kind and Razor templates), fetches every match from the matching manager and wraps it
 * with that manager's grid and the posted page number. Each write action gets the admin principal,
 * passes the posted data or ids to a manager, and writes a permissions log entry on success or
 * failure. Every exit returns through SetCurrentPostLang.
 */
using Lanravia.Models;
using Lanravia.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using log4net;
using System.Web;
using System.Web.Http.Results;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Common;
using System.IO.Compression;

namespace Lanravia.Controllers
{
    public partial class ApiManagerController : MyApiController
    {
        #region EmailLog
        /// <summary>
        /// Reads one record id from the posted "id" field, defaulting to 0 when it is absent, and
        /// passes only that id to EmailLogManager.Update; no other posted field is read here.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EmailLogEdit", false)]
        [System.ComponentModel.Description("编辑邮件日志")]
        public ResultModel EmailLogEdit(long webId)
        {
            // This starting result is always replaced by the manager's result below, because this
            // method has no early return, so its name and code never reach the caller.
            ResultModel rm = new ResultModel("EmailLogEditAPI", 0);
            // The principal is fetched before the manager call so its ID, UserName and Name can go
            // into the permissions log on both the success and the failure branch.
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            long ID = PostHelper.GetLong("id", 0);
            // Built from the id alone before the update, so the same text serves both branches:
            // success prefixes it with the success marker, and failure appends the failure marker
            // and the manager's showMessage.
            string logMessage = "重发邮件[ID:" + ID + "]";
            rm = EmailLogManager.Update(ID);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailLogLogType.EmailLog, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                // On success the literal "location" overwrites whatever content
                // EmailLogManager.Update put into the result.
                rm.content = "location";
            }
            else
            {
                // Appending rm.showMessage records the manager's own failure reason in the
                // permissions log, next to the message text that the caller also receives.
                PermissionsLogManager.Insert(PermissionsLogType.EmailLogLogType.EmailLog, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Deletes several email log records in one request; ids come as one comma-separated posted
        /// "id" value, for example "3,7".
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EmailLogDelete", false)]
        [System.ComponentModel.Description("删除邮件日志")]
        public ResultModel EmailLogDelete(long webId)
        {
            ResultModel rm = new ResultModel("EmailLogDeleteAPI", 0);
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            // A null or empty id list ends the request with code 10000 before any deletion and
            // before any permissions log entry, so an empty selection leaves no audit record.
            if (idList == null || idList.Count == 0)
            {
                rm.Set(false, 10000L, "请选择要操作的信息");
                return rm.SetCurrentPostLang();
            }
            // The whole id list is serialized with ToJsonString, so one log entry covers every id
            // in the batch instead of one entry per record.
            string logMessage = "删除邮件日志[ID:" + idList.ToJsonString() + "]资料";
            rm = EmailLogManager.DeleteList(idList);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailLogLogType.EmailLog, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);
                // A successful delete returns empty content, unlike add and edit, which return
                // "location".
                rm.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailLogLogType.EmailLog, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }
        #endregion

        #region EmailTemplate
        /// <summary>
        /// Ignores the posted page size and passes the full filtered list with the page index to
        /// ToResultJson.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EmailTemplateList", false)]
        [System.ComponentModel.Description("获取邮件模板列表")]
        public ResultModel EmailTemplateList(long webId, [FromBody]GetEmailTemplateListModel model)
        {
            ResultModel rm = new ResultModel("EmailTemplateList", 0);
            int pageIndex = PostHelper.GetInt("page", 1); //为first传递过来的页码
            int pageSize = PostHelper.GetInt("rp", 23);   //为rp传递过来的参数
            // Page numbers below 1, such as 0 or -3, are raised to 1 before they reach
            // ToResultJson.
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            if (pageSize < 1 || pageSize > 2000)
            {
                pageSize = 20;
            }
            long total = 0;
            // The always-true seed lets optional filters be chained with And; when no title is
            // posted, every email template matches.
            Expression<Func<EmailTemplate, bool>> predicate = x => true;
            // 拼接查询条件，根据情况这里可以自行更改
            if (model == null) { model = new GetEmailTemplateListModel(); }
            // The model was swapped for an empty one above when the body was missing, so
            // model.title can be read without a null check; a null, empty or whitespace-only title
            // adds no filter.
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                // The lambda captures model, so the filter uses the posted title as a substring of
                // TemplateName; a title "reg" matches any name that contains "reg".
                predicate = predicate.And(li => li.TemplateName.Contains(model.title));
            }
            // Fetches all matching rows into one list; the dictionary pairs the ID and addTime
            // selectors with false flags that the manager uses to order them.
            var query = EmailTemplateManager.GetAllList(0, predicate, new Dictionary<Expression<Func<EmailTemplate, object>>, bool>() { { m => m.ID, false }, { m => m.addTime, false } });
            // A null list counts as 0 rows; otherwise the total is the number of rows fetched, not
            // a separate count query.
            total = query == null ? 0 : query.Count;
            // ToResultJson receives the manager's grid definition, the clamped page index, the
            // total and the full list, and the result is stored as the success payload.
            rm.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(EmailTemplateManager.GetGrid(), pageIndex, total, query));
            return rm.SetCurrentPostLang();
        }

        //根据传递过来的参数，查询条件
        public class GetEmailTemplateListModel
        {
            /// <summary>
            /// Optional substring filter for the list query; null or whitespace means no filter.
            /// </summary>
            public string title { set; get; }
        }

        /// <summary>
        /// Edits an existing email template identified by the posted "id".
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EmailTemplateEdit", false)]
        [System.ComponentModel.Description("编辑邮件模板")]
        public ResultModel EmailTemplateEdit(long webId)
        {
            ResultModel rm = new ResultModel("EmailTemplateEditAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            EmailTemplate tmodel = new EmailTemplate();
            // The id is read from the posted "id" field before the other fields, defaulting to 0
            // when missing.
            tmodel.ID = PostHelper.GetInt("id", 0);
            // The log text uses only the id, so it is fixed before UI.GetPostValue runs.
            string logMessage = "修改邮件模板[ID:" + tmodel.ID + "]";
            // Uses the same GetFormValidator("1") array as EmailTemplateAdd, so add and edit hand
            // the same field set to UI.GetPostValue.
            UI.GetPostValue(tmodel, EmailTemplateManager.GetFormValidator("1").formValidatorArray);
            // Update receives the whole tmodel, and its result replaces the starting rm for the
            // logging and response below.
            rm = EmailTemplateManager.Update(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailTemplateLogType.EmailTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailTemplateLogType.EmailTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Adds an email template built from the posted form; unlike edit, no id is read or
        /// assigned first.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EmailTemplateAdd", false)]
        [System.ComponentModel.Description("添加邮件模板")]
        public ResultModel EmailTemplateAdd(long webId)
        {
            ResultModel rm = new ResultModel("EmailTemplateAddAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            EmailTemplate tmodel = new EmailTemplate();
            UI.GetPostValue(tmodel, EmailTemplateManager.GetFormValidator("1").formValidatorArray);
            // Built after the UI.GetPostValue call, so the logged name is whatever TemplateName
            // holds once that call returns.
            string logMessage = "添加邮件模板[" + tmodel.TemplateName + "]";
            rm = EmailTemplateManager.Insert(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailTemplateLogType.EmailTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailTemplateLogType.EmailTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Same batch-delete flow as EmailLogDelete, applied to email templates.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("EmailTemplateDelete", false)]
        [System.ComponentModel.Description("删除邮件模板")]
        public ResultModel EmailTemplateDelete(long webId)
        {
            ResultModel rm = new ResultModel("EmailTemplateDeleteAPI", 0);
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                rm.Set(false, 10000L, "请选择要操作的信息");
                return rm.SetCurrentPostLang();
            }
            string logMessage = "删除邮件模板[ID:" + idList.ToJsonString() + "]资料";
            // EmailTemplateManager.DeleteList receives only the ids, with no webId, which matches
            // the list action's lack of a site filter.
            rm = EmailTemplateManager.DeleteList(idList);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailTemplateLogType.EmailTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);
                rm.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.EmailTemplateLogType.EmailTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }
        #endregion

        #region KindTemplate

        /// <summary>
        /// Like EmailTemplateList, but scoped to the site given by webId, filtered on Title, and
        /// ordered by sortTime and then ID.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("KindTemplateList", false)]
        [System.ComponentModel.Description("获取内容模板列表")]
        public ResultModel KindTemplateList(long webId, [FromBody]GetKindTemplateListModel model)
        {
            ResultModel rm = new ResultModel("KindTemplateList", 0);
            int pageIndex = PostHelper.GetInt("page", 1); //为first传递过来的页码
            int pageSize = PostHelper.GetInt("rp", 23);   //为rp传递过来的参数
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            if (pageSize < 1 || pageSize > 2000)
            {
                pageSize = 20;
            }
            long total = 0;
            // The predicate is narrowed to rows whose webinfoId equals webId before any title
            // filter, so one site's list never includes another site's kind templates.
            Expression<Func<KindTemplate, bool>> predicate = x => true;
            // 拼接查询条件，根据情况这里可以自行更改
            predicate = predicate.And(li => li.webinfoId == webId);
            if (model == null) { model = new GetKindTemplateListModel(); }
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                predicate = predicate.And(li => li.Title.Contains(model.title));
            }
            // sortTime and then ID are paired with true flags, where the email and SMS lists pass
            // false.
            var query = KindTemplateManager.GetAllList(0, predicate, new Dictionary<Expression<Func<KindTemplate, object>>, bool>() { { m => m.sortTime, true }, { m => m.ID, true } });
            total = query == null ? 0 : query.Count;
            rm.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(KindTemplateManager.GetGrid(), pageIndex, total, query));
            return rm.SetCurrentPostLang();
        }

        //根据传递过来的参数，查询条件
        public class GetKindTemplateListModel
        {
            public string title { set; get; }
        }

        /// <summary>
        /// Edits a kind template; all kind template operations share the KindTemplateList log type.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("KindTemplateEdit", false)]
        [System.ComponentModel.Description("编辑内容模板")]
        public ResultModel KindTemplateEdit(long webId)
        {
            ResultModel rm = new ResultModel("KindTemplateEditAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            KindTemplate tmodel = new KindTemplate();
            tmodel.ID = PostHelper.GetInt("id", 0);
            string logMessage = "修改内容模板[ID:" + tmodel.ID + "]";
            UI.GetPostValue(tmodel, KindTemplateManager.GetFormValidator("1").formValidatorArray);
            // Update receives only tmodel, with no webId argument, unlike
            // RazorCshtmlManager.Update.
            rm = KindTemplateManager.Update(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.KindTemplateLogType.KindTemplateList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.KindTemplateLogType.KindTemplateList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidate("KindTemplateAdd", false)]
        [System.ComponentModel.Description("添加内容模板")]
        public ResultModel KindTemplateAdd(long webId)
        {
            ResultModel rm = new ResultModel("KindTemplateAddAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            KindTemplate tmodel = new KindTemplate();
            UI.GetPostValue(tmodel, KindTemplateManager.GetFormValidator("1").formValidatorArray);
            // webinfoId is assigned after UI.GetPostValue, so the route's webId is the value
            // stored, whatever that call left in the field.
            tmodel.webinfoId = webId;
            string logMessage = "添加内容模板[" + tmodel.Title + "]";
            rm = KindTemplateManager.Insert(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.KindTemplateLogType.KindTemplateList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.KindTemplateLogType.KindTemplateList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Batch delete for kind templates, scoped to a site.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("KindTemplateDelete", false)]
        [System.ComponentModel.Description("删除内容模板")]
        public ResultModel KindTemplateDelete(long webId)
        {
            ResultModel rm = new ResultModel("KindTemplateDeleteAPI", 0);
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                rm.Set(false, 10000L, "请选择要操作的信息");
                return rm.SetCurrentPostLang();
            }
            string logMessage = "删除内容模板[ID:" + idList.ToJsonString() + "]资料";
            // DeleteList receives webId along with the ids, unlike the email template delete.
            rm = KindTemplateManager.DeleteList(webId, idList);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.KindTemplateLogType.KindTemplateList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);
                rm.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.KindTemplateLogType.KindTemplateList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }
        #endregion

        #region RazorCshtml
        /// <summary>
        /// Lists Razor templates for the site given by webId, ordered only by ID.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("RazorCshtmlList", false)]
        [System.ComponentModel.Description("获取Razor模板列表")]
        public ResultModel RazorCshtmlList(long webId, [FromBody]GetRazorCshtmlListModel model)
        {
            ResultModel rm = new ResultModel("RazorCshtmlList", 0);
            int pageIndex = PostHelper.GetInt("page", 1); //为first传递过来的页码
            int pageSize = PostHelper.GetInt("rp", 23);   //为rp传递过来的参数
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            if (pageSize < 1 || pageSize > 2000)
            {
                pageSize = 20;
            }
            long total = 0;
            // The seed predicate is then narrowed to rows whose WebInfoId equals webId before the
            // optional Title filter.
            Expression<Func<RazorCshtml, bool>> predicate = x => true;
            // 拼接查询条件，根据情况这里可以自行更改
            predicate = predicate.And(li => li.WebInfoId == webId);
            if (model == null) { model = new GetRazorCshtmlListModel(); }
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                predicate = predicate.And(li => li.Title.Contains(model.title));
            }
            // A single ID selector with a false flag is the only ordering passed to the manager
            // here.
            var query = RazorCshtmlManager.GetAllList(0, predicate, new Dictionary<Expression<Func<RazorCshtml, object>>, bool>() { { m => m.ID, false } });
            total = query == null ? 0 : query.Count;
            rm.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(RazorCshtmlManager.GetGrid(), pageIndex, total, query));
            return rm.SetCurrentPostLang();
        }

        //根据传递过来的参数，查询条件
        public class GetRazorCshtmlListModel
        {
            public string title { set; get; }
        }

        /// <summary>
        /// Edits a Razor template; the site id goes to the manager instead of onto the model.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("RazorCshtmlEdit", false)]
        [System.ComponentModel.Description("编辑Razor模板")]
        public ResultModel RazorCshtmlEdit(long webId)
        {
            ResultModel rm = new ResultModel("RazorCshtmlEditAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            RazorCshtml tmodel = new RazorCshtml();
            tmodel.ID = PostHelper.GetInt("id", 0);
            string logMessage = "修改Razor模板[ID:" + tmodel.ID + "]";
            // Edit asks GetFormValidator for "1" with false, while RazorCshtmlAdd passes true, so
            // the two actions can hand different validator arrays to UI.GetPostValue.
            UI.GetPostValue(tmodel, RazorCshtmlManager.GetFormValidator("1", false).formValidatorArray);
            // Update receives webId as a separate argument alongside tmodel.
            rm = RazorCshtmlManager.Update(tmodel, webId);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.RazorCshtmlLogType.RazorCshtmlList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.RazorCshtmlLogType.RazorCshtmlList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        [HttpPost]
        [ApiAdminValidate("RazorCshtmlAdd", false)]
        [System.ComponentModel.Description("添加Razor模板")]
        public ResultModel RazorCshtmlAdd(long webId)
        {
            ResultModel rm = new ResultModel("RazorCshtmlAddAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            RazorCshtml tmodel = new RazorCshtml();
            // Add passes true as the second GetFormValidator argument, unlike edit.
            UI.GetPostValue(tmodel, RazorCshtmlManager.GetFormValidator("1", true).formValidatorArray);
            string logMessage = "添加Razor模板[" + tmodel.Title + "]";
            // Insert receives webId as an argument; this action never sets a site field on tmodel.
            rm = RazorCshtmlManager.Insert(tmodel, webId);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.RazorCshtmlLogType.RazorCshtmlList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.RazorCshtmlLogType.RazorCshtmlList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Batch delete for Razor templates.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("RazorCshtmlDelete", false)]
        [System.ComponentModel.Description("删除Razor模板")]
        public ResultModel RazorCshtmlDelete(long webId)
        {
            ResultModel rm = new ResultModel("RazorCshtmlDeleteAPI", 0);
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                rm.Set(false, 10000L, "请选择要操作的信息");
                return rm.SetCurrentPostLang();
            }
            string logMessage = "删除Razor模板[ID:" + idList.ToJsonString() + "]资料";
            // As with kind templates, DeleteList receives webId together with the id list.
            rm = RazorCshtmlManager.DeleteList(webId, idList);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.RazorCshtmlLogType.RazorCshtmlList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);
                rm.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.RazorCshtmlLogType.RazorCshtmlList, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }
        #endregion

        #region SmsParamConfig

        /// <summary>
        /// Updates the SMS parameter configuration; no id is read, and a fresh SmsParamConfig
        /// filled by UI.GetPostValue goes straight to Update.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SmsParamConfig", false)]
        [System.ComponentModel.Description("编辑短信配置")]
        public ResultModel SmsParamConfig(long webId)
        {
            ResultModel rm = new ResultModel("SmsParamConfigAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Fixed text with no id or name, because this action reads no record key.
            string logMessage = "修改短信配置";
            SmsParamConfig tmodel = new SmsParamConfig();
            UI.GetPostValue(tmodel, SmsParamConfigManager.GetFormValidator("1").formValidatorArray);
            rm = SmsParamConfigManager.Update(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsParamConfigLogType.SmsParamConfig, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsParamConfigLogType.SmsParamConfig, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }
        #endregion

        #region SmsTemplate
        /// <summary>
        /// Same list flow as EmailTemplateList, for SMS templates: no site filter, a TemplateName
        /// substring filter, and ID then AddTime with false flags.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SmsTemplateList", false)]
        [System.ComponentModel.Description("获取短信模板列表")]
        public ResultModel SmsTemplateList(long webId, [FromBody]GetSmsTemplateListModel model)
        {
            ResultModel rm = new ResultModel("SmsTemplateList", 0);
            int pageIndex = PostHelper.GetInt("page", 1); //为first传递过来的页码
            int pageSize = PostHelper.GetInt("rp", 23);   //为rp传递过来的参数
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            if (pageSize < 1 || pageSize > 2000)
            {
                pageSize = 20;
            }
            long total = 0;
            Expression<Func<SmsTemplate, bool>> predicate = x => true;
            // 拼接查询条件，根据情况这里可以自行更改
            if (model == null) { model = new GetSmsTemplateListModel(); }
            if (!string.IsNullOrWhiteSpace(model.title))
            {
                predicate = predicate.And(li => li.TemplateName.Contains(model.title));
            }
            var query = SmsTemplateManager.GetAllList(0, predicate, new Dictionary<Expression<Func<SmsTemplate, object>>, bool>() { { m => m.ID, false }, { m => m.AddTime, false } });
            total = query == null ? 0 : query.Count;
            rm.Set(true, 0L, "获取数据成功！", SystemUIHelper.ToResultJson(SmsTemplateManager.GetGrid(), pageIndex, total, query));
            return rm.SetCurrentPostLang();
        }

        //根据传递过来的参数，查询条件
        public class GetSmsTemplateListModel
        {
            public string title { set; get; }
        }

        /// <summary>
        /// Edits an SMS template through UpdateInsert, the same manager call that SmsTemplateAdd
        /// uses.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SmsTemplateEdit", false)]
        [System.ComponentModel.Description("编辑短信模板")]
        public ResultModel SmsTemplateEdit(long webId)
        {
            ResultModel rm = new ResultModel("SmsTemplateEditAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            SmsTemplate tmodel = new SmsTemplate();
            tmodel.ID = PostHelper.GetInt("id", 0);
            string logMessage = "修改短信模板[ID:" + tmodel.ID + "]";
            UI.GetPostValue(tmodel, SmsTemplateManager.GetFormValidator("1").formValidatorArray);
            // tmodel.ID holds the posted id, 0 when absent, and this is the only input that
            // differs from the add action's call.
            rm = SmsTemplateManager.UpdateInsert(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Adds an SMS template through UpdateInsert, leaving tmodel.ID unassigned before the call.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SmsTemplateAdd", false)]
        [System.ComponentModel.Description("添加短信模板")]
        public ResultModel SmsTemplateAdd(long webId)
        {
            ResultModel rm = new ResultModel("SmsTemplateAddAPI", 0);
            AuthorizeIdentity<PermissionsAdmin> principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            SmsTemplate tmodel = new SmsTemplate();
            UI.GetPostValue(tmodel, SmsTemplateManager.GetFormValidator("1").formValidatorArray);
            // Built after UI.GetPostValue, so it logs the TemplateName that tmodel holds once that
            // call returns.
            string logMessage = "添加短信模板[" + tmodel.TemplateName + "]";
            rm = SmsTemplateManager.UpdateInsert(tmodel);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);

                rm.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }

        /// <summary>
        /// Deletes exactly one SMS template per request, unlike the batch deletes above.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("SmsTemplateDelete", false)]
        [System.ComponentModel.Description("删除短信模板")]
        public ResultModel SmsTemplateDelete(long webId)
        {
            ResultModel rm = new ResultModel("SmsTemplateDeleteAPI", 0);
            var principal = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> idList = PostHelper.GetLongList("id", ',');
            if (idList == null || idList.Count == 0)
            {
                rm.Set(false, 10000L, "请选择要操作的信息");
                return rm.SetCurrentPostLang();
            }
            // More than one id, such as "5,6", returns code 10001 with no deletion and no log
            // entry; "5" passes through.
            if (idList.Count > 1)
            {
                rm.Set(false, 10001L, "每次仅可操作一条信息");
                return rm.SetCurrentPostLang();
            }
            string logMessage = "删除短信模板[ID:" + idList.ToJsonString() + "]资料";
            // idList[0] is the only element here, because the two guards above leave a count of
            // exactly 1.
            rm = SmsTemplateManager.DeletebyId(idList[0]);
            if (rm.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, "成功" + logMessage);
                rm.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SmsTemplateLogType.SmsTemplate, principal.UserModel.ID, principal.UserModel.UserName, principal.UserModel.Name, logMessage + "失败:" + rm.showMessage);
            }
            return rm.SetCurrentPostLang();
        }
        #endregion
    }
}
