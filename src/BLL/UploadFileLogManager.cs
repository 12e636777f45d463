/*
 * Keeps the log of uploaded files. It builds the admin grid that lists log rows and records one
 * row after each upload. It deletes rows either alone or together with the stored file. A file
 * delete loads the row, asks UploadHelper for the storage handler named by the row's UploadMode,
 * and removes the row only after that handler reports success. Change runs every concrete
 * UploadFileChange subclass and adds up their counts. The query overloads pass straight through to
 * MySystemDataServiceBase.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lanravia.BLL
{
    /// <summary>
    /// 上传文件日志管理
    /// </summary>
    public class UploadFileLogManager
    {
        /// <summary>
        /// Serves as the result tag for every ResultModel built here, and as the prefix for the
        /// grid name ("UploadFileLogList"), the delete permission key ("UploadFileLogDelete") and
        /// the button actions.
        /// </summary>
        private static string Command = "UploadFileLog";

        /// <summary>
        /// 获取表格
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both lookups are fetched once when the grid is built and then captured by the column
            // lambdas, so rendering a row does no further lookups.
            Dictionary<string, string> modeList = UploadHelper.GetUploadList();
            Dictionary<string, string> typeList = GetUploadType();
            UIContextBase.FlexiGrid grid = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<UploadFileLog>((m) =>  m.ID
                ), false, "left", 50))
                .AddGridColumn(new GridColumn("管理员", "Name", GridServiceFun.Creat<UploadFileLog>((m) => m.Name), false, "left", 100))
                .AddGridColumn(new GridColumn("用户名", "AdminName", GridServiceFun.Creat<UploadFileLog>((m) => m.AdminName), false, "left", 100))
                .AddGridColumn(new GridColumn("上传方式", "UploadMode", GridServiceFun.Creat<UploadFileLog>((m) =>modeList.GetStringValue(m.UploadMode) ), false, "left", 100))
                .AddGridColumn(new GridColumn("类型", "UploadType", GridServiceFun.Creat<UploadFileLog>((m) =>{
                    // Image rows, local or remote, show a 56x16 thumbnail of FilePath instead of a
                    // type name. Every other type is looked up by its enum member name, which
                    // matches the keys GetUploadType produces.
                    if ((m.UploadType == UploadType.image) || (m.UploadType == UploadType.imageremote))
                    {
                        return LinkHelper.GetImage("followtips", m.FilePath, m.FilePath, 56, 16);
                    }
                    return typeList.GetStringValue(m.UploadType.ToString());
                }), false, "center", 100))
                .AddGridColumn(new GridColumn("后缀名", "FileExt", GridServiceFun.Creat<UploadFileLog>((m) =>  m.FileExt), false, "center", 60))
                .AddGridColumn(new GridColumn("文件名", "OldFileName", GridServiceFun.Creat<UploadFileLog>((m) => m.OldFileName), false, "left", 300))
                .AddGridColumn(new GridColumn("路径", "FilePath", GridServiceFun.Creat<UploadFileLog>((m) => LinkHelper.GetLink(m.FilePath, m.FilePath, "_blank", "", "", "")), false, "left", 300))
                .AddGridColumn(new GridColumn("大小", "Size", GridServiceFun.Creat<UploadFileLog>((m) => FileHelper.GetSizeDisplayName(m.Size)), false, "left", 60))
                .AddGridColumn(new GridColumn("操作时间", "AddTime", GridServiceFun.Creat<UploadFileLog>((m) => TimeHelper.FormatTime(m.AddTime)), false, "center", 120))
                .AddGridColumn(new GridColumn("操作IP", "AddIp", GridServiceFun.Creat<UploadFileLog>((m) => m.AddIp), false, "center", 100));

            // Buttons depend on the signed-in admin. With no admin or no admin model, the grid
            // gets no buttons at all, but the search fields below are still added.
            AuthorizeIdentity<PermissionsAdmin> user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if ((user != null) && (user.UserModel != null))
            {
                // Both delete buttons need the "UploadFileLogDelete" menu permission. The transfer
                // button after this block is added for any signed-in admin without a menu check.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    // Both buttons are of Multiple type and act on the selected rows. By their
                    // labels, this one removes only the records and the next one also removes the
                    // stored files.
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "DeleteLog", "删除(仅删除记录)", Command + "DeleteLog", "delete", " "));
                    grid.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除(同步删除文件)", Command + "Delete", "delete", " "));
                }
                grid.AddGridButton(new GridButton("ApiManager", Lanravia.Enum.GridButtonType.Operate, "Change", "转存到当前存储位置", Command + "Change", "post", " "));
            }

            grid.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, false, "UploadMode", "上传方式", "", 0, UploadHelper.GetUploadList()));
            // The UploadType filter uses the same name-to-description map as the column, so the
            // values it submits are enum member names.
            grid.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, false, "UploadType", "下载类型", "", 0, GetUploadType()))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "AdminName", "用户名", "", 100))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "Name", "姓名", "", 100))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "OldFileName", "原始文件名", "", 100))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.TextBox, true, "FilePath", "文件路径", "", 100))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.DateTimeBox, true, "MinTime", "开始时间", "", 120))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.DateTimeBox, true, "MaxTime", "结束时间", "", 120))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.ChosenSelect, true, "PermissionsAdminId", "请选择管理员", "", 0, GetPermissionsAdminDictionary()));

            return grid;
        }

        /// <summary>
        /// 获取上传类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetUploadType()
        {
            // Keys are UploadType member names and values are their descriptions. Parsing a name
            // that came from GetNames always maps back to the same member, so Add never sees a
            // duplicate key.
            Dictionary<string, string> r = new Dictionary<string, string>();
            Type type = typeof(UploadType);
            foreach (string item in System.Enum.GetNames(type))
            {
                r.Add(item, ((UploadType)System.Enum.Parse(type, item, true)).Lanravia_GetDescription());
            }
            return r;
        }

        /// <summary>
        /// 获取管理员下拉列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetPermissionsAdminDictionary()
        {
            Dictionary<string, string> r = new Dictionary<string, string>();
            IList<PermissionsAdmin> list = PermissionsAdminManager.GetAllListByCache();
            // A null or empty admin list yields an empty dictionary instead of an error.
            if ((list != null) && (list.Count > 0))
            {
                foreach (PermissionsAdmin item in list)
                {
                    // Keys are admin IDs as strings. If two admins share an ID, the first one
                    // listed keeps the entry and later ones are skipped.
                    if (!r.ContainsKey(item.ID.ToString()))
                    {
                        r.Add(item.ID.ToString(), item.Name);
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="uploadType"></param>
        /// <param name="uploadMode"></param>
        /// <param name="adminId"></param>
        /// <param name="userName"></param>
        /// <param name="name"></param>
        /// <param name="fileName"></param>
        /// <param name="ext"></param>
        /// <param name="newPath"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static ResultModel Insert(UploadType uploadType, string uploadMode, long adminId, string userName, string name, string fileName, string ext, string newPath, long size)
        {
            ResultModel r = new ResultModel(Command);
            // A null name is treated as empty. Names of 200 characters or fewer are stored
            // unchanged, and only longer ones are trimmed below.
            string fileNamenew = fileName ?? "";
            if (fileNamenew.Length > 200)
            {
                // An inline base64 PNG passed as the name is replaced by the stored path, which is
                // then trimmed like any other path.
                if (fileNamenew.StartsWith("data:image/png;base64,", StringComparison.OrdinalIgnoreCase))
                {
                    fileNamenew = newPath;
                }
                // Keeps only the text after the last '/', for example "a/b/c.png" becomes "c.png".
                // LastIndexOf plus one is at most Length, so a trailing slash gives an empty name
                // rather than an exception.
                if (fileNamenew.IndexOf('/') > -1)
                {
                    try
                    {
                        fileNamenew = fileNamenew.Substring(((fileNamenew.LastIndexOf('/') + 1)));
                    }
                    catch
                    {
                    }
                }
                // The same trim is done for backslash-separated paths, so a mixed path keeps only
                // the part after whichever separator comes last.
                if (fileNamenew.IndexOf('\\') > -1)
                {
                    try
                    {
                        fileNamenew = fileNamenew.Substring(((fileNamenew.LastIndexOf('\\') + 1)));
                    }
                    catch
                    {
                    }
                }
                // If the name is still too long, only its last 200 characters are kept, so the
                // extension survives. A 250-character name becomes Substring(50, 200).
                if (fileNamenew.Length > 200)
                {
                    fileNamenew = fileNamenew.Substring((fileNamenew.Length - 200), 200);
                }
            }
            // The time comes from TimeHelper.Now and the IP from IPUrlHelper at the moment of
            // insert. Neither is taken from the caller.
            UploadFileLog model = new UploadFileLog
            {
                UploadType = uploadType,
                UploadMode = uploadMode,
                AdminId = adminId,
                AdminName = userName,
                Name = name,
                FilePath = newPath,
                OldFileName = fileNamenew,
                FileExt = ext,
                Size = size,
                AddTime = TimeHelper.Now,
                AddIp = IPUrlHelper.GetIP(),
            };
            // The service returns the new row's ID. Zero or less counts as failure (1001), and on
            // success the saved model is attached to the result.
            model.ID = UploadFileLogServices.Insert(model);
            if (model.ID > 0)
            {
                r.Set(true, 1000, "上传日志记录成功！", model);
            }
            else
            {
                r.Set(false, 1001, "上传日志记录失败！");
            }
            return r;
        }

        /// <summary>
        /// 根据文件删除数据
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static ResultModel DeleteByFilePath(string filePath)
        {
            ResultModel r = new ResultModel(Command);
            UploadFileLog file = GetModelbyFilePath(filePath);
            // A missing row is reported as success (4000), so deleting the same path twice does
            // not fail.
            if (file == null)
            {
                r.Set(true, 4000, "该信息已删除！");
            }
            else
            {
                // The handler is chosen by the mode the file was uploaded with, not by the current
                // storage setting. This is what lets files from an older storage still be deleted.
                IFileUpload upload = UploadHelper.GetInstance(file.UploadMode);
                if (upload != null)
                {
                    // The handler's result replaces r. If the file delete fails, that failure is
                    // returned as-is and the log row is kept.
                    r = upload.Delete(file.FilePath);
                    if (r.success == true)
                    {
                        // Passes Command to the handler's result so it carries this manager's tag
                        // before the final status is set on it.
                        r.Set(Command);
                        // The row is removed only after the file is gone. If removing the row
                        // fails (4003), the row remains but now points at a file that no longer
                        // exists.
                        if (UploadFileLogServices.DeletebyId(file.ID) == true)
                        {
                            r.Set(true, 4002, "操作成功！");
                        }
                        else
                        {
                            r.Set(false, 4003, "记录更新失败！");
                        }
                    }
                }
                else
                {
                    // With no handler for the row's mode, neither the file nor the row is touched.
                    r.Set(false, 4001, "文件删除失败！");
                }
            }
            return r;
        }

        /// <summary>
        /// 根据ID删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeleteById(long id)
        {
            ResultModel r = new ResultModel(Command);
            // Follows the same steps as DeleteByFilePath but looks the row up by ID. DeleteList
            // relies on it for each selected row.
            UploadFileLog file = GetModelbyId(id);
            if (file == null)
            {
                r.Set(true, 4000, "该信息已删除！");
            }
            else
            {
                IFileUpload upload = UploadHelper.GetInstance(file.UploadMode);
                if (upload != null)
                {
                    r = upload.Delete(file.FilePath);
                    if (r.success == true)
                    {
                        r.Set(Command);
                        if (UploadFileLogServices.DeletebyId(id) == true)
                        {
                            r.Set(true, 4002, "操作成功！");
                        }
                        else
                        {
                            r.Set(false, 4003, "记录更新失败！");
                        }
                    }
                }
                else
                {
                    r.Set(false, 4001, "文件删除失败！");
                }
            }
            return r;
        }

        /// <summary>
        /// 批量删除信息
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel r = new ResultModel(Command);
            // An empty or null selection fails with 4000. That is the same code DeleteById uses
            // for the success case of an already-missing row.
            if ((idlist == null) || (idlist.Count == 0))
            {
                r.Set(false, 4000, "请选择要删除的信息！");
            }
            else
            {
                int succeeNum = 0;
                int falseNum = 0;
                foreach (long item in idlist)
                {
                    // Each ID is deleted on its own, and a failure does not stop the rest. IDs
                    // whose rows are already gone count as successes because DeleteById reports
                    // them as such.
                    ResultModel result = DeleteById(item);
                    if (result.success)
                    {
                        succeeNum++;
                    }
                    else
                    {
                        falseNum++;
                    }
                }
                // A mixed outcome is still reported as success. For example, 3 deleted and 1
                // failed gives success true with both counts in the message.
                if ((succeeNum > 0) && (falseNum > 0))
                {
                    r.Set(true, 0, ("成功删除" + succeeNum.ToString() + "条信息，有" + falseNum.ToString() + "条删除失败！"));
                }
                else if (falseNum > 0)
                {
                    r.Set(false, 0, ("删除" + falseNum.ToString() + "条信息失败！"));
                }
                else if (succeeNum > 0)
                {
                    r.Set(true, 0, ("成功删除" + succeeNum.ToString() + "条信息！"));
                }
                else
                {
                    r.Set(false, 0, "没有要删除的信息！");
                }
            }
            return r;
        }

        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel DeleteListLog(IList<long> idlist)
        {
            ResultModel r = new ResultModel(Command);
            if ((idlist == null) || (idlist.Count == 0))
            {
                r.Set(false, 4000, "请选择要删除的信息！");
            }
            else
            {
                // Removes log rows only, and the stored files stay where they are. The count in
                // the message is the number of IDs passed in, not the number of rows actually
                // removed.
                if (UploadFileLogServices.DeleteList(idlist) == true)
                {
                    r.Set(true, 0, ("成功删除" + idlist.Count.ToString() + "条信息！"));
                }
                else
                {
                    r.Set(false, 0, "没有要删除的信息！");
                }
            }
            return r;
        }

        /// <summary>
        /// 调用所有类当前存储位置方法
        /// </summary>
        /// <returns></returns>
        public static ResultModel Change()
        {
            ResultModel r = new ResultModel(Command);
            try
            {
                long oknum = 0;
                long falseNum = 0;
                // Finds the types related to UploadFileChange through AssemblyHelper. Abstract,
                // generic and interface types are then skipped so that CreateInstance is called
                // only on types it can build.
                IList<Type> allClassType = AssemblyHelper.GetItemClassTypes(typeof(UploadFileChange));
                if (allClassType != null)
                {
                    foreach (Type item in allClassType)
                    {
                        if (item.IsAbstract == false && item.IsGenericType == false && item.IsInterface == false)
                        {
                            try
                            {
                                // Each Change returns a pair of counts, succeeded and failed,
                                // which are added to the totals. For example, (5,1) and (2,0) give
                                // 7 succeeded and 1 failed. If one type throws, it is skipped
                                // silently and adds nothing to either count.
                                ValueTuple<long, long> re = ((UploadFileChange)Activator.CreateInstance(item)).Change();
                                long okok = re.Item1;
                                long okfalse = re.Item2;
                                oknum = oknum + okok;
                                falseNum = falseNum + okfalse;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // The overall result is success even when both totals are zero. Only an exception
                // outside the per-type try block produces a failure result.
                r.Set(true, 0, ("信息转存完成," + oknum.ToString() + "条转存成功，" + falseNum.ToString() + "条转存失败！"));
            }
            catch (Exception e)
            {
                r.Set(false, 0, "操作出错：" + e.Message);
            }
            return r;
        }

        /// <summary>
        /// 根据ID查询实体
        /// </summary>
        /// <param name="ID">id</param>
        /// <returns></returns>
        public static UploadFileLog GetModelbyId(long ID)
        {
            return UploadFileLogServices.GetModelbyId(ID);
        }


        /// <summary>
        /// 根据文件路径查询实体
        /// </summary>
        /// <param name="filePath">FilePath</param>
        /// <returns></returns>
        public static UploadFileLog GetModelbyFilePath(string filePath)
        {
            // Takes one row ordered by ID descending, so when several rows share the exact path,
            // the newest one is returned.
            IList<UploadFileLog> list = GetAllList(1, (m) => (m.FilePath == filePath), (m) => m.ID, true);
            if ((list != null) && (list.Count > 0))
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 查询一页数据
        /// </summary>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<UploadFileLog> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<UploadFileLog, object>> linqOrder = null, bool isDesc = false, Expression<Func<UploadFileLog, bool>> linqWhere = null)
        {
            // doCount receives the total number of rows that match, independent of the page size.
            return MySystemDataServiceBase<UploadFileLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 查询一页数据
        /// </summary>
        /// <param name="pageSize">每页大小</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<UploadFileLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<UploadFileLog, object>>, bool> linqOrder, Expression<Func<UploadFileLog, bool>> linqWhere = null)
        {
            // This overload takes several sort expressions, each paired with a flag, instead of a
            // single key and isDesc.
            return MySystemDataServiceBase<UploadFileLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 查询前N条数据
        /// </summary>
        /// <param name="count">条数 传入0则查询全部</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<UploadFileLog> GetAllList(int count = 0, Expression<Func<UploadFileLog, bool>> linqWhere = null, Expression<Func<UploadFileLog, object>> linqOrder = null, bool isDesc = false)
        {
            // With all defaults, this returns every row, unfiltered and in whatever order the data
            // layer uses.
            return MySystemDataServiceBase<UploadFileLog>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 查询前N条数据
        /// </summary>
        /// <param name="count">条数</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<UploadFileLog> GetAllList(int count, Expression<Func<UploadFileLog, bool>> linqWhere, Dictionary<Expression<Func<UploadFileLog, object>>, bool> linqOrder)
        {
            // Differs from the overload above only in taking several sort keys. No parameter here
            // has a default, so the two signatures do not clash.
            return MySystemDataServiceBase<UploadFileLog>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 根据条件计算数量
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<UploadFileLog, bool>> linqWhere = null)
        {
            // With no condition, this counts every log row.
            return MySystemDataServiceBase<UploadFileLog>.GetCount(linqWhere);
        }
    }
}
