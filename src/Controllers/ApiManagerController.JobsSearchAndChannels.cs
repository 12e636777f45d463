/*
 * Admin HTTP POST endpoints for three areas: scheduled jobs, search settings with their search
 * keywords, and channel settings. Each write endpoint follows the same sequence. It takes the
 * signed-in admin principal, fills a fresh model from posted form values using the matching
 * manager's form validator, and calls the manager. It then writes a permission log entry whose
 * text starts with success or ends with failure and the manager's message, sets result.content for
 * the client, and returns result.SetCurrentPostLang(). The list endpoints clamp paging, build a
 * LINQ filter from optional body fields and ask the manager for one sorted page wrapped as grid
 * JSON. Only the channel endpoints and the GetGrid calls use webId; the job and keyword write
 * endpoints accept it but never read it.
 */
using Lanravia.BLL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Http;
using Lanravia.PermissionsLogType;

namespace Lanravia.Controllers
{
    /// <summary>
    /// ApiManager
    /// 系统通用处理接口
    /// </summary>
    public partial class ApiManagerController : MyApiController
    {
        #region 定时任务管理
        /// <summary>
        /// 编辑定时任务信息
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("JobScheduleEdit", false)]
        [Description("编辑定时任务信息")]
        public ResultModel JobScheduleEdit(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("JobScheduleEditAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // The record ID comes from the posted "id" field, defaulting to 0 when it is absent or
            // unparsable. It is set before the form values are applied and is used in the log
            // text, so the log shows the ID that was posted.
            JobSchedule postModel = new JobSchedule();
            postModel.ID = PostHelper.GetLong("id", 0);

            //记录日志
            string log = "修改定时任务信息[ID:" + postModel.ID.ToString() + "]";

            //读取表单数据
            UI.GetPostValue(postModel, JobScheduleManager.GetFormValidator().formValidatorArray);

            // The manager's ResultModel replaces the one built above, so the "JobScheduleEditAPI"
            // instance is discarded and success, messages and content all come from Update.
            result = JobScheduleManager.Update(postModel);
            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(JobScheduleLogType.JobScheduleList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                // On success the client receives the literal string "location" in content; on
                // failure content is left as Update returned it.
                result.content = "location";
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(JobScheduleLogType.JobScheduleList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
            }
            // Every path returns through SetCurrentPostLang, and its return value, not result
            // itself, is what the caller gets.
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加定时任务信息
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("JobScheduleAdd", false)]
        [Description("添加定时任务信息")]
        public ResultModel JobScheduleAdd(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("JobScheduleAddAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // Unlike the edit endpoint, no ID is read, and the validator is requested with
            // postType: true. The log text is built after the form values are applied so that
            // JobName is already filled in.
            JobSchedule postModel = new JobSchedule();

            //读取表单数据
            UI.GetPostValue(postModel, JobScheduleManager.GetFormValidator(postType: true).formValidatorArray);

            //记录日志
            string log = "添加定时任务信息[" + postModel.JobName + "]";

            // Success or failure depends only on what Insert reports; nothing here checks the
            // model's fields before the call.
            result = JobScheduleManager.Insert(postModel);

            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(JobScheduleLogType.JobScheduleList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(JobScheduleLogType.JobScheduleList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// 删除定时任务信息
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("JobScheduleDelete", false)]
        [Description("删除定时任务信息")]
        public ResultModel JobScheduleDelete(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("JobScheduleDeleteAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            //要操作的ID字符串
            List<long> id = PostHelper.GetLongList("id", ',');
            //效验数据
            if (id == null || id.Count == 0)
            {
                // A missing or empty "id" list ends the request with code 10000. DeleteList is not
                // called and no permission log entry is written in this case.
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                //记录日志
                string log = "删除定时任务信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";

                // All posted IDs go to DeleteList in one call. For example, "3,7,9" arrives as
                // [3,7,9] and is logged as that JSON array.
                result = JobScheduleManager.DeleteList(id);

                if (result.success)
                {
                    // 记录日志
                    PermissionsLogManager.Insert(JobScheduleLogType.JobScheduleList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                    // Deletion returns an empty string in content, not "location" as edit and add
                    // do.
                    result.content = "";
                }
                else
                {
                    // 记录日志
                    PermissionsLogManager.Insert(JobScheduleLogType.JobScheduleList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
                }
            }
            // Both the validation-failure path and the manager path reach this single return.
            return result.SetCurrentPostLang();
        }
        #endregion


        #region 搜索管理
        /// <summary>
        /// 编辑搜索配置
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchConfig", false)]
        [Description("编辑搜索配置")]
        public ResultModel SearchConfig(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchConfigAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            //记录日志
            string log = "修改搜索配置";

            // Search config has no ID. Update receives only what the form validator reads, and the
            // log text is fixed, with no identifying value.
            SearchConfig postModel = new SearchConfig();

            //读取表单数据
            UI.GetPostValue(postModel, SearchConfigManager.GetFormValidator().formValidatorArray);

            // The log category for this endpoint is SearchConfigLogType.SearchConfig, separate
            // from the keyword log type used below.
            result = SearchConfigManager.Update(postModel);
            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchConfigLogType.SearchConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                result.content = "location";
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchConfigLogType.SearchConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 获取搜索词管理列表
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysList", false)]
        [Description("获取搜索词管理列表")]
        public ResultModel SearchKeysList(long webId, [FromBody]GetSearchKeysListModel model)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysList");
            //当前页码
            int page = PostHelper.GetInt("page", 1);

            //每页数量
            int rp = PostHelper.GetInt("rp", 23);
            // Page numbers below 1 are raised to 1, so page=0 or page=-4 both query the first
            // page.
            if (page < 1)
            {
                page = 1;
            }
            // A missing "rp" gives 23. A value outside 1..2000 falls back to 20, not 23, so
            // rp=5000 or rp=0 both become 20.
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            // 总数量
            long total = 0;

            // 查询条件
            Expression<Func<SearchKeys, bool>> where = MyExtensions.True<SearchKeys>();

            // A null body becomes an empty model, so every filter below is skipped and the query
            // matches all rows.
            if (model == null) { model = new GetSearchKeysListModel(); }
            // Each supplied field ANDs one more clause onto the always-true start. The lambdas
            // capture model, so the expression reads its values when the query is evaluated.
            if (!string.IsNullOrWhiteSpace(model.Title))
            {
                where = where.And(li => li.Title.Contains(model.Title));
            }
            // IsTop and Status are matched exactly, and only when the body supplies them.
            if (model.IsTop != null)
            {
                where = where.And(li => li.IsTop == model.IsTop);
            }
            if (model.Status != null)
            {
                where = where.And(li => li.Status == model.Status);
            }
            // MinCount and MaxCount are both inclusive. If MinCount is greater than MaxCount, for
            // example 10 and 5, no row can match and the page comes back empty.
            if (model.MinCount != null)
            {
                where = where.And(li => li.Count >= model.MinCount);
            }
            if (model.MaxCount != null)
            {
                where = where.And(li => li.Count <= model.MaxCount);
            }
            // The time bounds on AddTime are inclusive at both ends as well.
            if (model.MinTime != null)
            {
                where = where.And(li => li.AddTime >= model.MinTime);
            }
            if (model.MaxTime != null)
            {
                where = where.And(li => li.AddTime <= model.MaxTime);
            }

            //查询数据
            IList<SearchKeys> allList = SearchKeysManager.GetAllList(rp, page, out total,
                new Dictionary<Expression<Func<SearchKeys, object>>, bool>{
                        { m => m.IsTop, true  },{ m => m.SortTime, true },{ m => m.ID, true }
                }, where);

            // 返回对象
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(SearchKeysManager.GetGrid(webId), page, total, allList));

            // GetAllList fills total through its out parameter. That total, the page number and
            // the rows are packed by ToResultJson together with the grid definition from
            // GetGrid(webId).
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑搜索词管理
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysEdit", false)]
        [Description("编辑搜索词管理")]
        public ResultModel SearchKeysEdit(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysEditAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // Edit starts from a blank SearchKeys, takes ID from "id" (0 if missing), and then
            // overlays the form values.
            SearchKeys postModel = new SearchKeys();
            postModel.ID = PostHelper.GetLong("id", 0);

            //记录日志
            string log = "修改搜索词管理[ID:" + postModel.ID.ToString() + "]";

            //读取表单数据
            UI.GetPostValue(postModel, SearchKeysManager.GetFormValidator().formValidatorArray);

            // The whole posted model is passed to Update, and the same model is attached to the
            // log entry on both outcomes.
            result = SearchKeysManager.Update(postModel);
            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, postModel);
                // The success content "location" is the same marker the job and config edits
                // return.
                result.content = "location";
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, postModel);
                // Failure clears content to null explicitly, so nothing set by Update reaches the
                // client there.
                result.content = null;
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加搜索词管理
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysAdd", false)]
        [Description("添加搜索词管理")]
        public ResultModel SearchKeysAdd(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysAddAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // No ID is read for insert, and the validator is the same parameterless one that edit
            // uses.
            SearchKeys postModel = new SearchKeys();

            //读取表单数据
            UI.GetPostValue(postModel, SearchKeysManager.GetFormValidator().formValidatorArray);

            //记录日志
            string log = "添加搜索词管理[" + postModel.Title + "]";

            // The log text uses Title as read from the form before Insert runs.
            result = SearchKeysManager.Insert(postModel);

            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, postModel);
                // Success content is a query string built from the model's WebInfoId after Insert.
                // A WebInfoId of 5 yields "?lid=5".
                result.content = "?lid=" + postModel.WebInfoId.ToString();
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, postModel);
                // As with edit, a failed insert returns null content.
                result.content = null;
            }
            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// 删除搜索词管理
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysDelete", false)]
        [Description("删除搜索词管理")]
        public ResultModel SearchKeysDelete(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysDeleteAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            //要操作的ID字符串
            List<long> id = PostHelper.GetLongList("id", ',');
            //效验数据
            if (id == null || id.Count == 0)
            {
                // An empty or missing ID list fails with code 10000 before any manager call or log
                // write.
                result.Set(false, 10000, "请选择要操作的搜索词");
            }
            else
            {
                //记录日志
                string log = "删除搜索词管理[ID:" + JsonHelper.ToJsonString(id) + "]资料";

                // The parsed ID list is passed whole to DeleteList and is also attached to the log
                // entry.
                result = SearchKeysManager.DeleteList(id);

                if (result.success)
                {
                    // 记录日志
                    PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, id);
                    // On success content becomes an empty string.
                    result.content = "";
                }
                else
                {
                    // 记录日志
                    PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, id);
                }
            }
            // Every path returns through the language setter.
            return result.SetCurrentPostLang();
        }




        /// <summary>
        /// 重置搜索词排序
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysAdd", false)]
        [Description("重置搜索词排序")]
        public ResultModel SearchKeysResetOrder(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysResetOrderAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            //要操作的ID字符串
            List<long> id = PostHelper.GetLongList("id", ',');
            //效验数据
            if (id == null || id.Count == 0)
            {
                // Reordering needs at least one ID; otherwise it fails with code 10000 and nothing
                // is logged.
                result.Set(false, 10000, "请选择要操作的搜索词");
            }
            else
            {
                //记录日志
                string log = "重置搜索词排序[ID:" + JsonHelper.ToJsonString(id) + "]资料";

                // This endpoint is guarded by the "SearchKeysAdd" permission key. All posted IDs
                // go to ResetOrder in one call, and the list is logged with the entry.
                result = SearchKeysManager.ResetOrder(id);

                if (result.success)
                {
                    // 记录日志
                    PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, id);
                    // Success content is empty, the same as for delete.
                    result.content = "";
                }
                else
                {
                    // 记录日志
                    PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, id);
                }
            }
            // The failure message from ResetOrder reaches both the log text and the returned
            // result.
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑搜索词排序
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysEdit", false)]
        [Description("编辑搜索词排序")]
        public ResultModel SearchKeysMove(long webId, [FromBody]GetSearchKeysListModel model)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysEditAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // 要交换的ID
            long id = PostHelper.GetLong("id", 0);
            // 先排序后移动
            bool moveIsTrue = PostHelper.GetBool("move", true);

            //记录日志
            string log = "修改搜索词排序[ID:" + id.ToString() + "]";

            // 查询条件
            Expression<Func<SearchKeys, bool>> where = MyExtensions.True<SearchKeys>();

            // The same optional filters as SearchKeysList are rebuilt here, and a null body is
            // again replaced by an empty model. This gives MoveOrderBy the same conditions the
            // list view was using.
            if (model == null) { model = new GetSearchKeysListModel(); }
            // Title is a substring match; the other fields match exactly or by inclusive range, as
            // in the list endpoint.
            if (!string.IsNullOrWhiteSpace(model.Title))
            {
                where = where.And(li => li.Title.Contains(model.Title));
            }
            if (model.IsTop != null)
            {
                where = where.And(li => li.IsTop == model.IsTop);
            }
            if (model.Status != null)
            {
                where = where.And(li => li.Status == model.Status);
            }
            if (model.MinCount != null)
            {
                where = where.And(li => li.Count >= model.MinCount);
            }
            if (model.MaxCount != null)
            {
                where = where.And(li => li.Count <= model.MaxCount);
            }
            // Time bounds are inclusive on AddTime.
            if (model.MinTime != null)
            {
                where = where.And(li => li.AddTime >= model.MinTime);
            }
            if (model.MaxTime != null)
            {
                where = where.And(li => li.AddTime <= model.MaxTime);
            }

            // MoveOrderBy receives the single "id" (0 if missing), the "move" flag (true if
            // absent) and the built filter.
            result = SearchKeysManager.MoveOrderBy(id, moveIsTrue, where);

            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, model);
                // Success content is null. The log entry carries the filter model rather than the
                // ID.
                result.content = null;
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, model);
            }
            // On failure content stays as MoveOrderBy returned it.
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑搜索词置顶推荐
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysEdit", false)]
        [Description("编辑搜索词置顶推荐")]
        public ResultModel SearchKeysIsTop(long webId, [FromBody]GetSearchKeysListModel model)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysEditAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // ID
            long id = PostHelper.GetLong("id", 0);
            //记录日志
            string log = "修改搜索词置顶推荐[ID:" + id.ToString() + "]";

            // The new flag comes from the posted "status" field and defaults to false when it is
            // missing. The body model plays no part in the update and is only attached to the log.
            result = SearchKeysManager.IsTop(id, PostHelper.GetBool("status", false));
            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, model);
                // Success leaves content null for the client.
                result.content = null;
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, model);
            }
            // The result from IsTop is returned after the language setter.
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑搜索词状态
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("SearchKeysEdit", false)]
        [Description("编辑搜索词状态")]
        public ResultModel SearchKeysStatus(long webId, [FromBody]GetSearchKeysListModel model)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("SearchKeysEditAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // ID
            long id = PostHelper.GetLong("id", 0);
            //记录日志
            string log = "修改搜索词状态[ID:" + id.ToString() + "]";

            // The same "status" field, again defaulting to false, drives Status instead of IsTop.
            // A missing field therefore sets the status flag to false.
            result = SearchKeysManager.Status(id, PostHelper.GetBool("status", false));
            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log, model);
                // Content is null on success.
                result.content = null;
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(SearchKeysLogType.SearchKeysList, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage, model);
            }
            // The single return covers both outcomes.
            return result.SetCurrentPostLang();
        }

        #endregion


        #region 栏目设置
        /// <summary>
        /// 获取栏目设置列表
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("ChannelConfigList", false)]
        [Description("获取栏目设置列表")]
        public ResultModel ChannelConfigList(long webId, [FromBody]GetChannelConfigModel model)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("ChannelConfigList");
            //当前页码
            int page = PostHelper.GetInt("page", 1);

            //每页数量
            int rp = PostHelper.GetInt("rp", 23);
            // Page numbers below 1 are clamped to 1, as in the keyword list.
            if (page < 1)
            {
                page = 1;
            }
            // Out-of-range page sizes fall back to 20, while a missing "rp" gives 23.
            if (rp < 1 || rp > 2000)
            {
                rp = 20;
            }
            // 总数量
            long total = 0;

            // 查询条件
            Expression<Func<ChannelConfig, bool>> where = MyExtensions.True<ChannelConfig>();
            // A null body becomes an empty model, so with no filters every channel config row is
            // eligible.
            if (model == null) { model = new GetChannelConfigModel(); }
            // WebInfoChannelTypeId and DoNetControl are exact matches applied only when supplied.
            if (model.WebInfoChannelTypeId != null)
            {
                where = where.And(li => li.WebInfoChannelTypeId == model.WebInfoChannelTypeId);
            }
            if (model.DoNetControl != null)
            {
                where = where.And(li => li.DoNetControl == model.DoNetControl);
            }
            // Title and Name are substring matches, and whitespace-only input is ignored.
            if (!string.IsNullOrWhiteSpace(model.Title))
            {
                where = where.And(li => li.Title.Contains(model.Title));
            }
            if (!string.IsNullOrWhiteSpace(model.Name))
            {
                where = where.And(li => li.Name.Contains(model.Name));
            }

            //查询数据
            IList<ChannelConfig> allList = ChannelConfigManager.GetAllList(rp, page, out total,
                new Dictionary<Expression<Func<ChannelConfig, object>>, bool>{
                        { m => m.WebInfoChannelTypeId, false  },{ m => m.Pid, false },{ m => m.ID, true }
                }, where);

            // 返回对象
            result.Set(true, 0, "获取数据成功！", SystemUIHelper.ToResultJson(ChannelConfigManager.GetGrid(webId), page, total, allList));

            // Rows are ordered by WebInfoChannelTypeId, then Pid, then ID, with the flags given in
            // the dictionary, and returned with total and page in the grid JSON.
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑栏目设置信息
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("ChannelConfigEdit", false)]
        [Description("编辑栏目设置信息")]
        public ResultModel ChannelConfigEdit(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("ChannelConfigEditAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // The ID from "id" defaults to 0 and is set before the form overlay, as in the other
            // edits.
            ChannelConfig postModel = new ChannelConfig();
            postModel.ID = PostHelper.GetLong("id", 0);

            //记录日志
            string log = "修改栏目设置信息[ID:" + postModel.ID.ToString() + "]";

            //读取表单数据
            UI.GetPostValue(postModel, ChannelConfigManager.GetFormValidator(webId).formValidatorArray);

            // Unlike the job and keyword endpoints, webId is passed to both the form validator and
            // Update.
            result = ChannelConfigManager.Update(postModel, webId);
            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(ChannelConfigLogType.ChannelConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                // Success returns "location"; failure keeps the content that Update produced.
                result.content = "location";
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(ChannelConfigLogType.ChannelConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
            }
            // Both outcomes return through the language setter.
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 添加栏目设置信息
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("ChannelConfigAdd", false)]
        [Description("添加栏目设置信息")]
        public ResultModel ChannelConfigAdd(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("ChannelConfigAddAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            // The model starts blank, and the webId-specific validator decides which form fields
            // are read.
            ChannelConfig postModel = new ChannelConfig();

            //读取表单数据
            UI.GetPostValue(postModel, ChannelConfigManager.GetFormValidator(webId).formValidatorArray);

            //记录日志
            string log = "添加栏目设置信息[" + postModel.Name + "]";

            // Insert also receives webId, and the log text uses Name read from the form before the
            // call.
            result = ChannelConfigManager.Insert(postModel, webId);

            if (result.success)
            {
                // 记录日志
                PermissionsLogManager.Insert(ChannelConfigLogType.ChannelConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                // Success content is "location", as for the other add endpoints except keywords.
                result.content = "location";
            }
            else
            {
                // 记录日志
                PermissionsLogManager.Insert(ChannelConfigLogType.ChannelConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
            }
            // On failure the manager's message is both logged and returned.
            return result.SetCurrentPostLang();
        }


        /// <summary>
        /// 删除栏目设置信息
        /// </summary>
        /// <param name="webId">商家编號</param>
        /// <returns></returns>
        [HttpPost]
        [ApiAdminValidate("ChannelConfigDelete", false)]
        [Description("删除栏目设置信息")]
        public ResultModel ChannelConfigDelete(long webId)
        {
            //默认方法执行结果
            ResultModel result = new ResultModel("ChannelConfigDeleteAPI");
            //会员认证信息
            AuthorizeIdentity<PermissionsAdmin> pe = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            //要操作的ID字符串
            List<long> id = PostHelper.GetLongList("id", ',');
            //效验数据
            if (id == null || id.Count == 0)
            {
                // A missing or empty ID list fails with code 10000, and no log entry is written.
                result.Set(false, 10000, "请选择要操作的信息");
            }
            else
            {
                //记录日志
                string log = "删除栏目设置参数信息[ID:" + JsonHelper.ToJsonString(id) + "]资料";

                // DeleteList receives the IDs together with webId, unlike the job and keyword
                // deletes.
                result = ChannelConfigManager.DeleteList(id, webId);

                if (result.success)
                {
                    // 记录日志
                    PermissionsLogManager.Insert(ChannelConfigLogType.ChannelConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, "成功" + log);
                    // Success content is an empty string.
                    result.content = "";
                }
                else
                {
                    // 记录日志
                    PermissionsLogManager.Insert(ChannelConfigLogType.ChannelConfig, pe.UserModel.ID, pe.UserModel.UserName, pe.UserModel.Name, log + "失败:" + result.showMessage);
                }
            }
            // Validation failures and manager results share this return path.
            return result.SetCurrentPostLang();
        }
        #endregion
    }
}
