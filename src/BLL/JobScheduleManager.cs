/*
 * Provides the admin-side business logic for scheduled jobs. It builds the list grid and the
 * add/edit form validator, validates and saves records through JobScheduleServices, and keeps
 * cached lookups and the live scheduler in step through JobScheduleHelper. Insert, Update,
 * DeletebyId and DeleteList each do their own checks, write to storage, and only call RemoveCache
 * after the write succeeds. RemoveCache drops every cache entry under the "JobSchedule_" prefix
 * and then adds or removes the job in the scheduler. The GetDictionary overloads rebuild those
 * cache entries from storage the next time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Lanravia;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
namespace Lanravia.BLL
{
    /// <summary>
    /// 作业计划任务业务逻辑操作类.(系统生成于2018年9月30日 17:48:27)
    /// </summary>
    public class JobScheduleManager
    {
        /// <summary>
        /// Shared prefix for the grid name, the validator name, the menu permission keys
        /// ("JobScheduleEdit", "JobScheduleAdd", "JobScheduleDelete") and every cache key, so
        /// changing it renames all of them together.
        /// </summary>
        private static string Command = "JobSchedule";

        /// <summary>
        /// 作业计划任务列表.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both label dictionaries are built once per call and captured by the column lambdas
            // below, which look up each row's enum name in them. A value with no entry shows as an
            // empty string instead of throwing.
            var JobType = GetJobTypeList();
            var JobStatus = GetJobStatusList();
            // The grid is named "JobScheduleList" and paged. A negative RunTimes is shown as the
            // permanent label rather than a number. The interval column shows IntervalSecond for
            // Simple triggers and the Cron text for any other trigger type.
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID"
                        , GridServiceFun.Creat<JobSchedule>(m => m.ID)
                        , false, "left", 50
                        , false, false, ""))
                .AddGridColumn(new GridColumn("任务类型", "JobType"
                        , GridServiceFun.Creat<JobSchedule>(m => JobType.Lanravia_GetOrDefault(m.JobType.ToString(), ""))
                        , false, "left", 58
                        , false, false, ""))
                .AddGridColumn(new GridColumn("任务组", "JobGroup"
                        , GridServiceFun.Creat<JobSchedule>(m => m.JobGroup)
                        , false, "left", 100
                        , false, false, ""))
                .AddGridColumn(new GridColumn("任务名称", "JobName"
                        , GridServiceFun.Creat<JobSchedule>(m => m.JobName)
                        , false, "left", 100
                        , false, false, ""))
                .AddGridColumn(new GridColumn("执行任务", "ClassNameOrUrl"
                        , GridServiceFun.Creat<JobSchedule>(m => m.ClassNameOrUrl)
                        , false, "left", 200
                        , false, false, ""))
                .AddGridColumn(new GridColumn("状态", "JobStatus"
                        , GridServiceFun.Creat<JobSchedule>(m => JobStatus.Lanravia_GetOrDefault(m.JobStatus.ToString(), ""))
                        , false, "left", 80
                        , false, false, ""))
                .AddGridColumn(new GridColumn("执行次数", "RunTimes"
                        , GridServiceFun.Creat<JobSchedule>(m => (m.RunTimes >= 0) ? m.RunTimes.ToString() : "永久")
                        , false, "left", 80
                        , false, false, ""))
                .AddGridColumn(new GridColumn("日志", "IsRecordLog"
                        , GridServiceFun.Creat<JobSchedule>(m => m.IsRecordLog ? "记录" : "不记录")
                        , false, "left", 60
                        , false, false, ""))
                .AddGridColumn(new GridColumn("间隔时间", "IntervalSecond"
                        , GridServiceFun.Creat<JobSchedule>(m => (m.TriggerType == TriggerType.Simple) ? m.IntervalSecond.ToString() : m.Cron)
                        , false, "left", 80
                        , false, false, ""))
                .AddGridColumn(new GridColumn("开始时间", "BeginTime"
                        , GridServiceFun.Creat<JobSchedule>(m => TimeHelper.FormatTime(m.BeginTime))
                        , false, "center", 120
                        , false, false, ""))
                .AddGridColumn(new GridColumn("结束时间", "EndTime"
                        , GridServiceFun.Creat<JobSchedule>(m => TimeHelper.FormatTime(m.EndTime))
                        , false, "center", 120
                        , false, false, ""));
            // Action buttons depend on the current admin principal. When there is no principal or
            // it has no user model, the grid is returned read-only.
            AuthorizeIdentity<PermissionsAdmin> PrincipalPermissionsAdmin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (PrincipalPermissionsAdmin != null && PrincipalPermissionsAdmin.UserModel != null)
            {
                // Each button is added only if the admin's menus include the matching permission
                // key built from Command.
                if (AdminHelper.CheckMenus(PrincipalPermissionsAdmin.UserModel, Command + "Edit").success)
                {
                    // The row button opens "JobScheduleEdit?id={id}", with the placeholder filled
                    // from each row's ID.
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改"
                        , "Edit_ID"
                        , GridServiceFun.Creat<JobSchedule>(m => m.ID), "edit"
                        , Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(PrincipalPermissionsAdmin.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton(GridButtonType.OpenUrl
                        , "Add", "添加", Command + "Add", "add"));
                }
                if (AdminHelper.CheckMenus(PrincipalPermissionsAdmin.UserModel, Command + "Delete").success)
                {
                    // The delete button sends selected rows to "JobScheduleDelete"; its server
                    // side is expected to end up in DeleteList.
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple
                        , "Delete", "删除", Command + "Delete", "delete"));
                }
            }
            // The grid holds only the columns and buttons the current admin is allowed to see.
            return grid;
        }

        /// <summary>
        /// 获取表单验证,以供编辑或修改作业计划任务使用.(系统生成于2018年9月30日 17:48:27)
        /// </summary>
        /// <returns>返回验证构造器.</returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName, bool isInsert)
        {
            // Insert and Update call Check on this validator, and Update also uses its item array
            // to decide which fields get copied onto the stored record. Adding or removing an item
            // here therefore changes both validation and what an edit can change.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // The select defaults to "", so the minimum size of 1 forces the user to pick
                    // a job type.
                    op.Creat("任务类型", "JobType", DoNetControl.ChosenSelect)
                      .SetDefaultValue("")
                      .SetParam(GetJobTypeList())
                      .SetOnShow("请选择任务类型", "请选择任务类型", "请选择任务类型")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择任务类型", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // Group and name are disabled unless isInsert is true. That way an edit
                    // through this form does not change the identity of an existing job.
                    op.Creat("任务组", "JobGroup", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetDisable(!isInsert)
                      .SetOnShow("请输入任务组", "请输入任务组", "任务组不能留空")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "20", "任务组请输入1-20字符", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    op.Creat("任务名称", "JobName", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetDisable(!isInsert)
                      .SetOnShow("请输入任务名称", "请输入任务名称", "任务名称不能留空")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "20", "任务名称请输入1-20字符", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // As with the job type, the empty default plus the size rule of at least 1
                    // makes a status choice mandatory.
                    op.Creat("任务状态", "JobStatus", DoNetControl.ChosenSelect)
                      .SetDefaultValue("")
                      .SetParam(GetJobStatusList())
                      .SetOnShow("请选择任务状态", "请选择任务状态", "请选择任务状态")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择任务状态", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // Holds either a class name or a request address, depending on the job type
                    // chosen; the limit is 1 to 200 characters.
                    op.Creat("任务类名", "ClassNameOrUrl", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入任务类名或任务请求的地址", "请输入任务类名或任务请求的地址", "请输入任务类名或任务请求的地址")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "任务类名请输入1-200字符", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // No input validator is attached, so the HTTP method may be left empty, for
                    // example for function-type jobs.
                    op.Creat("HTTP请求", "JobHttpType", DoNetControl.ChosenSelect)
                      .SetDefaultValue("")
                      .SetParam(GetJobHttpTypeList())
                      .SetOnShow("请选择HTTP请求", "请选择HTTP请求", "请选择HTTP请求");//提示信息，水印，错误提示
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // Free JSON text with no validator; nothing here checks that it parses.
                    op.Creat("参数", "ParamData", DoNetControl.TextArea)
                      .SetDefaultValue("")
                      .SetOnShow("请输入JSON参数", "请输入JSON参数", "");//提示信息，水印，错误提示

                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // Accepts 0 through int.MaxValue, and the hint text says 0 means the job runs
                    // without limit. Update treats only values above 0 as a limit when it checks
                    // the execution log.
                    op.Creat("执行次数", "RunTimes", DoNetControl.IntBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入执行次数,0为永久执行", "请输入执行次数", "请输入执行次数")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "执行次数请输入[0," + int.MaxValue + "]区间的数字", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    op.Creat("备注信息", "Remark", DoNetControl.TextAreaEval)
                      .SetDefaultValue("")
                      .SetOnShow("请输入备注信息", "请输入备注信息", "")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "备注信息请输入200字符以内", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // Begin and end times have no validators of their own. Insert and Update
                    // reject an EndTime that is not later than BeginTime before this validator
                    // runs.
                    op.Creat("开始时间", "BeginTime", DoNetControl.DateTimeBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入开始时间", "请输入开始时间", "请输入开始时间");//提示信息，水印，错误提示
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    op.Creat("结束时间", "EndTime", DoNetControl.DateTimeBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入结束时间", "请输入结束时间", "");//提示信息，水印，错误提示
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    op.Creat("触发器类型", "TriggerType", DoNetControl.ChosenSelect)
                      .SetDefaultValue("")
                      .SetParam(GetTriggerTypeList())
                      .SetOnShow("请选择触发器类型", "请选择触发器类型", "请选择触发器类型")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请选择触发器类型", true));//输入验证
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // The client script and the server lambda apply the same rule: Cron may be
                    // empty only when the trigger type is Simple. On the server, a missing
                    // TriggerType is read as Simple, so a missing type lets an empty Cron pass.
                    op.Creat("运行时间表达式", "Cron", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入运行时间表达式", "请输入运行时间表达式", "")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "50", "运行时间表达式请输入50字符以内", true))//输入验证
                      .FunctionValidator("return $('#TriggerType option:selected').val()=='" + TriggerType.Simple + "'||$('#Cron').val()!=''", "请输入运行时间表达式"
                            , m => m.Get<TriggerType>("TriggerType", TriggerType.Simple) == TriggerType.Simple || !string.IsNullOrWhiteSpace(m.Get<string>("Cron", null)));
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // The static range allows 0, but the function validator requires a value above
                    // 0 when the trigger is Simple. For example, Simple with 0 fails, Simple with
                    // 5 passes, and Cron with 0 passes because the interval is not used.
                    op.Creat("执行间隔时间", "IntervalSecond", DoNetControl.IntBox)
                      .SetDefaultValue("0")
                      .SetOnShow("请输入执行间隔时间,单位为秒,最少为1秒", "请输入执行间隔时间", "请输入执行间隔时间")//提示信息，水印，错误提示
                      .SetInputValidator(new InputValidator(FormValidType.Number, "0", int.MaxValue + "", "执行间隔时间请输入[1," + int.MaxValue + "]区间的数字", true))//输入验证
                      .FunctionValidator("return $('#TriggerType option:selected').val()!='" + TriggerType.Simple + "'||($('#IntervalSecond').val()!=''&&parseInt($('#IntervalSecond').val())>0)", "请输入执行间隔时间,最少为1秒"
                            , m => m.Get<TriggerType>("TriggerType", TriggerType.Simple) != TriggerType.Simple || m.Get<int>("IntervalSecond", 0) > 0);
                })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op)
                {
                    // This item is bound through an expression on IsRecordLog rather than a field
                    // name string. The "记录|不记录" text supplies the two labels for the switch.
                    op.Creat<JobSchedule>("执行记录", m => m.IsRecordLog, DoNetControl.Switch)
                      .SetDefaultValue(null)
                      .SetOnShow("记录|不记录", "请选择是否记录执行记录", "");//提示信息，水印，错误提示
                });
        }

        /// <summary>
        /// 获取表单验证（分组"1"），postType为true时用于添加.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(bool postType = false)
        {
            // Group "1" is the group that Insert and Update validate against. The default postType
            // of false gives the edit form, with group and name disabled.
            return GetFormValidator("1", postType);
        }

        /// <summary>
        /// 获取作业计划任务类型列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetJobTypeList()
        {
            // Keys are enum names because the grid and selects look values up by ToString of the
            // enum. Renaming an enum member therefore breaks existing lookups.
            return new Dictionary<string, string> {
                { JobType.Function.ToString(), "执行函数" },
                { JobType.HttpClientUrl.ToString(), "请求地址(HttpClient)" },
                { JobType.HttpWebRequestUrl.ToString(), "请求地址(HttpWebRequest)" }
            };
        }

        /// <summary>
        /// 获取作业计划任务返回客户端HTTP请求类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetJobHttpTypeList()
        {
            // Key and display text are both the enum name, so the select shows the method names as
            // they are.
            return new Dictionary<string, string> {
                { JobHttpType.Get.ToString(), JobHttpType.Get.ToString() },
                { JobHttpType.Post.ToString(), JobHttpType.Post.ToString() },
                { JobHttpType.Put.ToString(), JobHttpType.Put.ToString() },
                { JobHttpType.Delete.ToString(), JobHttpType.Delete.ToString() }
            };
        }

        /// <summary>
        /// 获取作业计划任务状态列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetJobStatusList()
        {
            // Only Stop and Start are listed. Any other JobStatus value would show as an empty
            // label in the grid.
            return new Dictionary<string, string> {
                { JobStatus.Stop.ToString(), "停止" },
                { JobStatus.Start.ToString(), "启动" }
            };
        }

        /// <summary>
        /// 获取作业计划任务时程类型列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetTriggerTypeList()
        {
            // Simple drives the interval-based rules and Cron drives the expression rules in the
            // validator above.
            return new Dictionary<string, string> {
                { TriggerType.Simple.ToString(), "定时执行" },
                { TriggerType.Cron.ToString(), "时间表执行" }
            };
        }

        /// <summary>
        /// 刷新业务层缓存.
        /// </summary>
        public static void RemoveCache(JobSchedule model, bool isDelete = false)
        {
            // Clearing by prefix drops both the name-keyed dictionary ("JobSchedule_") and every
            // per-status dictionary ("JobSchedule_JobStatus_..."), since all of them start with
            // this prefix.
            CacheHelper.RemoveStart(Command + "_");
            if (isDelete)
            {
                // On delete, the job is taken out of the running scheduler using the model loaded
                // before the record was removed.
                JobScheduleHelper.DeleteJob(model);
            }
            else
            {
                // Any non-delete change, whether insert or update, is passed to AddJob with the
                // saved model.
                JobScheduleHelper.AddJob(model);
            }
        }

        /// <summary>
        /// 刷新业务层缓存.
        /// </summary>
        public static void RemoveCache(IList<JobSchedule> list, bool isDelete = false)
        {
            // Same prefix clear as the single-model overload. A null list still clears the cache
            // but schedules or unschedules nothing.
            CacheHelper.RemoveStart(Command + "_");
            if (isDelete)
            {
                // Each job is removed from the scheduler one at a time, in list order.
                if (list != null)
                {
                    foreach (JobSchedule model in list)
                    {
                        JobScheduleHelper.DeleteJob(model);
                    }
                }
            }
            else
            {
                if (list != null)
                {
                    foreach (JobSchedule model in list)
                    {
                        JobScheduleHelper.AddJob(model);
                    }
                }
            }
        }

        /// <summary>
        /// 增加作业计划任务实体.
        /// </summary>
        public static ResultModel Insert(JobSchedule model)
        {
            // Checks run in this order: null model, time order, form rules, name uniqueness, then
            // the storage write.
            var result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return result;
            }
            // Rejected with code 1010 when EndTime is set and is not later than BeginTime; an
            // equal time also fails.
            if (model.EndTime != null && model.EndTime <= model.BeginTime)
            {
                result.Set(false, 1010, "结束时间必须晚于开始时间！");
                return result;
            }
            // The result object is replaced by the validator's result, so any form error is
            // returned as is.
            result = GetFormValidator("1", true).Check(model);
            if (result.success)
            {
                // After a successful check, the result is reset to this manager's command before
                // it is reused.
                result.Set(Command);
                // Uniqueness is checked on JobName alone, across all groups, so two groups cannot
                // share a job name.
                JobSchedule Model = GetModelbyJobName(model.JobName);
                if (Model != null)
                {
                    result.Set(false, 1001, "该任务名称已存在！");
                    return result;
                }
                // The add and last-modified stamps start out equal: same client IP and same time.
                model.addIp = IPUrlHelper.GetIP();
                model.addTime = TimeHelper.Now;
                model.lastIp = model.addIp;
                model.lastTime = model.addTime;
                // Storage returns the new ID. Only a positive ID counts as success and triggers
                // the cache clear and scheduling.
                model.ID = JobScheduleServices.Insert(model);
                if (model.ID > 0)
                {
                    RemoveCache(model);
                    result.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model);
                }
                else
                {
                    result.Set(false, (int)ErrorType.SystemError, "操作失败！");
                }
            }
            return result;
        }

        /// <summary>
        /// 修改作业计划任务实体.
        /// </summary>
        public static ResultModel Update(JobSchedule model)
        {
            // Mirrors Insert but uses 2xxx codes. It writes onto the stored record rather than
            // saving the incoming model directly.
            var result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！");
                return result;
            }
            if (model.EndTime != null && model.EndTime <= model.BeginTime)
            {
                result.Set(false, 1010, "结束时间必须晚于开始时间！");
                return result;
            }
            result = GetFormValidator("1", false).Check(model);
            if (result.success)
            {
                result.Set(Command);
                JobSchedule tempModel = GetModelbyJobName(model.JobName);
                // A name match only fails the update when it belongs to a different ID, so saving
                // a job under its own name is allowed.
                if (tempModel != null && tempModel.ID != model.ID)
                {
                    result.Set(false, 2001, "该任务名称已存在！");
                    return result;
                }
                tempModel = GetModelbyId(model.ID);
                if (tempModel == null)
                {
                    result.Set(false, 2004, "未找到该信息！");
                    return result;
                }
                else
                {
                    // When a job is set to Start with a positive run limit, log entries for it
                    // since BeginTime are counted. For example, RunTimes 3 with 3 logged runs is
                    // rejected with 2005, while 2 logged runs allows the start.
                    if (model.JobStatus == JobStatus.Start && model.RunTimes > 0)
                    {
                        if (JobOperateLogManager.GetCount(o => o.JobScheduleId == model.ID && o.addTime >= model.BeginTime) >= model.RunTimes)
                        {
                            result.Set(false, 2005, "该任务开始时间之后已经完成执行次数，其状态不能设为启动！");
                            return result;
                        }
                    }
                }
                // Copies the incoming values onto the loaded record, guided by the edit form's
                // items, so fields outside the form keep their stored values.
                UI.SetChangeValue(tempModel, model
                    , GetFormValidator("1", false).GetFormValidatorItemArray());
                // Only the last-modified stamps are refreshed; the add stamps stay as stored.
                tempModel.lastIp = IPUrlHelper.GetIP();
                tempModel.lastTime = TimeHelper.Now;
                if (JobScheduleServices.Update(tempModel))
                {
                    // The scheduler is given the merged, stored record, not the partial incoming
                    // model.
                    RemoveCache(tempModel);
                    result.Set(true, 2002, "操作成功！", tempModel);
                }
                else
                {
                    result.Set(false, 2003, "操作失败！");
                }
            }
            return result;
        }

        /// <summary>
        /// 删除作业计划任务实体.
        /// </summary>
        public static ResultModel DeletebyId(long id)
        {
            // Loads the record first, because the scheduler needs the model to remove the job
            // after the row is gone.
            var result = new ResultModel(Command);
            JobSchedule Model = GetModelbyId(id);
            if (Model == null)
            {
                // A missing record counts as success with code 3001 and data 0, so repeating a
                // delete does not report an error.
                result.Set(true, 3001, "操作成功！该数据已删除！", 0);
                return result;
            }
            if (JobScheduleServices.DeletebyId(id))
            {
                RemoveCache(Model, true);
                result.Set(true, 3002, "操作成功！");
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }
            return result;
        }

        /// <summary>
        /// 一次删除多条作业计划任务实体.
        /// </summary>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            var result = new ResultModel(Command);
            // Empty or null input is rejected with 3000 before any storage call.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
                return result;
            }
            // All matching records are loaded before the delete so they can be unscheduled
            // afterwards. If none of the IDs exist, the call stops with 3000.
            IList<JobSchedule> models = GetAllList(0, li => idlist.Contains(li.ID));
            if (models == null || models.Count == 0)
            {
                result.Set(false, 3000, "请选择要删除的信息！");
                return result;
            }
            // Storage deletes by the full ID list, while unscheduling uses only the records that
            // were found. IDs that did not exist are simply skipped there.
            if (JobScheduleServices.DeleteList(idlist))
            {
                // The found records are copied into a new list that is handed to the bulk
                // RemoveCache overload.
                List<JobSchedule> temList = new List<JobSchedule>();
                foreach (JobSchedule li in models)
                {
                    temList.Add(li);
                }
                RemoveCache(temList, true);
                result.Set(true, 3004, "操作成功！");
            }
            else
            {
                result.Set(false, 3005, "操作失败！");
            }
            return result;
        }

        /// <summary>
        /// 获得一个作业计划任务实体.
        /// </summary>
        public static JobSchedule GetModelbyId(long ID)
        {
            return JobScheduleServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获得一个作业计划任务实体.
        /// </summary>
        public static JobSchedule GetModelbyJobName(string JobName)
        {
            // Fetches at most one row with ascending ID order, so the oldest record with that name
            // is returned, or null if there is none.
            IList<JobSchedule> list = GetAllList(1, model => model.JobName == JobName, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 获得一个作业计划任务实体.
        /// </summary>
        public static JobSchedule GetModelbyJobName(string jobGroup, string jobName)
        {
            // Same lookup but matching both group and name; again the lowest ID wins.
            IList<JobSchedule> list = GetAllList(1, model => model.JobGroup == jobGroup && model.JobName == jobName, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 获得一个对象实体.
        /// </summary>
        /// <param name="pageSize">每页的信息数目</param>
        /// <param name="pageIndex">当前的页数</param>
        /// <param name="doCount">数据库所有的数据条数</param>
        /// <param name="linqWhere">查询表达式，用于获取对应的数据</param>
        public static IList<JobSchedule> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<JobSchedule, object>> linqOrder = null, bool isDesc = false, Expression<Func<JobSchedule, bool>> linqWhere = null)
        {
            // Pass-through to storage; doCount receives the total row count for paging.
            return JobScheduleServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 获得一个对象实体
        /// </summary>
        /// <param name="pageSize">每页的信息数目</param>
        /// <param name="pageIndex">当前的页数</param>
        /// <param name="doCount">数据库所有的数据条数</param>
        /// <param name="linqWhere">查询表达式，用于获取对应的数据</param>
        public static IList<JobSchedule> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<JobSchedule, object>>, bool> linqOrder, Expression<Func<JobSchedule, bool>> linqWhere = null)
        {
            // Same paged query, but each order expression maps to its own descending flag.
            return JobScheduleServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获得前几个对象实体列表.
        /// </summary>
        public static IList<JobSchedule> GetAllList(int count = 0, Expression<Func<JobSchedule, bool>> linqWhere = null, Expression<Func<JobSchedule, object>> linqOrder = null, bool isDesc = false)
        {
            // A count of 0 is passed through as is. The name-keyed cache and DeleteList use it to
            // fetch every matching row.
            return JobScheduleServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获得前几个对象实体列表.
        /// </summary>
        public static IList<JobSchedule> GetAllList(int count, Expression<Func<JobSchedule, bool>> linqWhere, Dictionary<Expression<Func<JobSchedule, object>>, bool> linqOrder)
        {
            // Unpaged query with several order keys, each with its own direction.
            return JobScheduleServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获得数据条数.
        /// </summary>
        public static long GetCount(Expression<Func<JobSchedule, bool>> linqWhere = null)
        {
            // Counts rows matching the filter; a null filter is passed through unchanged.
            return JobScheduleServices.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取JobName为主键的缓存
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, JobSchedule> GetDictionary()
        {
            // Cached map from JobName to job, stored under the bare "JobSchedule_" key that
            // RemoveCache clears.
            Dictionary<string, JobSchedule> dic = (Dictionary<string, JobSchedule>)CacheHelper.Get(Command + "_");
            if (dic == null)
            {
                // Loads every job in ascending ID order, so when names repeat, the first one added
                // is the lowest ID.
                IList<JobSchedule> JobScheduleList = GetAllList(0, null, m => m.ID);
                dic = new Dictionary<string, JobSchedule>();
                if (JobScheduleList != null)
                {
                    foreach (JobSchedule model in JobScheduleList)
                    {
                        // Later duplicates of a name are skipped instead of throwing on Add.
                        if (!dic.ContainsKey(model.JobName))
                        {
                            dic.Add(model.JobName, model);
                        }
                    }

                    // The map is cached only when storage returned a list. A null list gives an
                    // empty map that is not cached, so the next call queries again.
                    CacheHelper.Set(Command + "_", dic);
                }
            }
            return dic;
        }

        /// <summary>
        /// 获取JobGroup为主键的缓存
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, JobSchedule> GetDictionary(JobStatus status)
        {
            // Cached per status under "JobSchedule_JobStatus_{status}" and keyed by JobGroup. Each
            // group therefore maps to just one job, the lowest-ID job with that status.
            Dictionary<string, JobSchedule> dic = (Dictionary<string, JobSchedule>)CacheHelper.Get(Command + "_JobStatus_" + status);
            if (dic == null)
            {
                IList<JobSchedule> JobScheduleList = GetAllList(0, li => li.JobStatus == status, m => m.ID);
                dic = new Dictionary<string, JobSchedule>();
                if (JobScheduleList != null)
                {
                    foreach (JobSchedule model in JobScheduleList)
                    {
                        // The first job seen for a group is kept and later jobs in the same group
                        // are dropped. A group with several started jobs is represented only by
                        // its oldest one here.
                        if (!dic.ContainsKey(model.JobGroup))
                        {
                            dic.Add(model.JobGroup, model);
                        }
                    }

                    // As with the name-keyed map, nothing is cached when storage returns null.
                    CacheHelper.Set(Command + "_JobStatus_" + status, dic);
                }
            }
            return dic;
        }
    }
}
