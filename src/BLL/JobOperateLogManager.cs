/*
 * Business layer for job operation log records. It builds the admin grid and the form validator
 * for these records, and wraps inserts, deletes and queries over JobOperateLogServices and
 * MySystemDataServiceBase<JobOperateLog>. The validator from GetFormValidator is also the gate for
 * Insert, so a changed field rule changes what can be stored. Each write that reports success then
 * calls RemoveCache, and a failed write leaves the cache alone. GetJobScheduleIdList and
 * GetStatusList supply the dropdown lists for both the grid search and the form.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.MySystemData;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lanravia.BLL
{
    public class JobOperateLogManager
    {
        /// <summary>
        /// Prefix shared by the grid name, the validator name, the permission menu name checked in
        /// GetGrid (for example "JobOperateLogDelete") and the cache prefix handed to
        /// CacheHelper.RemoveStart, so renaming it changes all of them together.
        /// </summary>
        private static string Command = "JobOperateLog";
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Built once per grid and captured by the Status column lambda. Keys are enum names,
            // so a row whose Status is JobOperateStatus.Error shows "失败", and a value missing from
            // the dictionary shows as an empty string.
            var status = GetStatusList();
            // Content is HTML-encoded before display because it carries free text of up to 500
            // characters accepted by the form; addTime is rendered through FormatTime.
            var gridObj = UIContextBase.SimpleGrid(JobOperateLogManager.Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<JobOperateLog>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("任务组", "JobGroup", GridServiceFun.Creat<JobOperateLog>(m => m.JobGroup), false, "left", 100))
                .AddGridColumn(new GridColumn("任务名称", "JobName", GridServiceFun.Creat<JobOperateLog>(m => m.JobName), false, "left", 100))
                .AddGridColumn(new GridColumn("操作结果", "Content", GridServiceFun.Creat<JobOperateLog>(m => EncodingHelper.HtmlEncode(m.Content)), false, "left", 300))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<JobOperateLog>(m => status.Lanravia_GetOrDefault(m.Status.ToString(), "")), false, "center", 60))
                .AddGridColumn(new GridColumn("操作时间", "addTime", GridServiceFun.Creat<JobOperateLog>(m => m.addTime.FormatTime()), false, "center", 120));

            // The multi-row delete button is added only when a signed-in admin passes the menu
            // check for "JobOperateLogDelete"; with no principal or no UserModel the grid offers
            // no delete.
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (admin != null && admin.UserModel != null && AdminHelper.CheckMenus(admin.UserModel, JobOperateLogManager.Command + "Delete").success == true)
            {
                gridObj.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", JobOperateLogManager.Command + "Delete", "delete", " "));
            }
            // The schedule filter reuses GetJobScheduleIdList, so its first option is "0" ahead of
            // the real schedules; MinTime and MaxTime are the names the time boxes submit under.
            gridObj.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "JobScheduleId", "定时任务", "", 0, JobOperateLogManager.GetJobScheduleIdList()))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "Status", "执行状态", "", 0, JobOperateLogManager.GetStatusList()))
                .AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MinTime", "开始时间", widths: 120))
                .AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MaxTime", "结束时间", widths: 120));
            return gridObj;
        }

        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Insert checks models against these rules with group "1". For the two selects, a Size
            // rule with minimum "1" and an empty maximum means a value must be chosen, while
            // Content allows 0 to 500 characters and so may be blank.
            var formObj = UIContextBase.SimpleFormValidator("基本信息", JobOperateLogManager.Command + "GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat("任务ID", "JobScheduleId", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(JobOperateLogManager.GetJobScheduleIdList())
                    .SetOnShow("请选择任务ID", "请选择任务ID", "请选择任务ID").SetInputValidator(new InputValidator(FormValidType.Size, "1", "", "请选择任务ID"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("任务组", "JobGroup", DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入任务组", "请输入任务组", "任务组不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "20", "任务组请输入1-20字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("任务名称", "JobName", DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入任务名称", "请输入任务名称", "任务名称不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "20", "任务名称请输入1-20字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("日志描述", "Content", DoNetControl.TextBox).SetDefaultValue("")
                    .SetOnShow("请输入日志描述").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "日志描述请输入500字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("状态", "Status", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(JobOperateLogManager.GetStatusList())
                    .SetOnShow("请选择状态", "请选择状态", "请选择状态").SetInputValidator(new InputValidator(FormValidType.Size, "1", "", "请选择状态"));
                });
            return formObj;
        }



        public static Dictionary<string, string> GetJobScheduleIdList()
        {
            // Maps schedule ID strings to job names. The "0" entry is added first so logs not tied
            // to one schedule still have a label, and when GetDictionary returns null the result
            // holds only that entry.
            var jobSchedule = JobScheduleManager.GetDictionary();
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("0", "全局信息");
            if (jobSchedule != null)
            {
                foreach (var kv in jobSchedule)
                {
                    // Only the value of each pair is read: the key is rebuilt from Value.ID rather
                    // than taken from the dictionary key.
                    list.Lanravia_AddOrCover(kv.Value.ID.ToString(), kv.Value.JobName);
                }
            }
            return list;
        }
        public static Dictionary<string, string> GetStatusList()
        {
            // Keys come from JobOperateStatus.ToString(), the same form the grid uses for
            // m.Status, so lookups match by enum name; an enum member without an entry here shows
            // no label.
            var status = new Dictionary<string, string>() {
                { JobOperateStatus.Success.ToString(), "成功" },
                { JobOperateStatus.Error.ToString(), "失败" }
            };
            return status;
        }

        /// <summary>
        /// 清理缓存
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(JobOperateLogManager.Command + "_");
        }

        /// <summary>
        /// 插入资源  
        /// </summary>
        /// <param name="model"></param>
        /// <returns>插入成功返回true,反之false</returns>
        public static ResultModel Insert(JobOperateLog model)
        {
            var result = new ResultModel(JobOperateLogManager.Command);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                // The validator's result replaces the one built above and is re-tagged by
                // Set(Command); when the check fails its message is returned and nothing is
                // written.
                result = JobOperateLogManager.GetFormValidator("1").Check(model, false);
                if (result.success)
                {
                    result.Set(JobOperateLogManager.Command);
                    // addTime is stamped here on the server, overwriting any caller value, so
                    // DeleteListByOverTime compares against insert time.
                    model.addTime = TimeHelper.Now;
                    // The returned ID is the success signal: above 0 means the row was written; 0
                    // or less reports a system error and leaves the cache as is.
                    model.ID = JobOperateLogServices.Insert(model);
                    if (model.ID > 0)
                    {
                        JobOperateLogManager.RemoveCache();
                        result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
                    }
                    else
                    {
                        result.Set(false, (int)ErrorType.SystemError, "操作失败！");
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// 通过ID删除日志
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            var result = new ResultModel(JobOperateLogManager.Command);
            // No existence check is made first; the outcome rests on the bool from
            // JobOperateLogServices.DeletebyId, and the cache is cleared only when it is true.
            bool isSuccess = JobOperateLogServices.DeletebyId(id);
            if (isSuccess == true)
            {
                JobOperateLogManager.RemoveCache();
                result.Set(true, 3002, "操作成功！");
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }
            return result;
        }

        public static ResultModel DeleteList(IList<long> idlist)
        {
            var result = new ResultModel(JobOperateLogManager.Command);
            // A null or empty list is rejected before any store call; otherwise all IDs go to a
            // single DeleteList call with one combined result.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
            }
            else
            {
                if (JobOperateLogServices.DeleteList(idlist) == true)
                {
                    JobOperateLogManager.RemoveCache();
                    result.Set(true, 0, "操作成功！");
                }
                else
                {
                    result.Set(false, 3003, "操作失败！");
                }
            }
            return result;
        }

        /// <summary>
        /// 删除指定时间前的信息
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static ResultModel DeleteListByOverTime(DateTime dt)
        {
            var result = new ResultModel(JobOperateLogManager.Command);
            // Uses the generic MySystemDataServiceBase with a predicate, and the test is <=, so a
            // row whose addTime equals dt is removed as well as every earlier one.
            if (MySystemDataServiceBase<JobOperateLog>.DeleteList(m => m.addTime <= dt) == true)
            {
                JobOperateLogManager.RemoveCache();
                result.Set(true, 4000, "操作成功！");
            }
            else
            {
                result.Set(false, 4001, "操作失败！");
            }
            return result;
        }

        public static JobOperateLog GetModelbyId(long ID)
        {
            return JobOperateLogServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获取当前所有信息
        /// </summary>
        /// <param name="pageSize">为0时不分页，反之分页</param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static IList<JobOperateLog> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<JobOperateLog, object>> linqOrder = null, bool isDesc = false, Expression<Func<JobOperateLog, bool>> linqWhere = null)
        {
            // Pass-through to MySystemDataServiceBase; ordering, paging and filtering happen
            // there, and doCount is filled by that call.
            return MySystemDataServiceBase<JobOperateLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Variant taking several order expressions, each paired with a bool flag, in place of the
        /// single linqOrder and isDesc.
        /// </summary>
        public static IList<JobOperateLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<JobOperateLog, object>>, bool> linqOrder, Expression<Func<JobOperateLog, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<JobOperateLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// Unpaged variant: count limits the number of rows instead of pageSize and pageIndex,
        /// defaulting to 0.
        /// </summary>
        public static IList<JobOperateLog> GetAllList(int count = 0, Expression<Func<JobOperateLog, bool>> linqWhere = null, Expression<Func<JobOperateLog, object>> linqOrder = null, bool isDesc = false)
        {
            return MySystemDataServiceBase<JobOperateLog>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<JobOperateLog> GetAllList(int count, Expression<Func<JobOperateLog, bool>> linqWhere, Dictionary<Expression<Func<JobOperateLog, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<JobOperateLog>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 列表个数
        /// </summary>
        /// <returns></returns>
        public static long GetCount(Expression<Func<JobOperateLog, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<JobOperateLog>.GetCount(linqWhere);
        }
    }
}
