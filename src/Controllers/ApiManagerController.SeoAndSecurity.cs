/*
 * Admin Web API actions that manage five kinds of records: supplementary simplified/traditional
 * translation entries, 301 URL redirects, search-engine submission configs (plus an on-demand
 * push), client-id security rows and IP security rows. Each write action gets the signed-in admin
 * principal, builds a model from posted form fields filtered through the matching manager's form
 * validator, and hands it to that manager's Insert, Update, DeleteList or Push. It then writes a
 * permissions log entry that records success or the manager's failure message. Each list action
 * reads and clamps paging values, builds an expression predicate from optional filters and wraps
 * the rows in grid JSON. Every return path passes through SetCurrentPostLang.
 */
using Lanravia.BLL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;
namespace Lanravia.Controllers
{
 
    /// <summary>
    /// 管理员API接口
    /// </summary>
    public partial class ApiManagerController : MyApiController
    {

        #region ====SimplifiedAndTraditionalConversion简繁补充翻译管理====
        #region -- SimplifiedAndTraditionalConversionAdd--

        /// <summary>
        /// 添加简繁补充翻译信息
        /// </summary>
        [HttpPost, ApiAdminValidate("SimplifiedAndTraditionalConversionAdd", false), Description("添加简繁补充翻译信息")]
        public ResultModel SimplifiedAndTraditionalConversionAdd(long webId)
        {
            ResultModel result = new ResultModel("SimplifiedAndTraditionalConversionAddAPI");
            // The principal is read before any work so that both the success and failure branches
            // can record the acting admin's ID, UserName and Name in the permissions log.
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.SimplifiedAndTraditionalConversion model = new Lanravia.Models.SimplifiedAndTraditionalConversion();
            // GetPostValue fills only the fields named in the validator array for form "1". The
            // log message is built after this call so that it shows the posted DefaultValue rather
            // than the empty value of a fresh model.
            UI.GetPostValue(model, SimplifiedAndTraditionalConversionManager.GetFormValidator("1").formValidatorArray);
            String msg = "添加简繁补充翻译信息[" + model.DefaultValue + "]";
            // The ResultModel returned by Insert replaces the local one, so success, showMessage
            // and content from here on come from the manager.
            result = SimplifiedAndTraditionalConversionManager.Insert(model);
            if (result.success)
            {
                // Both branches log under the same log type. Success prefixes "成功" to the message,
                // while failure appends "失败:" and the manager's showMessage, so the log keeps the
                // reason for a rejected insert.
                PermissionsLogManager.Insert(PermissionsLogType.SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                // On success the client receives a query string built from the inserted record's
                // TranslateLanguage, so it can return to the list for that language.
                result.content = "?TranslateLanguage=" + model.TranslateLanguage;
            }
            else
            {
                // On failure content is left as the manager set it; only the log entry is added
                // here.
                PermissionsLogManager.Insert(PermissionsLogType.SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            // The language for the result's message is applied on every exit, including the early
            // rejection in the delete actions.
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- SimplifiedAndTraditionalConversionDelete--
        /// <summary>
        /// 删除简繁补充翻译信息
        /// </summary>
        [HttpPost, ApiAdminValidate("SimplifiedAndTraditionalConversionDelete", false), Description("删除简繁补充翻译信息")]
        public ResultModel SimplifiedAndTraditionalConversionDelete(long webId)
        {
            ResultModel result = new ResultModel("SimplifiedAndTraditionalConversionDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // The posted "id" value is split on commas into longs, so "3,7,9" becomes three IDs.
            // This lets one request delete several rows.
            List<long> ids = PostHelper.GetLongList("id", ',');
            // A missing or empty id list is rejected before DeleteList is called, so nothing is
            // deleted and no log entry is written.
            if (ids == null || ids.Count == 0)
            {
                // Code 10000 with a "select something" message is the shared rejection used by
                // every delete action in this class.
                result.Set(false, 10000, "请选择要操作的信息");
                return result.SetCurrentPostLang();
            }
            // The whole ID list is serialized to JSON for the log, so a batch delete is recorded
            // as one entry that names every ID.
            String msg = "删除简繁补充翻译信息[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
            result = SimplifiedAndTraditionalConversionManager.DeleteList(ids);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                // Content is cleared after a successful delete, unlike add and edit, which return
                // "location".
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.SimplifiedAndTraditionalConversionLogType.SimplifiedAndTraditionalConversionList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        #endregion
        #endregion

        #region ====LinkUrl301ToOther SEO301管理====
        #region -- LinkUrl301ToOtherList--

        /// <summary>
        /// 获取SEO301管理
        /// </summary>
        [HttpPost, ApiAdminValidate("LinkUrl301ToOtherList", false), Description("获取SEO301管理")]
        public ResultModel LinkUrl301ToOtherList(long webId, [FromBody]GetLinkUrl301ToOtherModel model)
        {
            ResultModel result = new ResultModel("LinkUrl301ToOtherList");
            // A missing page defaults to 1 and a missing rp (rows per page) defaults to 23.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            // A page below 1, for example 0 or -3, is raised to 1 so the query never asks for a
            // page before the first.
            if (page < 1)
            {
                page = 1;
            }
            // An rp outside 1..2000 is reset to 20, not to the default of 23. For example, rp=0 or
            // rp=5000 both yield 20 rows per page, while an omitted rp yields 23.
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            // dataCount receives the total number of matching rows from GetAllList through its out
            // parameter, so the grid can show the full count and not only the current page.
            long dataCount = 0;
            // The predicate starts as an always-true expression so filters can be chained with
            // And. With no filters every row matches.
            Expression<Func<LinkUrl301ToOther, bool>> where = MyExtensions.True<LinkUrl301ToOther>();
            // A missing request body is replaced by an empty filter model, so the property checks
            // below do not dereference null.
            if (model == null) { model = new GetLinkUrl301ToOtherModel(); }
            // Blank or whitespace-only OldUrl values are ignored. Otherwise rows whose OldUrl
            // contains the text as a substring are kept.
            if (!string.IsNullOrWhiteSpace(model.OldUrl))
            {
                where = where.And(li => li.OldUrl.Contains(model.OldUrl));
            }
                
            // Rows are fetched one page at a time, with ID as the order key and the flag set to
            // true, and the filtered predicate is passed last.
            IList<LinkUrl301ToOther> datalist = LinkUrl301ToOtherManager.GetAllList(rp, page, out dataCount, m => m.ID, true, where);
            // ToResultJson combines the grid definition, the current page, the total count and the
            // page's rows into the payload sent to the client.
            result.Set(true, 0,  "获取数据成功！",SystemUIHelper.ToResultJson(LinkUrl301ToOtherManager.GetGrid(), page, dataCount, datalist), false);
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- LinkUrl301ToOtherEdit--

        /// <summary>
        /// 编辑SEO301管理
        /// </summary>
        [HttpPost, ApiAdminValidate("LinkUrl301ToOtherEdit", false), Description("编辑SEO301管理")]
        public ResultModel LinkUrl301ToOtherEdit(long webId)
        {
            ResultModel result = new ResultModel("LinkUrl301ToOtherEditAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.LinkUrl301ToOther model = new Lanravia.Models.LinkUrl301ToOther();
            // The record to update is chosen by the posted "id". If it is missing the ID is 0, and
            // the manager's Update decides the outcome.
            model.ID = PostHelper.GetLong("id", 0);
            // The message uses the ID set just above, so it can be built before the other fields
            // are read.
            String msg = "修改SEO301管理[ID:" + model.ID + "]";
            // Only fields in the form "1" validator are copied from the post. The ID set above is
            // not one of the posted fields unless the validator includes it.
            UI.GetPostValue(model, LinkUrl301ToOtherManager.GetFormValidator("1").formValidatorArray);
            result = LinkUrl301ToOtherManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkUrl301ToOtherLogType.LinkUrl301ToOtherList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                // "location" is returned as content after a successful edit, the same value the
                // add actions return.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkUrl301ToOtherLogType.LinkUrl301ToOtherList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- LinkUrl301ToOtherAdd--

        /// <summary>
        /// 添加SEO301管理
        /// </summary>
        [HttpPost, ApiAdminValidate("LinkUrl301ToOtherAdd", false), Description("添加SEO301管理")]
        public ResultModel LinkUrl301ToOtherAdd(long webId)
        {
            ResultModel result = new ResultModel("LinkUrl301ToOtherAddAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.LinkUrl301ToOther model = new Lanravia.Models.LinkUrl301ToOther();
            UI.GetPostValue(model, LinkUrl301ToOtherManager.GetFormValidator("1").formValidatorArray);
            // The new redirect's OldUrl is read after GetPostValue so the log names the source URL
            // that was posted.
            String msg = "添加SEO301管理[" + model.OldUrl + "]";
            result = LinkUrl301ToOtherManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkUrl301ToOtherLogType.LinkUrl301ToOtherList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                // A successful add returns "location" as content, the same value the edit action
                // returns.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkUrl301ToOtherLogType.LinkUrl301ToOtherList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- LinkUrl301ToOtherDelete--
        /// <summary>
        /// 删除SEO301管理
        /// </summary>
        [HttpPost, ApiAdminValidate("LinkUrl301ToOtherDelete", false), Description("删除SEO301管理")]
        public ResultModel LinkUrl301ToOtherDelete(long webId)
        {
            ResultModel result = new ResultModel("LinkUrl301ToOtherDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // The IDs to delete come from the same comma-separated "id" field as the other delete
            // actions.
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
                return result.SetCurrentPostLang();
            }
            String msg = "删除SEO301管理[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
            // The whole list is passed to DeleteList in one call, and a single success flag comes
            // back for the batch.
            result = LinkUrl301ToOtherManager.DeleteList(ids);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkUrl301ToOtherLogType.LinkUrl301ToOtherList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkUrl301ToOtherLogType.LinkUrl301ToOtherList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion

        #region ====UrlSubmitConfig搜索收录配置====
        #region -- UrlSubmitConfigList--

        /// <summary>
        /// 获取搜索收录配置列表
        /// </summary>
        [HttpPost, ApiAdminValidate("UrlSubmitConfigList", false), Description("获取搜索收录配置列表")]
        public ResultModel UrlSubmitConfigList(long webId, [FromBody]GetUrlSubmitConfigModel model)
        {
            ResultModel result = new ResultModel("UrlSubmitConfigList");
            // Paging values are read and clamped as in the other list actions, but only page is
            // passed on below.
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long dataCount = 0;
            Expression<Func<UrlSubmitConfig, bool>> where = MyExtensions.True<UrlSubmitConfig>();
            // All configs are fetched in one call: the first argument is 0, no filter is added to
            // the always-true predicate, and rows are ordered by ID with the flag true.
            IList<UrlSubmitConfig> datalist = UrlSubmitConfigManager.GetAllList(0, where, new Dictionary<Expression<Func<UrlSubmitConfig, object>>, bool>() { { m => m.ID, true } });

            // The count is the number of rows returned, or 0 when the manager returns null. For
            // example, four stored configs give dataCount 4.
            dataCount = datalist == null ? 0 : datalist.Count;

            // The grid JSON is built from the full list together with the clamped page and the
            // computed count.
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(UrlSubmitConfigManager.GetGrid(), page, dataCount, datalist), false);
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- UrlSubmitConfigEdit--

        /// <summary>
        /// 编辑搜索收录配置
        /// </summary>
        [HttpPost, ApiAdminValidate("UrlSubmitConfigEdit", false), Description("编辑搜索收录配置")]
        public ResultModel UrlSubmitConfigEdit(long webId)
        {
            ResultModel result = new ResultModel("UrlSubmitConfigEditAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            UrlSubmitConfig model = new UrlSubmitConfig();
            // As in the other edit actions, the posted "id" selects the config to update, and it
            // is 0 when absent.
            model.ID = PostHelper.GetLong("id", 0);
            String msg = "修改搜索收录配置[ID:" + model.ID + "]";
            UI.GetPostValue(model, UrlSubmitConfigManager.GetFormValidator("1").formValidatorArray);
            // Update receives the model with its ID and the posted fields, and its ResultModel
            // becomes the response.
            result = UrlSubmitConfigManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- UrlSubmitConfigAdd--

        /// <summary>
        /// 添加搜索收录配置
        /// </summary>
        [HttpPost, ApiAdminValidate("UrlSubmitConfigAdd", false), Description("添加搜索收录配置")]
        public ResultModel UrlSubmitConfigAdd(long webId)
        {
            ResultModel result = new ResultModel("UrlSubmitConfigAddAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            UrlSubmitConfig model = new UrlSubmitConfig();
            UI.GetPostValue(model, UrlSubmitConfigManager.GetFormValidator("1").formValidatorArray);
            // The log message shows the display name that GetSearchEngines maps to the posted
            // ConfigMode. If no name is found, the brackets are left empty.
            String msg = "添加搜索收录配置[" + UrlSubmitConfigManager.GetSearchEngines().GetStringValue(model.ConfigMode, "") + "]";
            // Insert is called after the message is built, so the log shows the posted mode even
            // when the insert fails.
            result = UrlSubmitConfigManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- UrlSubmitConfigDelete--
        /// <summary>
        /// 删除搜索收录配置
        /// </summary>
        [HttpPost, ApiAdminValidate("UrlSubmitConfigDelete", false), Description("删除搜索收录配置")]
        public ResultModel UrlSubmitConfigDelete(long webId)
        {
            ResultModel result = new ResultModel("UrlSubmitConfigDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // The IDs come from the comma-separated "id" field. An empty list stops here with code
            // 10000.
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
                return result.SetCurrentPostLang();
            }
            String msg = "删除搜索收录配置[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
            // The configs are deleted in one DeleteList call, and its result alone decides which
            // log branch runs.
            result = UrlSubmitConfigManager.DeleteList(ids);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        #endregion
        #region -- UrlSubmitConfigPush--

        /// <summary>
        /// 搜索收录推送
        /// </summary>
        [HttpPost, ApiAdminValidate("UrlSubmitConfigPush", false), Description("推送搜索收录")]
        public ResultModel UrlSubmitConfigPush(long webId)
        {
            ResultModel result = new ResultModel("UrlSubmitConfigPushAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // A push uses its own UrlSubmitPush model and a separate push form validator instead
            // of the config form.
            UrlSubmitPush model = new UrlSubmitPush();
            // The posted "id" is set before the push fields are read, so both the log message and
            // Push see it.
            model.ID = PostHelper.GetLong("id", 0);
            UI.GetPostValue(model, UrlSubmitConfigManager.GetPushFormValidator("1").formValidatorArray);
            // The message records the ID, the Action's display text looked up by its string form
            // in GetPushActions (empty when not found) and the raw Links value. This gives an
            // audit entry for each push.
            String msg = $"推送搜索收录[ID:{model.ID}][Action:{UrlSubmitConfigManager.GetPushActions().GetStringValue(model.Action.ToString() ?? "", "")}][Links:{model.Links}]";
            // Push returns its own ResultModel. Success and failure are logged under the same log
            // type as config edits.
            result = UrlSubmitConfigManager.Push(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                // A successful push returns "location" as content, like the edit and add actions.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.UrlSubmitConfigLogType.UrlSubmitConfig, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion

        #region ====PageClientIdSecurity接口IP安全管理====
        #region -- PageClientIdSecurityList--

        /// <summary>
        /// 获取接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageClientIdSecurityList", false), Description("获取IP安全管理")]
        public ResultModel PageClientIdSecurityList(long webId, [FromBody]GetPageClientIdSecurityModel model)
        {
            ResultModel result = new ResultModel("PageClientIdSecurityList");
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long dataCount = 0;
            // Filters for this list are added to an always-true predicate. When the model is
            // empty, all rows are listed.
            Expression<Func<PageClientIdSecurity, bool>> where = MyExtensions.True<PageClientIdSecurity>();
            if (model == null) { model = new GetPageClientIdSecurityModel(); }
            // A non-blank clientId keeps rows whose clientId contains it as a substring.
            if (!string.IsNullOrWhiteSpace(model.clientId))
            {
                where = where.And(li => li.clientId.Contains(model.clientId));
            }
            // MinTime is an inclusive lower bound on addTime. A null bound adds no condition.
            if (model.MinTime != null)
            {
                where = where.And(li => li.addTime >= model.MinTime);
            }
            // MaxTime is an exclusive upper bound, so together the bounds form a half-open range.
            // For example, MinTime 2 a.m. and MaxTime 5 a.m. keep 2:00 but drop 5:00.
            if (model.MaxTime != null)
            {
                where = where.And(li => li.addTime < model.MaxTime);
            }
                
            // The page of rows and the total count come back together, using the clamped rp and
            // page.
            IList<PageClientIdSecurity> datalist = PageClientIdSecurityManager.GetAllList(rp, page, out dataCount, m => m.ID, true, where);
            result.Set(true, 0,  "获取数据成功！",SystemUIHelper.ToResultJson(PageClientIdSecurityManager.GetGrid(), page, dataCount, datalist), false);
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- PageClientIdSecurityEdit--

        /// <summary>
        /// 编辑接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageClientIdSecurityEdit", false), Description("编辑IP安全管理")]
        public ResultModel PageClientIdSecurityEdit(long webId)
        {
            ResultModel result = new ResultModel("PageClientIdSecurityEditAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PageClientIdSecurity model = new Lanravia.Models.PageClientIdSecurity();
            // The row to edit is chosen by the posted "id", which defaults to 0.
            model.ID = PostHelper.GetLong("id", 0);
            String msg = "修改IP安全管理[ID:" + model.ID + "]";
            UI.GetPostValue(model, PageClientIdSecurityManager.GetFormValidator("1").formValidatorArray);
            // The manager's Update result replaces the local result, so its showMessage appears in
            // the failure log.
            result = PageClientIdSecurityManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageClientIdSecurityLogType.PageClientIdSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageClientIdSecurityLogType.PageClientIdSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- PageClientIdSecurityAdd--

        /// <summary>
        /// 添加接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageClientIdSecurityAdd", false), Description("添加IP安全管理")]
        public ResultModel PageClientIdSecurityAdd(long webId)
        {
            ResultModel result = new ResultModel("PageClientIdSecurityAddAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PageClientIdSecurity model = new Lanravia.Models.PageClientIdSecurity();
            UI.GetPostValue(model, PageClientIdSecurityManager.GetFormValidator("1").formValidatorArray);
            // The new row's clientId is read after GetPostValue so the log names the posted value.
            String msg = "添加IP安全管理[" + model.clientId + "]";
            // Insert's ResultModel decides whether the success or the failure log entry is
            // written.
            result = PageClientIdSecurityManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageClientIdSecurityLogType.PageClientIdSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageClientIdSecurityLogType.PageClientIdSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- PageClientIdSecurityDelete--
        /// <summary>
        /// 删除接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageClientIdSecurityDelete", false), Description("删除IP安全管理")]
        public ResultModel PageClientIdSecurityDelete(long webId)
        {
            ResultModel result = new ResultModel("PageClientIdSecurityDeleteAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // Several client-id rows can be deleted at once from the comma-separated "id" field.
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0)
            {
                result.Set(false, 10000, "请选择要操作的信息");
                return result.SetCurrentPostLang();
            }
            String msg = "删除IP安全管理[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
            // DeleteList is called only after the empty-list check has passed.
            result = PageClientIdSecurityManager.DeleteList(ids);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageClientIdSecurityLogType.PageClientIdSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageClientIdSecurityLogType.PageClientIdSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion

        #region ====PageIpSecurity接口IP安全管理====
        #region -- PageIpSecurityList--

        /// <summary>
        /// 获取接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageIpSecurityList", false), Description("获取IP安全管理")]
        public ResultModel PageIpSecurityList(long webId, [FromBody]GetPageIpSecurityModel model)
        {
            ResultModel result = new ResultModel("PageIpSecurityList");
            int page = PostHelper.GetInt("page", 1);
            int rp = PostHelper.GetInt("rp", 23);
            if (page < 1)
            {
                page = 1;
            }
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            long dataCount = 0;
            // The filters below are combined with And, so a row must match every filter that is
            // supplied.
            Expression<Func<PageIpSecurity, bool>> where = MyExtensions.True<PageIpSecurity>();
            if (model == null) { model = new GetPageIpSecurityModel(); }
            if (!string.IsNullOrWhiteSpace(model.ipAddress))
            {
                where = where.And(li => li.ipAddress.Contains(model.ipAddress));
            }
            // A blank clientId filter is skipped, just as a blank ipAddress filter is.
            if (!string.IsNullOrWhiteSpace(model.clientId))
            {
                where = where.And(li => li.clientId.Contains(model.clientId));
            }
            // The time range works as in the client-id list: MinTime is inclusive, MaxTime is
            // exclusive, and a null bound is open.
            if (model.MinTime != null)
            {
                where = where.And(li => li.addTime >= model.MinTime);
            }
            if (model.MaxTime != null)
            {
                where = where.And(li => li.addTime < model.MaxTime);
            }
                
            // The filtered rows are fetched one page at a time, with ID as the order key and the
            // flag true.
            IList<PageIpSecurity> datalist = PageIpSecurityManager.GetAllList(rp, page, out dataCount, m => m.ID, true, where);
            result.Set(true, 0,  "获取数据成功！",SystemUIHelper.ToResultJson(PageIpSecurityManager.GetGrid(), page, dataCount, datalist), false);
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- PageIpSecurityEdit--

        /// <summary>
        /// 编辑接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageIpSecurityEdit", false), Description("编辑IP安全管理")]
        public ResultModel PageIpSecurityEdit(long webId)
        {
            ResultModel result = new ResultModel("PageIpSecurityEditAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PageIpSecurity model = new Lanravia.Models.PageIpSecurity();
            // The posted "id" picks the IP row to update. When it is absent the ID is 0.
            model.ID = PostHelper.GetLong("id", 0);
            String msg = "修改IP安全管理[ID:" + model.ID + "]";
            UI.GetPostValue(model, PageIpSecurityManager.GetFormValidator("1").formValidatorArray);
            // Update's result is returned, and its success flag picks the log branch.
            result = PageIpSecurityManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageIpSecurityLogType.PageIpSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageIpSecurityLogType.PageIpSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region -- PageIpSecurityAdd--

        /// <summary>
        /// 添加接口IP安全管理
        /// </summary>
        [HttpPost, ApiAdminValidate("PageIpSecurityAdd", false), Description("添加IP安全管理")]
        public ResultModel PageIpSecurityAdd(long webId)
        {
            ResultModel result = new ResultModel("PageIpSecurityAddAPI");
            AuthorizeIdentity<PermissionsAdmin> AuthIdentity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Lanravia.Models.PageIpSecurity model = new Lanravia.Models.PageIpSecurity();
            UI.GetPostValue(model, PageIpSecurityManager.GetFormValidator("1").formValidatorArray);
            // The log names the posted ipAddress, which is read after GetPostValue has filled the
            // model.
            String msg = "添加IP安全管理[" + model.ipAddress + "]";
            // Insert's outcome alone decides which log entry is written and whether content
            // becomes "location".
            result = PageIpSecurityManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageIpSecurityLogType.PageIpSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, "成功" + msg);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.PageIpSecurityLogType.PageIpSecurityList, AuthIdentity.UserModel.ID, AuthIdentity.UserModel.UserName, AuthIdentity.UserModel.Name, msg + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #endregion
    } 
}
