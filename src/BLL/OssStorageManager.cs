/*
 * Builds the admin list grid and edit form for stored cloud-object records and carries out their
 * create, update, flag, reset, delete and query operations. Grid columns, search fields and form
 * items are bound to OssStorage properties by expression. Insert and Update validate against the
 * same form that Update then uses to choose which fields to copy. Every change that succeeds
 * except bulk insert clears the cache entries prefixed by Command, and reads go straight to the
 * data layer.
 */
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.BLL
{
    /// <summary>
    /// All members are static, and the only shared state is the Command prefix, so callers need no
    /// instance or setup order.
    /// </summary>
    public class OssStorageManager
    {
        /// <summary>
        /// The prefix names the grid and form, forms the permission and action codes (for example
        /// "OssStorageDelete"), labels each ResultModel and, followed by "_", selects the cache
        /// keys that RemoveCache clears.
        /// </summary>
        static string Command = "OssStorage";

        #region Grid
        /// <summary>
        /// Column values are computed per row by the GridServiceFun lambdas, so the two lookup
        /// dictionaries built first are captured and reused for every row.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Maps each storage task ID, as a string, to its title so the task column shows a name
            // instead of a number.
            Dictionary<string, string> oss = GetOssStorageMonitorList();

            // Maps each task ID to the root URL of its upload helper. A task whose helper cannot
            // be created gets an empty root, and a missing cache gives an empty map.
            Dictionary<long, string> ossMonitors = OssStorageMonitorManager.GetAllListCache()?.ToDictionary(x => x.ID, x => UploadHelper.GetInstance(x.UploadMode)?.GetRootUrl() ?? "") ?? new Dictionary<long, string>();

            // The key column links to root URL plus key, so a root ending in "/" and key "a/b.jpg"
            // gives ".../a/b.jpg". The reset switch is on only while the status is None. The path
            // column shows a link on Success, the error message on Failed, and nothing otherwise.
            var grid = UIContextBase.SimpleGrid(Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<OssStorage>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("任务ID", "OssStorageMonitorId", GridServiceFun.Creat<OssStorage>(m => oss.GetStringValue(m.OssStorageMonitorId.ToString()??"")), false, "left", 100))
                .AddGridColumn(new GridColumn("存储KEY", "Key", GridServiceFun.Creat<OssStorage>(m => LinkHelper.GetLink(m.Key, ossMonitors.GetStringValue(m.OssStorageMonitorId) + m.Key, "_blank")), false, "left", 200))
                .AddGridColumn(new GridColumn("MIME类型", "MimeType", GridServiceFun.Creat<OssStorage>(m => m.MimeType), false, "left", 80))
                .AddGridColumn(new GridColumn("HASH值", "Hash", GridServiceFun.Creat<OssStorage>(m => m.Hash), false, "left", 250))
                .AddGridColumn(new GridColumn("文件大小", "FileSize", GridServiceFun.Creat<OssStorage>(m => FileHelper.GetSizeDisplayName(m.FileSize)), false, "center", 80))
                .AddGridColumn(new GridColumn("上传时间", "AddTime", GridServiceFun.Creat<OssStorage>(m => TimeHelper.FormatTime(m.AddTime)), false, "left", 120))
                .AddGridColumn(new GridColumnSwitch("ApiManager", "需要下载", "IsDownload", GridServiceFun.Creat<OssStorage>(m => m.IsDownload), Command + "IsDownload", "", false, 60))
                .AddGridColumn(new GridColumnSwitch("ApiManager", "重新下载", "HasDownloadStatus", GridServiceFun.Creat<OssStorage>(m => m.HasDownloadStatus == HasDownloadStatus.None), Command + "HasDownload", "value==false", false, 60))
                .AddGridColumn(new GridColumn("下载路径", "DownloadPath", GridServiceFun.Creat<OssStorage>(m => m.HasDownloadStatus == HasDownloadStatus.Success ? LinkHelper.GetLink(m.DownloadPath, m.DownloadPath, "_blank") : m.HasDownloadStatus == HasDownloadStatus.Failed ? m.DownloadMsg : ""), false, "left", 250));

            // The principal is checked for null, and so is its user model, before the menu
            // permission test, so an anonymous request simply gets no buttons.
            var pc = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();//验证登录信息
            // Both buttons depend on the single "OssStorageDelete" permission, even though the
            // multi-row button calls the DeleteList action.
            if (pc != null && pc.UserModel != null && AdminHelper.CheckMenus(pc.UserModel, Command + "Delete").success)
            {
                // The single-row button calls DeletebyId through the Delete action, which also
                // removes the object from remote storage.
                grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Single, "Delete", "删除文件", Command + "Delete", "delete", " "));
                // The multi-row button removes database records only, because DeleteList makes no
                // storage call.
                grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "DeleteList", "删除记录", Command + "DeleteList", "delete", " "));
            }


            // The task list is read from the cache a second time here to feed the search dropdown.
            // The dropdown keys are the same ID strings the task column uses.
            grid.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "OssStorageMonitorId", "云存储任务", "", 0, GetOssStorageMonitorList()))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "MimeType", "MIME类型", "", 100))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Key", "存储KEY", "", 100))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Hash", "HASH值", "", 100))
                .AddGridSearch(new GridSearch(DoNetControl.IntBox, true, "MinSize", "文件大小(小)", "", 9))
                .AddGridSearch(new GridSearch(DoNetControl.IntBox, true, "MaxSize", "文件大小(大)", "", 9))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "IsDownload", "是否下载", "", 0, GetIsDownloadList()))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "HasDownloadStatus", "已下载", "", 0, GetHasDownloadList()));


            // The grid is returned unbound; the caller supplies the rows, paged as set by
            // SetUsePager(true).
            return grid;
        }

        /// <summary> 获取数据指定的字段 </summary>
        public static Dictionary<string, Expression<Func<OssStorage, object>>> GetDataColumn()
        {
            // Maps field names to property selectors for exactly five fields: Key, MimeType, Hash,
            // FileSize and AddTime.
            Dictionary<string, Expression<Func<OssStorage, object>>> list = new Dictionary<string, Expression<Func<OssStorage, object>>> ();
            list.Add("Key", m => m.Key);
            list.Add("MimeType", m => m.MimeType);
            list.Add("Hash", m => m.Hash);
            list.Add("FileSize", m => m.FileSize);
            list.Add("AddTime", m => m.AddTime);
            return list;
        }

        /// <summary> 获取云存储任务下拉列表 </summary>
        public static Dictionary<string, string> GetOssStorageMonitorList()
        {
            // Keys are task IDs turned into strings, so ID 3 becomes "3", which matches how the
            // form and search post the selected value.
            return OssStorageMonitorManager.GetAllListCache()?.ToDictionary(x => x.ID.ToString(), x => x.Title) ?? new Dictionary<string, string>();
        }

        /// <summary> 获取 KEY标识类型 下拉列表 </summary>
        public static Dictionary<string, string> GetOssBanTypeList()
        {
            // Both key and text come from the same Value of each enum entry, so the stored value
            // equals the displayed text.
            return EnumExtensions.GetValueNameList(OssBanType.Hash值).ToDictionary(x => x.Value, x => x.Value);
        }

        /// <summary>
        /// Builds the options for the download-needed dropdown.
        /// </summary>
        public static Dictionary<string, string> GetIsDownloadList()
        {
            // Keys come from bool.ToString(), so they are "False" and "True", which map back to
            // the IsDownload flag.
            return new Dictionary<string, string>() { { false.ToString(), "不需要下载" }, { true.ToString(), "需要下载" } };
        }

        /// <summary>
        /// Builds the options for the download-status dropdown.
        /// </summary>
        public static Dictionary<string, string> GetHasDownloadList()
        {
            // Keys are the enum member names "None", "Success" and "Failed", which the status
            // search posts back.
            return new Dictionary<string, string>() { { HasDownloadStatus.None.ToString(), "未下载" }, { HasDownloadStatus.Success.ToString(), "已下载" }, { HasDownloadStatus.Failed.ToString(), "下载失败" } };
        }
        #endregion

        #region 表单
        /// <summary>
        /// Insert and Update call this with group "1". Update also passes its item array to
        /// UI.SetChangeValue, so adding or removing an item here changes which fields an update
        /// copies.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // The task ID must be at least 1, so the empty default fails until a task is
                    // chosen.
                    op.Creat<OssStorage>("云存储任务ID", m => m.OssStorageMonitorId, DoNetControl.ChosenSelect)
                                   .SetDefaultValue("")
                                   .SetParam(GetOssStorageMonitorList())
                                   .SetOnShow("请选择云存储任务ID", "请选择云存储任务ID", "请选择云存储任务ID")
                                   .SetInputValidator(new InputValidator(FormValidType.Size, "1", long.MaxValue.ToString(), "请选择云存储任务ID"));
                })

                            .AddFormValidatorItem(op => {
                                // The key is limited to 1–1000 characters.
                                op.Creat<OssStorage>("存储KEY", m => m.Key, DoNetControl.TextBox)
                                  .SetDefaultValue("")
                                  .SetOnShow("请输入存储KEY", "请输入存储KEY", "存储KEY不能留空")
                                  .SetInputValidator(new InputValidator(FormValidType.Size, "1", "1000", "存储KEY请输入1-1000字符"));
                            })

                            .AddFormValidatorItem(op => {
                                // The MIME type is limited to 1–100 characters.
                                op.Creat<OssStorage>("MIME类型", m => m.MimeType, DoNetControl.TextBox)
                                  .SetDefaultValue("")
                                  .SetOnShow("请输入MIME类型", "请输入MIME类型", "MIME类型不能留空")
                                  .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "MIME类型请输入1-100字符"));
                            })

                            .AddFormValidatorItem(op => {
                                // PutTime is validated here because Insert derives AddTime from
                                // it.
                                op.Creat<OssStorage>("上传时间", m => m.PutTime, DoNetControl.IntBox)
                                  .SetDefaultValue("")
                                  .SetOnShow("请输入上传时间", "请输入上传时间", "上传时间不能留空")
                                  .SetInputValidator(new InputValidator(FormValidType.Number, "0", long.MaxValue.ToString(), "上传时间请输入[0-" + long.MaxValue.ToString() + "]之间的数字"));
                            })

                            .AddFormValidatorItem(op => {
                                // The hash is limited to 1–100 characters.
                                op.Creat<OssStorage>("HASH值", m => m.Hash, DoNetControl.TextBox)
                                  .SetDefaultValue("")
                                  .SetOnShow("请输入HASH值", "请输入HASH值", "HASH值不能留空")
                                  .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "HASH值请输入1-100字符"));
                            })

                            .AddFormValidatorItem(op => {
                                // The file size must be a number from 0 to long.MaxValue.
                                op.Creat<OssStorage>("文件大小", m => m.FileSize, DoNetControl.IntBox)
                                  .SetDefaultValue("")
                                  .SetOnShow("请输入文件大小", "请输入文件大小", "文件大小不能留空")
                                  .SetInputValidator(new InputValidator(FormValidType.Number, "0", long.MaxValue.ToString(), "文件大小请输入[0-" + long.MaxValue.ToString() + "]之间的数字"));
                            })

                            .AddFormValidatorItem(op => {
                                // The value chosen here is one of the "False"/"True" keys from
                                // GetIsDownloadList.
                                op.Creat<OssStorage>("是否下载", m => m.IsDownload, DoNetControl.ChosenSelect)
                                  .SetDefaultValue("")
                                  .SetParam(GetIsDownloadList())
                                  .SetOnShow("请选择是否下载", "请选择是否下载", "请选择是否下载")
                                  .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择是否下载"));
                            })

                                .AddFormValidatorItem(op =>
                                {
                                    // As a form item, the download path is validated on insert and
                                    // copied on update, even though the download status it goes
                                    // with is not a form item.
                                    op.Creat<OssStorage>("下载路径", m => m.DownloadPath, DoNetControl.TextBox)
                                      .SetDefaultValue("")
                                      .SetOnShow("请输入下载路径", "请输入下载路径", "下载路径不能留空")
                                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "下载路径请输入1-200字符"));
                                });


        }


        /// <summary>
        /// Builds a local path by removing the task prefix from the key and appending the rest to
        /// the download directory. Both directories are first normalized by GetDownloadDir.
        /// </summary>
        public static string GetDownloadPath(string prefix, string downloadDir, string key)
        {
            prefix = OssStorageMonitorManager.GetDownloadDir(prefix);
            downloadDir = OssStorageMonitorManager.GetDownloadDir(downloadDir);
            // A blank key maps to the directory itself.
            if (String.IsNullOrWhiteSpace(key))
            {
                return downloadDir;
            }
            // Forcing exactly one leading slash makes "img/a.jpg" and "//img/a.jpg" both
            // "/img/a.jpg". A prefix can therefore match only if it is empty or starts with "/".
            key = '/' + key.TrimStart('/');
            // The match ignores case, so the prefix "/IMG/" also strips "/img/a.jpg".
            if (key.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
            {
                // A key equal to the prefix leaves nothing to append.
                if (key.Length == prefix.Length)
                {
                    return downloadDir;
                }

                // With prefix "/img/" and directory "D:/dl/", the key "/img/a.jpg" gives "D:/dl/"
                // plus "a.jpg". Slashes left after the prefix are trimmed so the directory is not
                // followed by "/".
                return downloadDir + key.Substring(prefix.Length).TrimStart('/');
            }
            // When the prefix does not match, the whole key is kept below the directory, so
            // "/doc/b.txt" gives "D:/dl/doc/b.txt".
            return downloadDir + key.TrimStart('/');
        }

        #endregion

        #region  缓存
        /// <summary> 获取队列状态 </summary>
        public static Dictionary<string, string> GetStatusShow()
        {
            // Maps the strings "True" and "False" to the labels for running and waiting.
            return new Dictionary<string, string>() { { true.ToString(), "更新中" }, { false.ToString(), "待启动" } };
        }

        /// <summary>
        /// Clears every cache key starting with "OssStorage_". Write methods call it after a
        /// successful save.
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");
        }
        #endregion

        #region  业务逻辑

        /// <summary> 添加单条 </summary>
        public static ResultModel Insert(OssStorage model)
        {
            // The result starts with the Command label and is replaced by the validator's result
            // below.
            var ret = new ResultModel(Command);
            if (model == null) { ret.Set(false, (int)ErrorType.HandleError, "获取信息失败！"); return ret; }

            // Checks are run before any field is set, so a failed check leaves the model
            // untouched.
            ret = GetFormValidator("1").Check(model);
            if (ret.success == false) { return ret; }
            ret.Set(Command);

            // New records always start as not downloaded with no message, whatever the caller
            // sent.
            model.HasDownloadStatus = HasDownloadStatus.None;
            model.DownloadMsg = "";
            // AddTime comes from PutTime divided by 10000000, so a PutTime of 15000000000000000
            // passes 1500000000 to UtcToDateTime.
            model.AddTime = TimeHelper.UtcToDateTime(model.PutTime / 10000000);
            // The data layer returns the new ID, and any value of 0 or less is treated as failure.
            model.ID = Lanravia.DAL.OssStorageServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                ret.Set(true, 10002, "操作成功！", model);
                return ret;
            }
            else
            {
                ret.Set(false, 10003, "操作失败！");
                return ret;
            }
        }


        /// <summary> 添加多条 </summary>
        public static ResultModel Insert(IList<OssStorage> list)
        {
            var ret = new ResultModel(Command);
            // An empty or null list counts as success with code 1000, so callers do not treat it
            // as an error.
            if (list == null || list.Count == 0) { ret.Set(true, 1000, "未找到要添加的数据！"); return ret; }

            // Validation stops at the first bad model before anything is written. Models checked
            // before it have already had their status, message and AddTime set.
            foreach (var model in list)
            {
                ret = GetFormValidator("1").Check(model);
                if (ret.success == false) { return ret; }

                model.HasDownloadStatus = HasDownloadStatus.None;
                model.DownloadMsg = "";
                model.AddTime = TimeHelper.UtcToDateTime(model.PutTime / 10000000);
            }

            ret.Set(Command);
            // All rows are written in one bulk call. On success the result data is the number of
            // rows.
            if (Lanravia.DAL.OssStorageServices.Excel(list))
            {
                ret.Set(true, (int)ErrorType.IsSuccess, "操作成功！", list.Count);
                return ret;
            }
            else
            {
                ret.Set(false, (int)ErrorType.SystemError, "操作失败！");
                return ret;
            }
        }


        /// <summary> 修改信息 </summary>
        public static ResultModel Update(OssStorage model)
        {
            var ret = new ResultModel(Command);
            if (model == null) { ret.Set(false, 2000, "获取信息失败！"); return ret; }

            // The incoming model is validated as a whole, but only the fields named by the form
            // items are later copied onto the stored record.
            ret = GetFormValidator("1").Check(model);
            if (ret.success == false) { return ret; }
            ret.Set(Command);
            // Loading the stored record keeps the fields that are not form items, such as status
            // and AddTime, as they were.
            var oldModel = GetModelbyId(model.ID);
            if (oldModel == null) {
                ret.Set(false, 2004, "未找到该信息！");
                return ret;
            }
            // The merged old record, not the incoming model, is what gets saved and returned.
            UI.SetChangeValue(oldModel, model, GetFormValidator("1").GetFormValidatorItemArray());
            if (Lanravia.DAL.OssStorageServices.Update(oldModel))
            {
                RemoveCache();
                ret.Set(true, 2002, "操作成功！", oldModel);
                return ret;
            }
            else
            {
                ret.Set(false, 2003, "操作失败！");
                return ret;
            }
        }


        /// <summary> 修改字段_是否下载 </summary>
        public static ResultModel IsDownload(long Id, bool isDownload)
        {
            // The flag update has no form validation and changes only IsDownload on the loaded
            // record.
            var ret = new ResultModel(Command);

            var model = GetModelbyId(Id);
            if (model == null) { ret.Set(false, 6000, "获取信息失败！"); return ret; }

            model.IsDownload = isDownload;
            if (Lanravia.DAL.OssStorageServices.Update(model))
            {
                RemoveCache();
                ret.Set(true, 6001, "操作成功！");
                return ret;
            }
            else
            {
                ret.Set(false, 6002, "操作失败！");
                return ret;
            }
        }


        /// <summary> 重置下载状态 </summary>
        public static ResultModel HasDownload(long Id)
        {
            // This is the "HasDownload" action behind the grid's reset switch.
            var ret = new ResultModel(Command);

            var model = GetModelbyId(Id);
            if (model == null) { ret.Set(false, 6000, "获取信息失败！"); return ret; }

            // Setting the status to None and clearing the message turns the grid's reset switch
            // back on and empties the path column.
            model.HasDownloadStatus = Lanravia.Enum.HasDownloadStatus.None;
            model.DownloadMsg = "";
            if (Lanravia.DAL.OssStorageServices.Update(model))
            {
                RemoveCache();
                ret.Set(true, 6001, "操作成功！");
                return ret;
            }
            else
            {
                ret.Set(false, 6002, "操作失败！");
                return ret;
            }
        }


        /// <summary> 根据主键ID删除一条数据 </summary> 
        public static ResultModel DeletebyId(long id)
        {
            // A delete needs the record, its storage task and an upload helper for that task's
            // mode. If any one is missing the call returns 6000.
            var ret = new ResultModel(Command);

            var model = GetModelbyId(id);
            if (model == null) { ret.Set(false, 6000, "获取信息失败！"); return ret; }

            var monitor = OssStorageMonitorManager.GetModelbyId(model.OssStorageMonitorId);
            if (monitor == null) { ret.Set(false, 6000, "获取信息失败！"); return ret; }

            var fileUpload = UploadHelper.GetInstance(monitor.UploadMode);
            if (fileUpload == null) { ret.Set(false, 6000, "获取信息失败！"); return ret; }

            // The remote delete runs first. Because of the short-circuit &&, the database row is
            // removed only when the storage call reports success.
            if (fileUpload.Delete(model.Key).success && Lanravia.DAL.OssStorageServices.DeletebyId(id))
            {
                RemoveCache();
                ret.Set(true, 3002, "操作成功！");
                return ret;
            }
            else
            {
                ret.Set(false, 3003, "操作失败！");
                return ret;
            }
        }
        /// <summary>
        /// Deletes the listed records from the database without touching stored objects.
        /// </summary>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            var ret = new ResultModel(Command);

            // An empty or null selection is reported as a failure with code 3000, unlike the bulk
            // insert's empty case.
            if (idlist == null || idlist.Count == 0) { ret.Set(false, 3000, "请选择要删除的信息！"); return ret; }

            if (Lanravia.DAL.OssStorageServices.DeleteList(idlist))
            {
                RemoveCache();
                ret.Set(true, 0, "操作成功！");
                return ret;
            }
            else
            {
                ret.Set(false, 3003, "操作失败！");
                return ret;
            }
        }
        /// <summary> 根据主键ID批量删除所有相关项数据 </summary>
        public static ResultModel DeleteAllListLog(long lid)
        {
            // The id is passed unchanged to the data layer's bulk delete. The cache is cleared
            // only if it reports success.
            var ret = new ResultModel(Command);
            if (Lanravia.DAL.OssStorageServices.DeleteAllListLog(lid))
            {
                RemoveCache();
                ret.Set(true, 5001, "操作成功！");
                return ret;
            }
            else
            {
                ret.Set(false, 5003, "操作失败！");
                return ret;
            }
        }

        /// <summary> 根据主键ID查询一条数据 </summary>
        public static OssStorage GetModelbyId(long ID)
        {
            // Reads from the data layer directly, not from the cache.
            return Lanravia.DAL.OssStorageServices.GetModelbyId(ID);
        }

        /// <summary> 分页获取数据列表 </summary>
        public static IList<OssStorage> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<OssStorage, object>> linqOrder = null, bool isDesc = false, Expression<Func<OssStorage, bool>> linqWhere = null)
        {
            // Paged read with a single sort expression. The total row count comes back through
            // doCount.
            return MySystemDataServiceBase<OssStorage>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary> List分页数据 </summary>
        public static IList<OssStorage> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<OssStorage, object>>, bool> linqOrder, Expression<Func<OssStorage, bool>> linqWhere = null)
        {
            // Paged read that takes a dictionary of sort expressions, each with its own bool flag.
            return MySystemDataServiceBase<OssStorage>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary> 获取前N条数据 </summary>
        public static IList<OssStorage> GetAllList(int count = 0, Expression<Func<OssStorage, bool>> linqWhere = null, Expression<Func<OssStorage, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged read limited by count; the default count of 0 is passed through unchanged.
            return MySystemDataServiceBase<OssStorage>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary> List获取N数据 </summary>
        public static IList<OssStorage> GetAllList(int count, Expression<Func<OssStorage, bool>> linqWhere, Dictionary<Expression<Func<OssStorage, object>>, bool> linqOrder)
        {
            // Count-limited read that takes several sort expressions.
            return MySystemDataServiceBase<OssStorage>.GetAllList(count, linqWhere, linqOrder);
        }


        /// <summary> 获取总数量 </summary>
        public static long GetCount(Expression<Func<OssStorage, bool>> linqWhere = null)
        {
            // A null filter is passed through unchanged to the base service's count.
            return MySystemDataServiceBase<OssStorage>.GetCount(linqWhere);
        }

        #endregion
    }
}
