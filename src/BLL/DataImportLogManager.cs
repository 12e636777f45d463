/*
 * Handles the admin side of data imports: it builds the list grid and the submission form, checks
 * and records a new import, runs the import in the background and writes the outcome back to the
 * log row. Insert saves the row first with status 正在执行, so the background task started by
 * BackUpOrRestore has an ID to reload and update. If that row is gone, the task inserts a new one
 * instead. The target-table choices come from reflecting over IDataImportService implementations,
 * and the same dictionary is used to validate submissions. Deleting removes the uploaded file
 * before the row, and the query methods forward to the DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quartz;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia;

namespace Lanravia.BLL
{
    public class DataImportLogManager
    {
        /// <summary>
        /// Prefix for the grid name, view URL and permission names, for example "DataImportLogAdd"
        /// and "DataImportLogDelete", so renaming it changes every one of those keys.
        /// </summary>
        private static string Command = "DataImportLog";

        #region 后台管理===分页查询 GetGrid()
        /// <summary>
        /// 后台管理===分页查询
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both lookups are built once per grid and captured by the column lambdas, so each
            // row's display text is a dictionary read rather than a new reflection pass.
            Dictionary<string, string> targetTables = GetTargetTableModelList();
            Dictionary<string, string> isOnlyAddTables = GetIsOnlyAddList();
            // TableModel is shown by its display name, or by the stored type name if that type is
            // not found. Count and Time show "--" unless Status is 操作成功. The 提取 button gets a null
            // value for any row that did not succeed.
            UIContextBase.FlexiGrid StrApp = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.ID; }), false, "left", 50))
                .AddGridColumn(new GridColumn("目标表", "TableModel", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return targetTables.Lanravia_GetOrDefault(m.TableModel, m.TableModel); }), false, "left", 100))
                .AddGridColumn(new GridColumn("备注", "Title", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.Title; }), false, "left", 150))
                .AddGridColumn(new GridColumn("操作类型", "IsOnlyAdd", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return isOnlyAddTables.GetStringValue(m.IsOnlyAdd.ToString()); }), false, "left", 60))
                .AddGridColumn(new GridColumn("数量", "Count", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.Status!= DataImportStatus.操作成功 ? "--" : m.Count.ToString(); }), false, "left", 60))
                .AddGridColumn(new GridColumn("时间(秒)", "Time", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.Status != DataImportStatus.操作成功 ? "--" : m.Time.ToString(); }), false, "left", 60))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.Status.ToString(); }), false, "left", 60))
                .AddGridColumn(new GridColumn("说明", "Message", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.Message; }), false, "left", 300))
                .AddGridColumn(new GridColumn("操作时间", "AddTime", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return TimeHelper.FormatTime(m.AddTime); }), false, "center", 120))
                .AddGridColumn(new GridColumn("操作IP", "AddIp", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.AddIp; }), false, "center", 100))
                .AddGridColumnButton(new GridColumnButton(GridColumnButtonType.NewOpenUrl, "提取", "View_ID", GridServiceFun.Creat<Lanravia.Models.DataImportLog>(m => { return m.Status != DataImportStatus.操作成功 ? null : m.ID.ToString(); }), "view", Command + "View?id={id}", "", false, "center", 60));
            // The Add and Delete buttons are added only when there is a principal with a UserModel
            // and the matching menu permission passes. Otherwise the grid is read-only.
            var user = AuthorizeIHelper.GetPrincipal<Lanravia.Models.PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    StrApp = StrApp.AddGridButton(new GridButton("Manager", GridButtonType.OpenUrl, "Add", "导入数据", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    StrApp = StrApp.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // The target-table dropdown calls GetTargetTableModelList again instead of reusing
            // targetTables, so it gets its own freshly reflected dictionary. The Title, MinTime
            // and MaxTime search fields are plain inputs.
            StrApp = StrApp.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "TableModel", "请选择目标表", "", long.MaxValue, GetTargetTableModelList()))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Title", "备注", "", 100))
                .AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MinTime", "开始时间", "", 120))
                .AddGridSearch(new GridSearch(DoNetControl.DateTimeBox, true, "MaxTime", "结束时间", "", 120));
            return StrApp;
        }
        #endregion

        #region #事件===自动更新下拉列表 GetIsOnlyAddList()
        /// <summary>
        /// 事件===自动更新下拉列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetIsOnlyAddList()
        {
            // The keys are bool.ToString(), that is "True" and "False". GetGrid looks up
            // m.IsOnlyAdd.ToString(), which matches only because it uses the same casing.
            return new Dictionary<string, string>() { { true.ToString(), "全部添加" }, { false.ToString(), "添加或更新" } };
        }
        #endregion
        #region #事件===自动更新下拉列表 GetIsKeepIdentityList()
        /// <summary>
        /// 事件===自动更新下拉列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetIsKeepIdentityList()
        {
            // Uses the same "True"/"False" keys as GetIsOnlyAddList. The form's IsKeepIdentity
            // radio list is filled from these pairs.
            return new Dictionary<string, string>() { { true.ToString(), "保持ID不变" }, { false.ToString(), "不关注ID" } };
        }
        #endregion

        #region #事件===获取插入类 GetTargetTableModelList()
        /// <summary>
        /// 事件===获取插入类
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetTargetTableModelList()
        {
            // Maps each import type's full name to its display Name. The full name is what gets
            // stored in TableModel and is later resolved again by AssemblyHelper.GetAssemblyType.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            IList<Type> types = AssemblyHelper.GetItemClassTypes(typeof(Lanravia.DataImport.IDataImportService));
            if (types != null)
            {
                foreach (Type type in types)
                {
                    // Only concrete, non-generic classes are created, through their parameterless
                    // constructor, because the display Name is an instance property.
                    if (!type.IsAbstract && !type.IsGenericType && !type.IsInterface)
                    {
                        // A type whose constructor throws is skipped silently. It is left out of
                        // the dropdowns, and Insert then rejects it as an unknown target table. If
                        // two types share a full name, AddOrCover keeps the later one.
                        try
                        {
                            var toHTML = (Lanravia.DataImport.IDataImportService)Activator.CreateInstance(type);
                            dic.Lanravia_AddOrCover(toHTML.GetType().FullName, toHTML.Name);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // Returns an empty dictionary, not null, when AssemblyHelper finds no types. Insert
            // then rejects every submission with error 1005.
            return dic;
        }
        #endregion

        #region #接口 UIContextBase.FormValidator GetRestoreFormValidator
        /// <summary>
        /// 接口
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetRestoreFormValidator(string groupName)
        {
            // Insert calls this with group "1" to validate the model. TableModel, Title, FilePath
            // and both radio fields use Size rules with a minimum of 1. Time must be a Number
            // between 60 and 3600. The trailing Literal item only shows a warning and has no
            // validator.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetRestoreFormValidator").SetGroup(groupName)
                  .AddFormValidatorItem(op => { op.Creat("目标表", "TableModel", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetTargetTableModelList())
                      .SetOnShow("请选择目标表", "请选择目标表", "请选择目标表")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择目标表"));
                  })
                  .AddFormValidatorItem(op => { op.Creat("备注", "Title", DoNetControl.TextBox).SetDefaultValue("")
                      .SetOnShow("请输入备注", "请输入备注", "请输入备注")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", 50.ToString(), "备注请输入1-50字符"));
                  })
                  .AddFormValidatorItem(op => { op.Creat("导入文件", "FilePath", DoNetControl.UploaderExcel).SetDefaultValue("")
                      .SetOnShow("请上传导入文件", "请上传导入文件", "请上传导入文件")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", 200.ToString(), "导入文件地址请输入1-50字符"));
                  })
                  .AddFormValidatorItem(op => { op.Creat("操作类型", "IsOnlyAdd", DoNetControl.RadioList).SetDefaultValue("").SetParam(GetIsOnlyAddList())
                      .SetOnShow("请选择操作类型", "请选择操作类型", "请选择操作类型")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择操作类型"));
                  })
                  .AddFormValidatorItem(op => { op.Creat("保持ID", "IsKeepIdentity", DoNetControl.RadioList).SetDefaultValue("").SetParam(GetIsKeepIdentityList())
                      .SetOnShow("请选择是否保持ID不变", "请选择是否保持ID不变", "请选择是否保持ID不变")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择是否保持ID不变"));
                  })
                  .AddFormValidatorItem(op => { op.Creat("超时时间", "Time", DoNetControl.IntBox).SetDefaultValue("")
                      .SetOnShow("请输入超时时间(秒)，导入过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具导入", "请输入超时时间(秒)，导入过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具导入", "请输入超时时间(秒)，导入过程超过该时间则可能执行失败，如果超过3600秒则请使用其他工具导入")
                        .SetInputValidator(new InputValidator(FormValidType.Number, 60.ToString(), 3600.ToString(), "超时时间请输入[60,3600]之间的数字"));
                  })
                  .AddFormValidatorItem(op => { op.Creat("提示", "tips", DoNetControl.Literal).SetDefaultValue("如果单条数据过大有可能导入失败，已导入数据无法撤回；导入时已存在数据则更新、未存在则插入，请谨慎操作！"); });
        }
        #endregion

        #region ==============================数 据 库 操 作==============================

        #region #事务 ===插入===  Insert(Lanravia.Models.DataImportLog model)
        /// <summary>
        /// 事务 ===插入===
        /// </summary>
        /// <param name="model">实体类</param>
        /// <returns>是否成功,返回插入的记录</returns>
        public static ResultModel Insert(Lanravia.Models.DataImportLog model)
        {
            ResultModel msg = new ResultModel(Command);
            // The null check runs before Check, which would otherwise be handed a null model.
            if (model == null)
            {
                msg.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
                return msg;
            }
            //参数校验
            msg = GetRestoreFormValidator("1").Check(model);
            if (msg.success)
            {
                msg.Set(Command);
                //判断字符串
                if (model.Title.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) > -1 || model.Title.Contains("~"))
                {
                    msg.Set(false, 1004, "备注名不可以包含[~" + string.Join("", System.IO.Path.GetInvalidFileNameChars()) + "]字符！");
                    return msg;
                }
                // TableModel is checked again against the reflected list so that BackUpOrRestore
                // only ever gets a type name that was found and could be constructed. An empty
                // value fails as well.
                if (string.IsNullOrEmpty(model.TableModel) || !GetTargetTableModelList().ContainsKey(model.TableModel))
                {
                    msg.Set(false, 1005, "请选择目标表！");
                    return msg;
                }
                // The row is saved with server-side time and IP, an empty message and the running
                // status before any work starts. The DAL's returned ID is assigned back, and any
                // value of 0 or below is treated as a failed insert.
                model.Status = DataImportStatus.正在执行;
                model.Message = "";
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                model.ID = Lanravia.DAL.DataImportLogServices.Insert(model);
                if (model.ID > 0)
                {
                    // The returned Task is not awaited. Insert returns code 1002 at once while the
                    // import keeps running, and the final status is only written to the row later.
                    BackUpOrRestore(model);
                    msg.Set(true, 1002, "操作已提交，正在后台执行中，在此期间请勿进行其他操作！", model);
                }
                else
                {
                    msg.Set(false, (int)ErrorType.SystemError, "操作失败！");
                }
            }
            return msg;
        }
        #endregion

        /// <summary>
        /// Runs the import on a long-running task and records the result. It needs model.ID to be
        /// set, because the code that tracks outcomes reloads the row by ID. If that row has
        /// vanished, the result is inserted as a new log row rather than lost.
        /// </summary>
        public static Task BackUpOrRestore(Lanravia.Models.DataImportLog model)
        {
            return TaskHelper.RunLong(() =>
            {
                // With no file path, the failure is written straight onto the passed model through
                // Update, so this branch relies on the row inserted by Insert.
                if (string.IsNullOrWhiteSpace(model.FilePath))
                {
                    model.Status = DataImportStatus.操作失败;
                    model.Message = "未找到文件路径！";
                    Lanravia.DAL.DataImportLogServices.Update(model);
                    return;
                }
                // Elapsed seconds are computed as DateDiffSeconds(now, start) cast to long, which
                // drops any fractional part. For example, 95.7 seconds would be stored as 95.
                DateTime start = TimeHelper.Now;
                var path = FileHelper.MapPath(model.FilePath);
                // The file name without extension is used as the Title when the saved title is
                // blank. For example, "~/upload/users.xlsx" gives "users".
                var name = FileHelper.GetFileNameWithOutExtension(path);
                try
                {
                    // The service type is resolved from the stored full type name. IsOnlyAdd and
                    // IsKeepIdentity are passed through from the form, and the second argument is
                    // always true here.
                    var importService = (Lanravia.DataImport.IDataImportService)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(model.TableModel));
                    var result = importService.Import(path, true, model.IsOnlyAdd, model.IsKeepIdentity);
                    // The row is re-read from the database rather than reusing the in-memory
                    // model, so the outcome is written onto the current stored record.
                    var oldModel = GetModelbyId(model.ID);
                    if (oldModel != null)
                    {
                        if (string.IsNullOrWhiteSpace(oldModel.Title))
                        {
                            oldModel.Title = name;
                        }
                        // result.content is concatenated with "" before parsing, so a null content
                        // becomes "" and the count falls back to 0.
                        oldModel.Count = SetHelper.GetLong(result.content + "", 0);
                        oldModel.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, start);
                        // Status follows result.success. Message takes the service's showMessage
                        // whether or not the import succeeded.
                        oldModel.Status = result.success ? DataImportStatus.操作成功 : DataImportStatus.操作失败;
                        oldModel.Message = result.showMessage;
                        Lanravia.DAL.DataImportLogServices.Update(oldModel);
                    }
                    else
                    {
                        // When the original row is missing, a new row copies the submission fields
                        // and gets a new ID from the DAL. The outcome is saved there instead.
                        oldModel = new Lanravia.Models.DataImportLog();
                        oldModel.Title = model.Title;
                        oldModel.TableModel = model.TableModel;
                        oldModel.IsOnlyAdd = model.IsOnlyAdd;
                        oldModel.IsKeepIdentity = model.IsKeepIdentity;
                        oldModel.AddTime = model.AddTime;
                        oldModel.AddIp = model.AddIp;
                        if (string.IsNullOrWhiteSpace(oldModel.Title))
                        {
                            oldModel.Title = name;
                        }
                        oldModel.FilePath = model.FilePath;
                        oldModel.Count = SetHelper.GetLong(result.content + "", 0);
                        oldModel.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, start);
                        oldModel.Status = result.success ? DataImportStatus.操作成功 : DataImportStatus.操作失败;
                        oldModel.Message = result.showMessage;
                        Lanravia.DAL.DataImportLogServices.Insert(oldModel);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the try, including a failure to create the service, is
                    // recorded as 操作失败 with ex.Message. When the row still exists, Count is set to
                    // 0.
                    var oldModel = GetModelbyId(model.ID);
                    if (oldModel != null)
                    {
                        if (string.IsNullOrWhiteSpace(oldModel.Title))
                        {
                            oldModel.Title = name;
                        }
                        oldModel.FilePath = model.FilePath;
                        oldModel.Count = 0;
                        oldModel.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, start);
                        oldModel.Status = DataImportStatus.操作失败;
                        oldModel.Message = ex.Message;
                        Lanravia.DAL.DataImportLogServices.Update(oldModel);
                    }
                    else
                    {
                        // When no row exists, the passed model itself is inserted. Its Count is
                        // set from FileHelper.GetFileLength(path) rather than from an import
                        // result.
                        if (string.IsNullOrWhiteSpace(model.Title))
                        {
                            model.Title = name;
                        }
                        model.FilePath = model.FilePath;
                        model.Count = FileHelper.GetFileLength(path);
                        model.Time = (long)TimeHelper.DateDiffSeconds(TimeHelper.Now, start);
                        model.Status = DataImportStatus.操作失败;
                        model.Message = ex.Message;
                        Lanravia.DAL.DataImportLogServices.Insert(model);
                    }
                }
            });
        }

        #region #事务 ===根据ID删除指定的信息===   DeleteById(long id)
        /// <summary>
        /// 事务 ===根据ID删除指定的信息===
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public static ResultModel DeleteById(long id)
        {
            // A missing row is reported as success (4000), so a repeated delete does not count as
            // a failure. The file is deleted first, and the row only after FileHelper.DeleteFile
            // returns true. If the file delete fails, the row is kept (4001). If the row delete
            // fails after the file is gone, 4003 is returned.
            ResultModel msg = new ResultModel(Command);
            Lanravia.Models.DataImportLog aInfo = GetModelbyId(id);
            if (aInfo == null)
            {
                msg.Set(true, 4000, "该信息已删除！");
                return msg;
            }
            if (FileHelper.DeleteFile(aInfo.FilePath))
            {
                if (Lanravia.DAL.DataImportLogServices.DeletebyId(id))
                {
                    msg.Set(true, 4002, "操作成功！");
                }
                else
                {
                    msg.Set(false, 4003, "记录更新失败！");
                }
            }
            else
            {
                msg.Set(false, 4001, "文件删除失败！");
            }
            return msg;
        }
        #endregion

        #region #事务 ===根据List<long> idlist 批量删除指定的信息===   DeleteList(IList<long> idlist)
        /// <summary>
        /// 事务 ===根据List<long> idlist 批量删除指定的信息===
        /// </summary>
        /// <param name="idlist">要删除的ID集合</param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel msg = new ResultModel(Command);
            // A null or empty list is rejected before any delete is tried.
            if (idlist == null || idlist.Count == 0)
            {
                msg.Set(false, 4000, "请选择要删除的信息！");
                return msg;
            }
            int sucCount = 0;
            int errCount = 0;
            // Each ID goes through DeleteById, so every ID applies the same file-then-row order,
            // and already-deleted IDs count as successes.
            foreach (long id in idlist)
            {
                if (DeleteById(id).success)
                {
                    sucCount++;
                }
                else
                {
                    errCount++;
                }
            }
            // The message is chosen by the counts. For example, three IDs with two deleted and one
            // failing give success true with "成功删除2条信息，有1条删除失败！". Any failure without a success
            // returns false.
            if (sucCount > 0 && errCount > 0)
            {
                msg.Set(true, 0, "成功删除" + sucCount.ToString() + "条信息，有" + errCount.ToString() + "条删除失败！");
            }
            else if (errCount > 0)
            {
                msg.Set(false, 0, "删除" + errCount.ToString() + "条信息失败！");
            }
            else if (sucCount > 0)
            {
                msg.Set(true, 0, "成功删除" + sucCount.ToString() + "条信息！");
            }
            else
            {
                msg.Set(false, 0, "没有要删除的信息！");
            }
            return msg;
        }
        #endregion

        #region #事务 ===获取===   GetModelbyId(long ID)
        /// <summary>
        /// 事务 ===获取===
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public static Lanravia.Models.DataImportLog GetModelbyId(long ID)
        {
            // Forwards to the DAL. Both DeleteById and BackUpOrRestore treat a null result as "row
            // not found".
            return Lanravia.DAL.DataImportLogServices.GetModelbyId(ID);
        }
        #endregion

        #region #事务 ===分页查询==GetAllList==
        /// <summary>
        /// 事务 ===分页查询==GetAllList==
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageIndex">当前页,小于1则不分页</param>
        /// <param name="doCount">返回总数</param>
        /// <returns>信息集合</returns>
        public static IList<Lanravia.Models.DataImportLog> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere = null)
        {
            // Paged query with a single order expression and direction. doCount receives the total
            // matching count from the DAL.
            return Lanravia.DAL.DataImportLogServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 事务 ===分页查询==GetAllList==
        /// </summary>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageIndex">当前页,小于1则不分页</param>
        /// <param name="doCount">返回总数</param>
        /// <returns>信息集合</returns>
        public static IList<Lanravia.Models.DataImportLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere = null)
        {
            // Paged form that accepts several order expressions, each paired with a bool, in one
            // dictionary.
            return Lanravia.DAL.DataImportLogServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 事务 ===分页查询==GetAllList==
        /// </summary>
        /// <param name="count">返回前几条,小于1则返回所有</param>
        /// <returns>信息集合</returns>
        public static IList<Lanravia.Models.DataImportLog> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged query that returns up to count rows, using one optional order expression.
            return Lanravia.DAL.DataImportLogServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 事务 ===分页查询==GetAllList==
        /// </summary>
        /// <param name="count">返回前几条,小于1则返回所有</param>
        /// <param name="linqOrder">排序,不传则倒序ID</param>
        /// <param name="linqWhere">条件，不传则查找所有信息</param>
        /// <returns>信息集合</returns>
        public static IList<Lanravia.Models.DataImportLog> GetAllList(int count, System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, object>>, bool> linqOrder)
        {
            // Unpaged query with a dictionary of order expressions. Here linqWhere and linqOrder
            // have no defaults and must be passed.
            return Lanravia.DAL.DataImportLogServices.GetAllList(count, linqWhere, linqOrder);
        }
        #endregion

        #region #事务 ===统计满足要求的数据数量==GetCount(System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere = null)==
        /// <summary>
        /// 事务 ===统计满足要求的数据数量==GetCount(System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere = null)==
        /// </summary>
        /// <param name="linqWhere">where条件,不传则搜索所有</param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<Lanravia.Models.DataImportLog, bool>> linqWhere = null)
        {
            // Counts the rows matching linqWhere through the DAL. Passing null counts every log
            // row.
            return Lanravia.DAL.DataImportLogServices.GetCount(linqWhere);
        }
        #endregion

        #endregion
    }
}
