/*
 * Manages the stored settings for object-storage monitoring tasks, and the layer between the admin
 * pages and the data services. It builds the admin grid and form rules, checks and saves records,
 * and caches the full list. On insert and on the field-by-field update, the model's Prefix and
 * DownloadDir are first put in a standard form by GetDownloadDir. The model is then checked by
 * GetFormValidator("1"), stamped with time and IP, and written through
 * DAL.OssStorageMonitorServices. Every successful write clears the cache entries under Command +
 * "_", so GetAllListCache reloads on its next call. When an update leaves RunStatus true and
 * Marker empty, the record's list log is also deleted through OssStorageManager.DeleteAllListLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Lanravia.BLL
{
    public class OssStorageMonitorManager
    {
        /// <summary>
        /// Shared prefix for the grid name, the menu permission codes ("Edit", "Add", "Delete"
        /// suffixes), the validator name and the cache key. Renaming it changes all of these at
        /// once, so permission records and cached entries tied to the old value stop matching.
        /// </summary>
        private static string Command = "OssStorageMonitor";

        #region 基础功能
        #region 获取后台列表
        /// <summary>
        /// 获取后台GridControl
        /// </summary> 
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Captured by the RunStatus column delegate below. The row's bool is turned into
            // "True" or "False" by ToString, which matches the keys built in GetStatusShow. Any
            // key it does not find shows as an empty cell.
            var status = GetStatusShow();

            // Captured by the UploadMode column delegate. It holds the same options as the search
            // box and the form, so the local upload mode is left out of all three.
            var uploadMode = GetModeDictionary();

            // The column delegates run once per row when the grid is filled. Each column shows its
            // field as stored, except UploadMode, RunStatus, IsDownload, Status and AddTime, which
            // are mapped to display text first.
            UIContextBase.FlexiGrid fg = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.ID; }), false, "left", 50))
                .AddGridColumn(new GridColumn("上传方式", "UploadMode", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return uploadMode.GetStringValue(m.UploadMode); }), false, "left", 100))
                .AddGridColumn(new GridColumn("目录", "Prefix", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.Prefix; }), false, "left", 60))
                .AddGridColumn(new GridColumn("限制", "Limit", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.Limit; }), false, "left", 60))
                .AddGridColumn(new GridColumn("间隔", "IntervalTime", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.IntervalTime; }), false, "left", 60))
                .AddGridColumn(new GridColumn("最小值", "MinSize", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.MinSize; }), false, "left", 60))
                .AddGridColumn(new GridColumn("最大值", "MaxSize", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.MaxSize; }), false, "left", 60))
                .AddGridColumn(new GridColumn("下载", "IsDownload", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.IsDownload ? "下载" : "否"; }), false, "left", 60))
                .AddGridColumn(new GridColumn("下载目录", "DownloadDir", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.DownloadDir; }), false, "left", 60))
                .AddGridColumn(new GridColumn("更新状态", "RunStatus", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return status.Lanravia_GetOrDefault(m.RunStatus.ToString(), ""); }), false, "left", 60))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.Status ? "启动" : "关闭"; }), false, "left", 60))
                .AddGridColumn(new GridColumn("添加时间", "AddTime", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return TimeHelper.FormatTime(m.AddTime); }), false, "left", 120))
                .AddGridColumn(new GridColumn("添加IP", "AddIP", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.AddIp; }), false, "left", 100))
                ;
            // The action buttons depend on the signed-in admin. With no principal or no user
            // model, the grid and its search box are still returned, but no edit, add or delete
            // buttons are added.
            AuthorizeIdentity<Models.PermissionsAdmin> apia = AuthorizeIHelper.GetPrincipal<Models.PermissionsAdmin>();
            if (apia != null && apia.UserModel != null)
            {
                // Each button is checked against its own menu code, e.g. "OssStorageMonitorEdit".
                // Its URL "OssStorageMonitorEdit?id={id}" gets the row ID produced by the
                // delegate.
                if (AdminHelper.CheckMenus(apia.UserModel, Command + "Edit").success)
                {
                    fg.AddGridColumnButton(new GridColumnButton(Lanravia.Enum.GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<Lanravia.Models.OssStorageMonitor>(delegate (Lanravia.Models.OssStorageMonitor m) { return m.ID; }), "edit", Command + "Edit?id={id}"));
                }
                if (AdminHelper.CheckMenus(apia.UserModel, Command + "Add").success)
                {
                    fg.AddGridButton(new GridButton(Lanravia.Enum.GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(apia.UserModel, Command + "Delete").success)
                {
                    // Unlike the per-row edit button, delete is a grid-level button of the
                    // Multiple type. It points at Command + "Delete", which is handled by
                    // DeleteList or DeletebyId.
                    fg.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }
            // GetModeDictionary is called again here rather than reusing uploadMode, but it gives
            // the same options, so the filter matches the column.
            fg.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, false, "UploadMode", "上传方式", "", 0, GetModeDictionary(), ""));
            return fg;
        }

        /// <summary>
        /// Both key and value are the Value string of each entry that EnumExtensions returns for
        /// OssBanType. If two entries share a Value, ToDictionary throws an ArgumentException.
        /// </summary>
        public static Dictionary<string, string> GetOssBanTypeList()
        {
            return EnumExtensions.GetValueNameList(Lanravia.Enum.OssBanType.Hash值).ToDictionary(x => x.Value, x => x.Value);
        }
        /// <summary>
        /// Starts from UploadHelper.GetUploadList and removes the entry keyed by the full type name
        /// of LocalUpload, so local storage cannot be picked as a mode. If that key is absent,
        /// Remove just returns false and the rest is returned unchanged.
        /// </summary>
        public static Dictionary<string, string> GetModeDictionary()
        {
            var data = UploadHelper.GetUploadList();
            data.Remove(typeof(UploadHelper.LocalUpload).FullName);
            return data;
        }
        #endregion

        #region 验证
        /// <summary>
        /// 验证
        /// </summary> 
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Insert and Update both check with group "1", and Update also uses these items to
            // copy changes. Limits run on the values after GetDownloadDir. For example, Prefix "/"
            // passes its 1–100 rule. DownloadDir needs at least 3 characters, so an empty input,
            // which becomes "/", fails, while "a" becomes "/a/" and passes. Marker may be empty
            // (0–100). Limit must be 1–1000. MinSize and MaxSize take 0 upward, with 0 meaning no
            // limit according to their prompts. IntervalTime of 0 means no further list refresh.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("上传方式", m => m.UploadMode, Enum.DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetModeDictionary()).SetOnShow("请选择上传方式", "请选择上传方式", "请选择上传方式").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", long.MaxValue.ToString(), "请选择上传方式", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("标题", m => m.Title, Enum.DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入标题", "请输入标题", "请输入标题").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "100", "标题请输入1-100字符", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("监控路径", m => m.Prefix, Enum.DoNetControl.TextBox).SetDefaultValue("/").SetOnShow("请输入监控路径", "请输入监控路径", "请输入监控路径").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "100", "监控路径请输入1-100字符", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("最后标记", m => m.Marker, Enum.DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入最后标记", "请输入最后标记", "").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "0", "100", "最后标记请输入100字符以内", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("请求数量", m => m.Limit, Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("请输入请求数量", "请输入请求数量", "请输入请求数量").SetInputValidator(new InputValidator(Enum.FormValidType.Number, "1", "1000", "请求数量请输入[1-1000]之间的数字", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("最小大小", m => m.MinSize, Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("请输入最小大小(单位字节)，发现小于该大小的文件将发送示警邮件，0为不限制", "请输入最小大小", "请输入最小大小").SetInputValidator(new InputValidator(Enum.FormValidType.Number, "0", long.MaxValue + "", "最小大小请输入[0-" + long.MaxValue + "]之间的数字", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("最大大小", m => m.MaxSize, Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("请输入最大大小(单位字节)，发现大于该大小的文件将发送示警邮件，0为不限制", "请输入最大大小", "请输入最大大小").SetInputValidator(new InputValidator(Enum.FormValidType.Number, "0", long.MaxValue + "", "最大大小请输入[0-" + long.MaxValue + "]之间的数字", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("间隔时间", m => m.IntervalTime, Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("请输入间隔时间(单位:分钟)，当次更新完列表之后与下一次更新列表间隔的时间,0为不再更新", "请输入间隔时间(单位:分钟)", "请输入间隔时间(单位:分钟)").SetInputValidator(new InputValidator(Enum.FormValidType.Number, "0", int.MaxValue + "", "间隔时间请输入[0-" + int.MaxValue + "]之间的数字", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("执行时间", m => m.NextTime, Enum.DoNetControl.DateTimeBox).SetDefaultValue("").SetOnShow("请输入执行时间，当更新状态为待启动时当前时间大于执行时间则自动清空非删除列表，并重新更新", "请输入执行时间", "请输入执行时间").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "100", "请输入执行时间", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("是否下载", m => m.IsDownload, Enum.DoNetControl.Switch).SetDefaultValue("").SetOnShow("需要下载|不下载", "请选择是否下载文件到本地", "请选择是否下载文件到本地").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", "100", "请选择是否下载文件到本地", true)); })
                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("下载目录", m => m.DownloadDir, Enum.DoNetControl.TextBox).SetDefaultValue("/").SetOnShow("请输入要下载到的目录", "请输入要下载到的目录", "请输入要下载到的目录").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "3", "100", "要下载到的目录请输入3-100字符", true)); })

                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("更新状态", m => m.RunStatus, Enum.DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(GetStatusShow()).SetOnShow("请选择更新列表状态", "请选择更新列表状态", "请选择更新列表状态").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", int.MaxValue.ToString(), "请选择更新列表状态", true)); })

                .AddFormValidatorItem(delegate (UIContextBase.FormValidatorItem op) { op.Creat<Models.OssStorageMonitor>("状态", m => m.Status, Enum.DoNetControl.Switch).SetDefaultValue("").SetOnShow("启动|关闭", "请选择任务状态", "请选择任务状态").SetInputValidator(new InputValidator(Enum.FormValidType.Size, "1", int.MaxValue.ToString(), "请选择任务状态", true)); });
        }

        /// <summary>
        /// Keys come from bool.ToString(), so they are "True" and "False". The grid column and the
        /// RunStatus select both use this map, so stored values must stay in that form to show or
        /// select correctly.
        /// </summary>
        public static Dictionary<string, string> GetStatusShow()
        {
            return new Dictionary<string, string>() {
                { true.ToString(),"更新中"},
                { false.ToString(),"待启动"},
            };
        }

        /// <summary>
        /// Removes every cache entry whose key starts with Command + "_". That includes the exact
        /// key used by GetAllListCache. It is called after every successful insert, update and
        /// delete in this class.
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");
        }
        #endregion
        #region 添加
        /// <summary>
        /// 添加
        /// </summary> 
        /// <returns></returns>
        public static Lanravia.ResultModel Insert(Models.OssStorageMonitor model)
        {
            ResultModel msg = new ResultModel(Command);
            // A null model stops here with code 1000, before any normalization or validation.
            if (model == null)
            {
                msg.Set(false, 1000L, "获取信息失败！");
                return msg;
            }

            // Normalizing before the validator runs makes the length rules apply to the stored
            // form. For example, " data/logs " becomes "/data/logs/" (11 characters).
            model.Prefix = GetDownloadDir(model.Prefix ?? "");
            model.DownloadDir = GetDownloadDir(model.DownloadDir ?? "");

            // The validator's result replaces msg. On failure it is returned as it is, so its own
            // code and message reach the caller.
            msg = GetFormValidator("1").Check(model);
            if (!msg.success)
            {
                return msg;
            }
            msg.Set(Command);

            // At creation the add and last-change time and IP are given the same values, so a new
            // record reads as never edited.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIp = model.AddIp;

            // The DAL insert returns the new ID, and a value above zero is taken as success. Only
            // then is the cache cleared and the saved model returned with code 10002.
            model.ID = DAL.OssStorageMonitorServices.Insert(model);
            if (model.ID > 0)
            {
                RemoveCache();
                msg.Set(true, 10002L, "操作成功！", model);
            }
            else
            {
                msg.Set(false, 10003L, "操作失败！");
            }
            return msg;
        }
        #endregion

        #region 规范目录
        /// <summary>
        /// 规范目录，以/开头和结尾并去除..
        /// </summary>
        /// <param name="dir">目录</param>
        /// <returns></returns>
        public static string GetDownloadDir(string dir)
        {
            // Spaces are trimmed first, then all leading and trailing slashes, then any spaces
            // those slashes had hidden. For example, "  //a/b// " becomes "a/b", and null or ""
            // becomes "".
            dir = (dir ?? "").Trim().Trim('/').Trim();
            // Adding "/" here, and "/" below when missing, makes the result always start and end
            // with a slash. An empty input ends as just "/".
            dir = "/" + dir;
            if (!dir.EndsWith("/"))
            {
                dir += "/";
            }
            // Each ".." is removed as a substring, and the loop repeats until none are left.
            // Slashes around it are kept and not merged. For example, "a/../b" becomes "/a/../b/",
            // then "/a//b/". A trailing "a/.." becomes "/a//".
            int index = dir.IndexOf("..");
            while (index > -1)
            {
                dir = dir.Replace("..", "");
                index = dir.IndexOf("..");
            }
            return dir;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary> 
        /// <returns></returns>
        public static Lanravia.ResultModel Update(Models.OssStorageMonitor model)
        {
            ResultModel msg = new ResultModel(Command);
            if (model == null)
            {
                // A null model gives code 2000, the update counterpart of insert's 1000.
                msg.Set(false, 2000L, "获取信息失败！");
                return msg;
            }

            // Same normalization as Insert, so the form's length rules and the stored paths agree.
            model.Prefix = GetDownloadDir(model.Prefix ?? "");
            model.DownloadDir = GetDownloadDir(model.DownloadDir ?? "");

            msg = GetFormValidator("1").Check(model);
            if (!msg.success)
            {
                return msg;
            }
            msg.Set(Command);

            // The stored record is loaded by the posted ID. If none exists, the update stops with
            // 2004 and nothing is written.
            Models.OssStorageMonitor mod = GetModelbyId(model.ID);
            if (mod == null)
            {
                msg.Set(false, 2004L, "未找到该信息！");
                return msg;
            }

            // Posted values are copied onto the loaded record, guided by the same validator items
            // used for the check. The loaded record, not the posted model, is what gets saved.
            UI.SetChangeValue(mod, model, GetFormValidator("1").GetFormValidatorItemArray());

            mod.LastTime = TimeHelper.Now;
            mod.LastIp = IPUrlHelper.GetIP();
            // The list log is cleared only after the save succeeds. The condition uses mod.Marker
            // == "", so it holds only when Marker is exactly empty; a null Marker does not match
            // it.
            if (DAL.OssStorageMonitorServices.Update(mod))
            {
                if (mod.RunStatus && mod.Marker == "")
                {
                    OssStorageManager.DeleteAllListLog(mod.ID);
                }
                RemoveCache();
                msg.Set(true, 2002L, "操作成功！", mod);
            }
            else
            {
                msg.Set(false, 2003L, "操作失败！");
            }
            return msg;
        }
        #endregion

        #region 修改通用
        /// <summary>
        /// 修改通用
        /// </summary> 
        /// <returns></returns>
        public static ResultModel Update(long id, bool runStatus, DateTime nextTime, string mark)
        {
            // Meant for updating a task's run state: it sets RunStatus, NextTime and Marker
            // without form validation. LastTime is set with DateTime.Now, and LastIp is left as it
            // was.
            ResultModel msg = new ResultModel(Command);

            Models.OssStorageMonitor mod = GetModelbyId(id);
            if (mod == null)
            {
                // Here a missing record gets code 2003, the same code as a failed save, so callers
                // cannot tell the two cases apart by code.
                msg.Set(false, 2003L, "未找到该信息！");
                return msg;
            }
            mod.RunStatus = runStatus;
            mod.NextTime = nextTime;
            // A null mark is stored as "". With runStatus true, that makes the log-clearing
            // condition below hold.
            mod.Marker = mark ?? "";
            mod.LastTime = DateTime.Now;
            if (DAL.OssStorageMonitorServices.Update(mod))
            {
                // Same rule as the full Update: starting a run with no marker clears the record's
                // list log. For example, Update(id, true, next, null) clears it, while Update(id,
                // true, next, "k") keeps it.
                if (mod.RunStatus && (mod.Marker ?? "") == "")
                {
                    OssStorageManager.DeleteAllListLog(mod.ID);
                }
                RemoveCache();
                msg.Set(true, 2002L, "操作成功！", mod);
            }
            else
            {
                msg.Set(false, 2003L, "操作失败！");
            }
            return msg;
        }
        #endregion

        #region 删除单个
        /// <summary>
        /// 删除单个
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static Lanravia.ResultModel DeletebyId(Int64 id)
        {
            Lanravia.ResultModel msg = new Lanravia.ResultModel(Command);
            // No existence check is made. The DAL's true or false alone decides between 3002 and
            // 3003, and the cache is cleared only on true.
            if (DAL.OssStorageMonitorServices.DeletebyId(id))
            {
                RemoveCache();
                msg.Set(true, 3002L, "操作成功！");
            }
            else
            {
                msg.Set(false, 3003L, "操作失败！");
            }
            return msg;
        }

        /// <summary>
        /// 删除批量
        /// </summary>
        /// <param name="idlist">编号集合</param>
        /// <returns></returns>
        public static Lanravia.ResultModel DeleteList(IList<Int64> idlist)
        {
            Lanravia.ResultModel msg = new Lanravia.ResultModel(Command);
            // A null or empty list returns 3000 without calling the DAL. Note that success here
            // uses code 0, while the single delete uses 3002.
            if (idlist == null || idlist.Count == 0)
            {
                msg.Set(false, 3000L, "请选择要删除的信息！");
            }
            else
            {

                if (DAL.OssStorageMonitorServices.DeleteList(idlist))
                {
                    RemoveCache();
                    msg.Set(true, 0L, "操作成功！");
                }
                else
                {
                    msg.Set(false, 3003L, "操作失败！");
                }
            }
            return msg;
        }
        #endregion

        #region 获取
        #region 根据编号获取
        /// <summary>
        /// 根据编号获取
        /// </summary>
        /// <param name="ID">编号</param>
        /// <returns></returns>
        public static Models.OssStorageMonitor GetModelbyId(Int64 ID)
        {
            return DAL.OssStorageMonitorServices.GetModelbyId(ID);
        }
        #endregion

        #region 根据linq条件获取分页(按照表设置条件查询分页)
        /// <summary>
        /// 根据linq条件获取分页(按照表设置条件查询分页)
        /// </summary>
        /// <param name="pageSize">获取数量，0表示无限制</param>
        /// <param name="pageIndex">页码,0表示无限制</param>
        /// <param name="doCount">总数</param>
        /// <param name="linqOrder">排序表达式</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="linqWhere">筛选表达式</param> 
        /// <returns></returns>
        public static IList<Models.OssStorageMonitor> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, bool>> linqWhere = null)
        {
            // Passes straight to the data service. doCount is filled there with the total match
            // count, separate from the page returned.
            return DAL.OssStorageMonitorServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        #endregion

        #region 根据linq条件获取分页(多条件排序)
        /// <summary>
        /// 根据linq条件获取分页(多条件排序)
        /// </summary>
        /// <param name="pageSize">获取数量，0表示无限制</param>
        /// <param name="pageIndex">页码,0表示无限制</param>
        /// <param name="doCount">总数</param>
        /// <param name="linqOrder">排序表达式bool=true降序</param>
        /// <param name="linqWhere">筛选表达式</param> 
        /// <returns></returns>
        public static IList<Models.OssStorageMonitor> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, bool>> linqWhere = null)
        {
            // Each dictionary key is a sort expression, and its bool value picks descending (true)
            // or ascending.
            return DAL.OssStorageMonitorServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        #endregion

        #region 根据linq条件获取(按照表设置条件查询分页)
        /// <summary>
        /// 根据linq条件获取(按照表设置条件查询分页)
        /// </summary>
        /// <param name="count">获取数量，0表示无限制</param>
        /// <param name="linqOrder">排序表达式</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="linqWhere">筛选表达式</param> 
        /// <returns></returns>
        public static IList<Models.OssStorageMonitor> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, object>> linqOrder = null, bool isDesc = false)
        {
            // With all defaults, count 0, no filter and no order, this asks the data service for
            // every record without a limit.
            return DAL.OssStorageMonitorServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 根据linq条件获取(按照表设置条件查询分页)
        /// </summary>
        /// <param name="count">获取数量，0表示无限制</param>
        /// <param name="linqOrder">排序表达式</param>
        /// <param name="linqWhere">筛选表达式</param> 
        /// <returns></returns>
        public static IList<Models.OssStorageMonitor> GetAllList(int count, System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, object>>, bool> linqOrder)
        {
            return DAL.OssStorageMonitorServices.GetAllList(count, linqWhere, linqOrder);
        }
        #endregion 
        #region 获取数量
        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="linqWhere">筛选表达式</param> 
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<Models.OssStorageMonitor, bool>> linqWhere = null)
        {
            return DAL.OssStorageMonitorServices.GetCount(linqWhere);
        }
        #endregion
        #region 加入缓存
        /// <summary>
        /// 所有信息(加入缓存，获取一条纪录)
        /// </summary>
        /// <returns></returns>
        public static IList<Models.OssStorageMonitor> GetAllListCache()
        {
            // On a cache miss this loads all records with ID above zero, in descending ID order,
            // with count 0 for no limit. The list is stored under "OssStorageMonitor_" until
            // RemoveCache clears it.
            return CacheHelper.GetOrSet(Command + "_", () => { return GetAllList(0, m => m.ID > 0, m => m.ID, true); }); //获取和设置缓存
        }
        #endregion
        #endregion
        #endregion

    }
}
